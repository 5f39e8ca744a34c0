// Stand-in of the Android/Java platform (Java.Lang.Exception); not real code from Xamarin.
// The wrapper of java.lang.Exception, base of the checked Java exceptions.
using Android.Runtime;
using Java.Interop;

namespace Java.Lang;

[Register("java/lang/Exception", DoNotGenerateAcw = true)]
public class Exception : Throwable
{
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Exception", typeof(Exception));

    public Exception()
    {
    }

    public Exception(string? message)
        : base(message)
    {
    }

    public Exception(string? message, Throwable? cause)
        : base(message, cause)
    {
    }

    protected Exception(nint handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }

    public override JniPeerMembers JniPeerMembers => _members;
}
