// Stand-in of Android.Util.DisplayMetrics and Android.Content.Res.Resources (Mono.Android).
namespace Android.Util
{
    public class DisplayMetrics
    {
        public float Density { get; set; } = 2f;
        public float ScaledDensity { get; set; } = 2f;
        public int WidthPixels { get; set; } = 720;
        public int HeightPixels { get; set; } = 1280;
        public float Xdpi { get; set; } = 294f;
        public float Ydpi { get; set; } = 294f;

        public void SetTo(DisplayMetrics? o)
        {
            Density = o!.Density;
            ScaledDensity = o.ScaledDensity;
            WidthPixels = o.WidthPixels;
            HeightPixels = o.HeightPixels;
            Xdpi = o.Xdpi;
            Ydpi = o.Ydpi;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}
