namespace Calnetro.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// A workplace address; no member of it is read by the code yet.
    /// </summary>
    public class AddressDto
    {
    }
}
