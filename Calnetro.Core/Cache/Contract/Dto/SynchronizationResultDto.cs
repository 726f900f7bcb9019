/*
 * Collects synchronization messages in a list that the constructor creates empty; each message
 * pairs a byte type code with text.
 */
using System;
using System.Collections.Generic;

namespace Calnetro.Core.Cache.Contract.Dto
{
    public class SynchronizationResultDto
    {
        public SynchronizationResultDto()
        {
            Messages = new List<SynchronizationMessageDto>();
        }

        public IList<SynchronizationMessageDto> Messages {
            get;
            set;
        }
    }

    public class SynchronizationMessageDto
    {
        /// <summary>
        /// Type is a plain byte: these fields name the values 2 and 1, but any byte can be set.
        /// </summary>
        public static readonly byte Error = 2;
        public static readonly byte Warn = 1;

        public byte Type {
            get;
            set;
        }

        public string Text {
            get;
            set;
        }
    }
}
