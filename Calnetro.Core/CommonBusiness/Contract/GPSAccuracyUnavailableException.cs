namespace Calnetro.Core.CommonBusiness.Contract
{
    /// <summary>
    /// A position was had, but not with the accuracy asked for.
    /// </summary>
    public class GPSAccuracyUnavailableException : GeoLocationException
    {
    }
}
