/*
 * Implements the MvvmCross trace interface with overloads that write nothing; only the formatted
 * overload catches FormatException, and then it calls itself at Error level with the original
 * level and message as arguments.
 */
using System;
using MvvmCross.Platform.Platform;

namespace LanreRo.Droid
{
    public class DebugTrace
        : IMvxTrace {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message) {}

        public void Trace(MvxTraceLevel level, string tag, string message) {}

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try
            {
            }
            catch (FormatException)
            {
                Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1}", level, message);
            }
        }
    }
}
