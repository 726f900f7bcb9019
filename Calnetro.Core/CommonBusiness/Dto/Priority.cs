/*
 * Priority levels numbered ascending, from LOW at 0 to HIGH at 2.
 */
namespace Calnetro.Core.CommonBusiness.Dto
{
  public enum Priority {
    LOW = 0,
    MEDIUM = 1,
    HIGH = 2
  }
}
