// Stand-in of the Android/Java platform (Android.Runtime.JNIEnv); not real code from Xamarin.
// Conversions between managed values and JNI handles. There is no Java VM here: a null value maps to
// the zero handle and back; anything that would need a real Java string is not supported.
namespace Android.Runtime;

public static class JNIEnv
{
    /// <summary>Makes a Java string from a managed one. Only null (the zero handle) works without a VM.</summary>
    public static nint NewString(string? text)
    {
        if (text is null)
            return IntPtr.Zero;
        throw new NotSupportedException("no Java VM in this stand-in");
    }

    /// <summary>Reads a Java string handle into a managed string. Only the zero handle (null) works without a VM.</summary>
    public static string? GetString(nint handle, JniHandleOwnership transfer)
    {
        if (handle == IntPtr.Zero)
            return null;
        throw new NotSupportedException("no Java VM in this stand-in");
    }

    /// <summary>The handle to give Java for a managed wrapper: zero for null, otherwise the handle the wrapper holds.</summary>
    public static nint ToLocalJniHandle(IJavaObject? value) => value?.Handle ?? IntPtr.Zero;
}
