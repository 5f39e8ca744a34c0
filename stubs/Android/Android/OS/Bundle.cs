// Stand-in of Android.OS (Mono.Android): saved state and the platform version.
namespace Android.OS;

public class Bundle
{
}

public enum BuildVersionCodes
{
    R = 30,
    S = 31,
    Tiramisu = 33,
    UpsideDownCake = 34
}

public static class Build
{
    public static class VERSION
    {
        public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.UpsideDownCake;
    }
}
