// Stand-in of the Android/Java platform (Android.Runtime.IJavaObject); not real code from Xamarin.
// A managed object that wraps a Java object, known by its JNI handle.
namespace Android.Runtime;

public interface IJavaObject
{
    /// <summary>The JNI handle of the wrapped Java object; zero when there is none.</summary>
    nint Handle { get; }
}
