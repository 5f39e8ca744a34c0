// Stand-in of the Android/Java platform (Java.Interop instance-method calls); not real code from Xamarin.
// Bindings call Java instance methods through this, naming each by "name.(signature)". There is no
// Java VM here: creating an instance only records the zero handle, and every method call throws.
namespace Java.Interop;

public sealed class JniInstanceMethods
{
    internal JniInstanceMethods(JniPeerMembers members)
    {
        Members = members;
    }

    public JniPeerMembers Members { get; }

    /// <summary>First half of a Java constructor call. Without a VM no Java object is made: the reference is zero.</summary>
    public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
    {
        ArgumentNullException.ThrowIfNull(constructorSignature);
        ArgumentNullException.ThrowIfNull(declaringType);
        return default;
    }

    /// <summary>Second half of a Java constructor call. Without a VM there is nothing left to run.</summary>
    public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
    {
        ArgumentNullException.ThrowIfNull(constructorSignature);
        ArgumentNullException.ThrowIfNull(self);
    }

    public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => throw NoVm(encodedMember, self);

    public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => throw NoVm(encodedMember, self);

    public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => throw NoVm(encodedMember, self);

    public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => throw NoVm(encodedMember, self);

    public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => throw NoVm(encodedMember, self);

    static NotSupportedException NoVm(string encodedMember, IJavaPeerable self)
    {
        ArgumentNullException.ThrowIfNull(encodedMember);
        ArgumentNullException.ThrowIfNull(self);
        return new NotSupportedException("no Java VM in this stand-in");
    }
}
