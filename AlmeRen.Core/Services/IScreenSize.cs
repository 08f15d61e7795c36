/*
 * Contract holding settable device height, width and height-compare values as doubles.
 */
namespace AlmeRen.Core.Services
{
    public interface IScreenSize
    {
        double DeviceHeight { get; set; }
        double DeviceHeightCompare { get; set; }
        double DeviceWidth { get; set; }
    }
}
