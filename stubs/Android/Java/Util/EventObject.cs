// Stand-in of the Android/Java platform (Java.Util.EventObject); not real code from Xamarin.
// The wrapper of java.util.EventObject, base of Java event classes.
using Android.Runtime;
using Java.Interop;

namespace Java.Util;

[Register("java/util/EventObject", DoNotGenerateAcw = true)]
public class EventObject : Java.Lang.Object
{
    static readonly JniPeerMembers _members = new XAPeerMembers("java/util/EventObject", typeof(EventObject));

    protected EventObject(nint handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }

    public override JniPeerMembers JniPeerMembers => _members;
}
