using System;

namespace Calnetro.Core.CommonBusiness.Contract
{
    /// <summary>
    /// No position could be had; the exception policy routes it to GeoLocationErrorHandler.
    /// </summary>
    public class GeoLocationException : Exception
    {
        public GeoLocationException()
        {
        }

        public GeoLocationException(string message) : base(message)
        {
        }
    }
}
