// Stand-in of AndroidX.Core.View: the controller of the system bars.
namespace AndroidX.Core.View;

public static class ViewCompat
{
    public static WindowInsetsControllerCompat? GetWindowInsetsController(Android.Views.View view) => new WindowInsetsControllerCompat();
}

public class WindowInsetsControllerCompat
{
    /// <summary>System bars currently hidden (WindowInsetsCompat.Type flags).</summary>
    public int Hidden { get; private set; }

    public int SystemBarsBehavior { get; set; }

    public void Hide(int types) => Hidden |= types;
}

public static class WindowInsetsCompat
{
    public static class Type
    {
        public static int SystemBars() => 0x7;
    }
}
