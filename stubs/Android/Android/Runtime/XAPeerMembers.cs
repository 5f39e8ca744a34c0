// Stand-in of the Android/Java platform (Android.Runtime.XAPeerMembers); not real code from Xamarin.
// The peer-member table generated bindings create for each bound Java type. In this stand-in it is
// just a JniPeerMembers: it holds the Java type name and the managed type.
using Java.Interop;

namespace Android.Runtime;

public class XAPeerMembers : JniPeerMembers
{
    public XAPeerMembers(string jniPeerTypeName, Type managedPeerType)
        : base(jniPeerTypeName, managedPeerType)
    {
    }
}
