// Stand-in of the Android/Java platform (Java.Lang.Object); not real code from Xamarin.
// Base of every managed wrapper of a Java object: it holds the JNI handle of its object in the stand-in
// Java VM (JavaVm). GetObject wraps a handle Java hands over in the managed type registered for the
// object's Java class, as the runtime does.
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang;

[Register("java/lang/Object", DoNotGenerateAcw = true)]
public class Object : IJavaObject, IJavaPeerable
{
    static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

    nint handle;

    public Object()
    {
    }

    public Object(nint handle, JniHandleOwnership transfer)
    {
        SetHandle(handle, transfer);
    }

    /// <summary>The JNI handle of the Java object; zero when there is none.</summary>
    public nint Handle => handle;

    public JniObjectReference PeerReference => new(handle);

    public virtual JniPeerMembers JniPeerMembers => _members;

    /// <summary>The Java class of the bound type; zero here, as the stand-in looks no class up.</summary>
    protected virtual nint ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

    protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

    /// <summary>Makes this wrapper hold the given handle. Ownership is not tracked: nothing is released.</summary>
    protected void SetHandle(nint value, JniHandleOwnership transfer)
    {
        handle = value;
    }

    /// <summary>The wrapper for a handle Java passed to a callback.</summary>
    public static T? GetObject<T>(nint jnienv, nint handle, JniHandleOwnership transfer)
        where T : class, IJavaObject
        => GetObject<T>(handle, transfer);

    /// <summary>The wrapper for a handle a Java call returned (null for the zero handle): a new instance of the
    /// type registered ([Register]) for the object's Java class if that type is a T, else of T, made with its
    /// (handle, ownership) constructor.</summary>
    public static T? GetObject<T>(nint handle, JniHandleOwnership transfer)
        where T : class, IJavaObject
    {
        if (handle == IntPtr.Zero)
            return null;
        string javaClass = JavaVm.ClassOf(handle);
        Type type = AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(Object).Assembly.GetName().Name))
            .SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && t.GetCustomAttribute<RegisterAttribute>()?.Name == javaClass) ?? typeof(T);
        return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, [handle, transfer], null)!;
    }
}
