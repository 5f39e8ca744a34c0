// Stand-in of the Android/Java platform (Java.Interop.JniPeerMembers); not real code from Xamarin.
// The per-type table a binding keeps for calling into its Java class: the Java type, the managed
// type, and the instance methods to call with.
namespace Java.Interop;

public class JniPeerMembers
{
    public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
    {
        ArgumentException.ThrowIfNullOrEmpty(jniPeerTypeName);
        ArgumentNullException.ThrowIfNull(managedPeerType);
        JniPeerTypeName = jniPeerTypeName;
        ManagedPeerType = managedPeerType;
        JniPeerType = new JniType(jniPeerTypeName);
        InstanceMethods = new JniInstanceMethods(this);
    }

    public string JniPeerTypeName { get; }

    public Type ManagedPeerType { get; }

    public JniType JniPeerType { get; }

    public JniInstanceMethods InstanceMethods { get; }

    public override string ToString() => $"{JniPeerTypeName} ({ManagedPeerType.FullName})";
}
