// Stand-in of the Android/Java platform (Java.Interop instance-method calls); not real code from Xamarin.
// Bindings call Java instance methods through this, naming each by "name.(signature)". The calls go to
// the stand-in Java VM (JavaVm): a constructor makes an object of the bound class and sets its fields,
// a method call reaches the object by its handle.
namespace Java.Interop;

public sealed class JniInstanceMethods
{
    internal JniInstanceMethods(JniPeerMembers members)
    {
        Members = members;
    }

    public JniPeerMembers Members { get; }

    /// <summary>First half of a Java constructor call: a new object of the bound Java class; its reference.</summary>
    public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        => new(JavaVm.New(Members.JniPeerTypeName));

    /// <summary>Second half of a Java constructor call: the constructor runs on the object made by the first half.</summary>
    public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
        => JavaVm.Construct(self.PeerReference.Handle, constructorSignature, parameters);

    public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => new(JavaVm.Call(self.PeerReference.Handle, encodedMember, parameters) is nint handle ? handle : IntPtr.Zero);

    public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => JavaVm.Call(self.PeerReference.Handle, encodedMember, parameters) is int value ? value : 0;

    public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => JavaVm.Call(self.PeerReference.Handle, encodedMember, parameters) is true;

    public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => JavaVm.Call(self.PeerReference.Handle, encodedMember, parameters);

    public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        => InvokeVirtualBooleanMethod(encodedMember, self, parameters);
}
