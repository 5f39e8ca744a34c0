// Stand-in of the Android/Java platform (Java.Interop.JniArgumentValue); not real code from Xamarin.
// One argument of a Java call, as bindings place them in a stackalloc'ed buffer. It must stay an
// unmanaged struct for that. The value is kept widened to 64 bits (a boolean as 0 or 1).
namespace Java.Interop;

public readonly struct JniArgumentValue
{
    readonly long bits;

    public JniArgumentValue(int value)
    {
        bits = value;
    }

    public JniArgumentValue(bool value)
    {
        bits = value ? 1 : 0;
    }

    /// <summary>The value as Java reads it for a parameter of the JNI type letter: Z a bool, L an object handle, else an int.</summary>
    internal object As(char type) => type switch { 'Z' => bits != 0, 'L' => (nint)bits, _ => (object)(int)bits };

    public override string ToString() => bits.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
