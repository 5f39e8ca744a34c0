// Stand-in of the Android/Java platform side of the scanner SDK: com.honeywell.aidc.AidcException is
// the Honeywell SDK's own exception type (not real code from Xamarin or Honeywell). The generated
// binding in Com.Honeywell.Aidc.cs derives UnsupportedPropertyException from it but does not declare
// it, so it is declared here, in the binding project, as a plain wrapper of the Java exception.
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Aidc;

[Register("com/honeywell/aidc/AidcException", DoNotGenerateAcw = true)]
public class AidcException : global::Java.Lang.Exception
{
    static readonly JniPeerMembers _members = new XAPeerMembers("com/honeywell/aidc/AidcException", typeof(AidcException));

    /// <summary>Wraps a Java exception the SDK raised; only the runtime calls this.</summary>
    protected AidcException(nint javaReference, JniHandleOwnership transfer)
        : base(javaReference, transfer)
    {
    }

    public override JniPeerMembers JniPeerMembers => _members;
}
