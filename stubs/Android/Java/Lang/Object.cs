// Stand-in of the Android/Java platform (Java.Lang.Object); not real code from Xamarin.
// Base of every managed wrapper of a Java object. Here it only holds the JNI handle it is given;
// there is no Java VM, so a new object has the zero handle and no Java object behind it.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang;

[Register("java/lang/Object", DoNotGenerateAcw = true)]
public class Object : IJavaObject, IJavaPeerable
{
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

    nint handle;

    public Object()
    {
    }

    public Object(nint handle, JniHandleOwnership transfer)
    {
        SetHandle(handle, transfer);
    }

    /// <summary>The JNI handle of the Java object; zero when there is none.</summary>
    public nint Handle => handle;

    public JniObjectReference PeerReference => new(handle);

    public virtual JniPeerMembers JniPeerMembers => _members;

    /// <summary>The Java class of the bound type; zero here, as no class is ever looked up.</summary>
    protected virtual nint ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

    protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

    /// <summary>Makes this wrapper hold the given handle. Ownership is not tracked: nothing is released.</summary>
    protected void SetHandle(nint value, JniHandleOwnership transfer)
    {
        handle = value;
    }

    /// <summary>The wrapper for a handle Java passed to a callback. Only the zero handle (null) works without a VM.</summary>
    public static T? GetObject<T>(nint jnienv, nint handle, JniHandleOwnership transfer)
        where T : class, IJavaObject
        => GetObject<T>(handle, transfer);

    /// <summary>The wrapper for a handle a Java call returned. Only the zero handle (null) works without a VM.</summary>
    public static T? GetObject<T>(nint handle, JniHandleOwnership transfer)
        where T : class, IJavaObject
    {
        if (handle == IntPtr.Zero)
            return null;
        throw new NotSupportedException("no Java VM in this stand-in");
    }
}
