/*
 * Two-valued outcome where Failure is 0 and Success is 1.
 */
namespace Calnetro.Core.CommonBusiness.Dto
{
  public enum Status
  {
    Failure = 0,
    Success = 1    
  }
}
