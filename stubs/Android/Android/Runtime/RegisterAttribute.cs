// Stand-in of the Android/Java platform (Android.Runtime.RegisterAttribute); not real code from Xamarin.
// It only records the Java name, JNI signature and connector that a generated binding attaches to a
// type or member. Java.Lang.Object.GetObject reads a type's Java name to wrap a Java object in it;
// nothing else reads it.
namespace Android.Runtime;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor |
                AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field,
                AllowMultiple = false, Inherited = false)]
public sealed class RegisterAttribute : Attribute
{
    /// <summary>Names the Java type or field this managed item stands for.</summary>
    public RegisterAttribute(string name)
    {
        ArgumentNullException.ThrowIfNull(name);
        Name = name;
    }

    /// <summary>Names a Java method: its name, JNI signature and the managed connector method.</summary>
    public RegisterAttribute(string name, string signature, string connector)
        : this(name)
    {
        Signature = signature;
        Connector = connector;
    }

    public string Name { get; }

    public string? Signature { get; }

    public string? Connector { get; }

    /// <summary>True when the Java type already exists and no Java wrapper class should be generated.</summary>
    public bool DoNotGenerateAcw { get; set; }
}
