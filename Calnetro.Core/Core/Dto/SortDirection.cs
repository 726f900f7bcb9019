/*
 * Sort order, where Ascending is 0 and Descending is 1.
 */
namespace Calnetro.Core.Core.Dto
{
    public enum SortDirection {
        Ascending = 0,
        Descending = 1
    }
}
