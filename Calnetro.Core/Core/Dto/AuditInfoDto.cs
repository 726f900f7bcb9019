namespace Calnetro.Core.Core.Dto
{
    /// <summary>
    /// Location stored with audit data.
    /// </summary>
    public class AuditInfoDto
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
