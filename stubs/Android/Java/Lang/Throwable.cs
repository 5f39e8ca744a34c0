// Stand-in of the Android/Java platform (Java.Lang.Throwable); not real code from Xamarin.
// Base of the managed wrappers of Java exceptions. It is a System.Exception so it can be thrown and
// caught in C#; like Java.Lang.Object it holds the JNI handle of its Java object, if any.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang;

[Register("java/lang/Throwable", DoNotGenerateAcw = true)]
public class Throwable : global::System.Exception, IJavaObject, IJavaPeerable
{
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

    nint handle;

    public Throwable()
    {
    }

    public Throwable(string? message)
        : base(message)
    {
    }

    public Throwable(string? message, Throwable? cause)
        : base(message, cause)
    {
    }

    public Throwable(nint handle, JniHandleOwnership transfer)
    {
        SetHandle(handle, transfer);
    }

    public nint Handle => handle;

    public JniObjectReference PeerReference => new(handle);

    public virtual JniPeerMembers JniPeerMembers => _members;

    /// <summary>The Java exception's getMessage() when this wraps one; else the managed message.</summary>
    public override unsafe string Message => handle == IntPtr.Zero ? base.Message
        : JNIEnv.GetString(JniPeerMembers.InstanceMethods.InvokeVirtualObjectMethod("getMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef) ?? base.Message;

    protected virtual nint ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

    protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

    protected void SetHandle(nint value, JniHandleOwnership transfer)
    {
        handle = value;
    }
}
