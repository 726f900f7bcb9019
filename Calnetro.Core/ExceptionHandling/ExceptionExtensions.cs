using System;

namespace Calnetro.Core.ExceptionHandling
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// ex.HandleException() runs the exception policy like ExceptionHandler.HandleException.
        /// </summary>
        public static bool HandleException(this Exception ex, string msgres = null, bool silent = false)
        {
            return ExceptionHandler.HandleException(ex, msgres, silent);
        }
    }
}
