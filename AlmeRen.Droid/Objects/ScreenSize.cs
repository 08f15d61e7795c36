/*
 * Reports display dimensions in pixels to the core, with two height values reduced by margins that
 * scale with display density.
 */
using AlmeRen.Core.Services;

namespace AlmeRen.Droid.Objects
{
    public class ScreenSize: IScreenSize
    {
        int height;
        int widht;
        float scale;

        public ScreenSize(int w, int h, float s)
        {
            height = h;
            widht = w;
            scale = s;
        }

        public double DeviceHeightCompare
        {
            get
            {
                // Subtracts half of 160 dp: height 1920 at scale 3 gives 1920 - 240 = 1680.
                return height - (int)(160f * scale * 0.5f);
            }
            set
            {
                // Assigning only changes the setter's value parameter; the stored height keeps
                // what the constructor set.
                value = height;
            }
        }

        public double DeviceHeight
        {
            get
            {
                // Subtracts half of 35 dp, truncated: at scale 3, 52.5 becomes 52, so 1920 gives
                // 1868.
                return height - (int)(35f * scale * 0.5f);
            }
            set
            {
                value = height;
            }
        }

        public double DeviceWidth
        {
            get
            {
                return widht;
            }
            set
            {
                value = widht;
            }
        }
    }
}
