/*
 * Message kinds numbered 0 to 7, from Normal through Information.
 */
namespace Calnetro.Core.Messages
{
  public enum MessageType
  {
    Normal = 0,
    Error = 1,
    Success = 2,
    Toast = 3,
    Progress = 4,
    Fetching = 5,
    Warning = 6,
    Information = 7
  }
}
