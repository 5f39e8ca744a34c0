// Stand-in of the Android/Java platform (Android.Runtime.JNIEnv); not real code from Xamarin.
// Conversions between managed values and JNI handles: a string becomes a java.lang.String of the
// stand-in Java VM (JavaVm) and back; null is the zero handle.
using Java.Interop;

namespace Android.Runtime;

public static class JNIEnv
{
    /// <summary>Makes a Java string from a managed one; its handle.</summary>
    public static nint NewString(string? text) => text is null ? IntPtr.Zero : JavaVm.Add(text);

    /// <summary>Reads a Java string handle into a managed string.</summary>
    public static string? GetString(nint handle, JniHandleOwnership transfer)
        => handle == IntPtr.Zero ? null : (string)JavaVm.Get(handle);

    /// <summary>The handle to give Java for a managed wrapper: zero for null, otherwise the handle the wrapper holds.</summary>
    public static nint ToLocalJniHandle(IJavaObject? value) => value?.Handle ?? IntPtr.Zero;
}
