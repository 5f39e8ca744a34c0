// Stand-in of the Android/Java platform (Java.Interop.JniObjectReference); not real code from Xamarin.
// A JNI reference to a Java object. Here it only holds the handle value; zero means no object.
namespace Java.Interop;

public readonly struct JniObjectReference
{
    public JniObjectReference(nint handle)
    {
        Handle = handle;
    }

    public nint Handle { get; }

    public bool IsValid => Handle != IntPtr.Zero;

    public override string ToString() => $"0x{Handle:x}";
}
