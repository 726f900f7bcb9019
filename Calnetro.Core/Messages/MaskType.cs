/*
 * Mask styles valued 1 to 4, starting with None at 1.
 */
namespace Calnetro.Core.Messages
{
  public enum MaskType {
    None = 1,
    Clear = 2,
    Black = 3,
    Gradient = 4
  }
}
