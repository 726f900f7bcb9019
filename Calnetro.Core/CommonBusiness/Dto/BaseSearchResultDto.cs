namespace Calnetro.Core.CommonBusiness.Dto
{
    /// <summary>
    /// Paging of a search result; Offset equal to Total means everything is loaded.
    /// </summary>
    public class BaseSearchResultDto
    {
        public int Offset { get; set; }

        public int Total { get; set; }
    }
}
