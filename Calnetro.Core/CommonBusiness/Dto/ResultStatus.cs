/*
 * Result outcomes with explicit values: OK 0, ValidationError 1, Error 2.
 */
namespace Calnetro.Core.CommonBusiness.Dto
{
  public enum ResultStatus {
    OK = 0,
    ValidationError = 1,
    Error = 2
  }
}
