// Stand-in of the Android/Java platform (Java.Interop.JniType); not real code from Xamarin.
// A Java class known by its JNI name. The stand-in Java VM looks no class up, so its
// reference is the zero handle.
namespace Java.Interop;

public sealed class JniType
{
    public JniType(string name)
    {
        ArgumentException.ThrowIfNullOrEmpty(name);
        Name = name;
    }

    /// <summary>The JNI name, e.g. "com/honeywell/aidc/Signature".</summary>
    public string Name { get; }

    public JniObjectReference PeerReference => default;

    public override string ToString() => Name;
}
