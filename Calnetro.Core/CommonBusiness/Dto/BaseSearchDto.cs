namespace Calnetro.Core.CommonBusiness.Dto
{
    /// <summary>
    /// Base of the search criteria DTOs; the criteria themselves live in the subclasses.
    /// </summary>
    public class BaseSearchDto
    {
    }
}
