// Stand-in of the Android/Java platform (Android.Runtime.JNINativeWrapper); not real code from Xamarin.
// Bindings pass the callbacks that Java would call through here before registering them. The stand-in
// Java VM calls no managed code back, so nothing is registered: the delegate is handed back as it is.
namespace Android.Runtime;

public static class JNINativeWrapper
{
    public static Delegate CreateDelegate(Delegate dlg)
    {
        ArgumentNullException.ThrowIfNull(dlg);
        return dlg;
    }
}
