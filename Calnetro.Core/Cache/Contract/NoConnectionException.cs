/*
 * An exception told apart by its type alone; it carries no message or data.
 */
using System;

namespace Calnetro.Core.Cache.Contract
{
    public class NoConnectionException : Exception
    {
        public NoConnectionException() 
        {
        }
    }
}	
