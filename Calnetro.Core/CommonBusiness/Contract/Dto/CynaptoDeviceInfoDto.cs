namespace Calnetro.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// Device, app version and user sent along with audit data.
    /// </summary>
    public class CynaptoDeviceInfoDto
    {
        public string OSType { get; set; }
        public string DeviceModel { get; set; }
        public string OSVersion { get; set; }
        public string AppVersion { get; set; }
        public string Username { get; set; }
        public string DeviceType { get; set; }
    }
}
