/*
 * Top-level screens numbered 0 to 2: inspections, reports and settings.
 */
namespace LanreRo.Core.Security
{
    public enum LanreRoScreen
    {
        Inspections = 0,
        Reports = 1,
        Settings = 2
    }
}
