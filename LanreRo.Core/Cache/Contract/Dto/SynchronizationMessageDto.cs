/*
 * One synchronization message: its text and a Type byte, where Error is 2 and Warn is 1.
 */
using System;

namespace LanreRo.Core.Cache.Contract.Dto
{
    public class SynchronizationMessageDto
    {

        public static readonly byte Error = 2;

        public static readonly byte Warn = 1;


        public byte Type { get; set; }

        public string Text { get; set; }
    }
}
