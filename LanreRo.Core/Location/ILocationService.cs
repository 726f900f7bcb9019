/*
 * Contract for reading the device position and whether geolocation is switched on.
 */
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace LanreRo.Core.Location
{
    public interface ILocationService
    {
        Task<Position> GetLocation();
        bool IsLocationServicesEnabled { get; }
    }
}
