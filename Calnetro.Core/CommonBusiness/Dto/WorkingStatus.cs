/*
 * Three-valued answer: NO 0, YES 1 and NA 2.
 */
namespace Calnetro.Core.CommonBusiness.Dto
{
  public enum WorkingStatus
  {
    NO = 0,
    YES = 1,
    NA = 2    
  }
}
