/*
 * Location service implementing IlocationService; its constructor does nothing and it adds no
 * members.
 */
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace AlmeRen.Core.Services.LocationsServices
{
    public class LocationService : IlocationService
    {
        public LocationService()
        {
        }


    }
}
