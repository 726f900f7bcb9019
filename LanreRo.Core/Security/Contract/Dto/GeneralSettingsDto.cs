/*
 * Settings container with only a parameterless constructor and no properties.
 */
namespace LanreRo.Core.Security.Contract.Dto
{
    public class GeneralSettingsDto
    {
        public GeneralSettingsDto()
        {
        }
    }
}
