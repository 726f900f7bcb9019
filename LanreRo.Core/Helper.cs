/*
 * Builds a device description from the device plugin, version tracking and the current session
 * user. Username is filled in only when a user is logged in, and DeviceType stays unset if reading
 * the idiom throws.
 */
using System;
using Plugin.DeviceInfo;
using Plugin.VersionTracking;
using Calnetro.Core.CommonBusiness.Contract.Dto;
using Calnetro.Core.Session;

namespace LanreRo.Core
{
    public static class Helper
    {
        public static CynaptoDeviceInfoDto GetDeviceInfo()
        {
            CynaptoDeviceInfoDto result = new CynaptoDeviceInfoDto();
            result.OSType = CrossDeviceInfo.Current.Platform.ToString();
            result.DeviceModel = CrossDeviceInfo.Current.Model;
            result.OSVersion = CrossDeviceInfo.Current.Version;
            var user = BaseAppSession.Current.Get<Security.Contract.Dto.UserDto>("CurrentUser");
            result.AppVersion = CrossVersionTracking.Current.CurrentVersion;
            if (user != null)
            	result.Username = user.Email;
            try
            {
                // Any exception from reading the idiom is swallowed, so the other fields are still
                // returned.
                result.DeviceType = CrossDeviceInfo.Current.Idiom.ToString();
            }
            catch (Exception)
            {
               
            }

            return result;
        }


    }
}
