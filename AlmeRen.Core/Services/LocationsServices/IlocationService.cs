namespace AlmeRen.Core.Services.LocationsServices
{
    /// <summary>
    /// Location service contract; LocationService implements it and it has no members yet.
    /// </summary>
    public interface IlocationService
    {
    }
}
