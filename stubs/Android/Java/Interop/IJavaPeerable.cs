// Stand-in of the Android/Java platform (Java.Interop.IJavaPeerable); not real code from Xamarin.
// A managed object paired with a Java object: it has a reference to it and the peer-member table of
// its Java type.
namespace Java.Interop;

public interface IJavaPeerable
{
    JniObjectReference PeerReference { get; }

    JniPeerMembers JniPeerMembers { get; }
}
