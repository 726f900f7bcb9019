namespace Calnetro.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// An employer record; no member of it is read by the code yet.
    /// </summary>
    public class InstitutionDto
    {
    }
}
