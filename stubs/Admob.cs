// Stand-in for the AdMob plug-in's native banner calls (namespace admob): each call prints the
// banner it would show or remove.
using System;

namespace admob
{
    public class Admob
    {
        static Admob instance;

        public static Admob Instance()
        {
            if (instance == null)
            {
                instance = new Admob();
            }
            return instance;
        }

        public void showNativeBannerRelative(string nativeID, AdSize size, AdPosition position, int marginY, string instanceName)
        {
            // Only prints the request, while the plug-in would show a native banner.
            Console.WriteLine($"[AdMob] native banner {instanceName} ({nativeID}) {size.width}x{size.height} at {position}, margin {marginY}");
        }

        public void removeNativeBanner(string instanceName)
        {
            Console.WriteLine($"[AdMob] native banner {instanceName} removed");
        }
    }

    public class AdSize
    {
        public readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum AdPosition
    {
        TOP_CENTER,
        MIDDLE_LEFT,
        BOTTOM_CENTER
    }
}
