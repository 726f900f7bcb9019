/*
 * Result kinds NC, OBS and FINDINGS, fixed at values 0 to 2.
 */
namespace Calnetro.Core.CommonBusiness.Dto
{
  public enum ResultType {
    NC = 0,
    OBS = 1,
    FINDINGS = 2
  }
}
