/*
 * Gets the device position through the Geolocator and Permissions plugins. It checks location
 * permission, asks for it if missing, then requests a fix with up to three attempts. Null comes
 * back when permission is not granted or geolocation is off.
 */
using System;
using System.Threading.Tasks;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;

namespace LanreRo.Core.Location
{
    public class LocationService : ILocationService
    {
        public bool IsLocationServicesEnabled
        {
            get { return CrossGeolocator.Current.IsGeolocationEnabled; }
        }

        public async Task<Position> GetLocation()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            if (status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
                // The request result is keyed by permission, and its location entry replaces the
                // earlier status.
                status = results[Permission.Location];
            }
            if (status == PermissionStatus.Granted)
            {
                var locator = CrossGeolocator.Current;
                if(!locator.IsGeolocationEnabled)
                {
                    return null;
                }
                // The Geolocator plugin reads this accuracy in metres.
                locator.DesiredAccuracy = 50;
                // Attempts at retry 0 and 1 swallow their failure and loop; a failure at retry 2
                // is rethrown, so there are at most three attempts.
                for (int retry = 0; true; retry++)
                {
                    try
                    {
                        // The argument is a timeout of 5000 milliseconds for each attempt.
                        return await locator.GetPositionAsync(5000);
                    }
                    catch (Exception ex)
                    {
                        if (retry >= 2)
                        {
                            throw ex;
                        }
                    }
                }
            }
            return null;
        }
    }
}
