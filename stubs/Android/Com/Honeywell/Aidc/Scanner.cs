// Stand-in of the handheld's scanner SDK, Java side (package com.honeywell.aidc); not real code from
// Honeywell. Written from the JNI names and signatures of the binding in 001_Com: the constructors of the
// classes it names (the fields each sets, in argument order), and what the scanner hands over (a
// signature, a trigger event, the exception for a property it does not support), made with the values
// it is given. The binding wraps the handles as it does any Java object it receives.
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Aidc.Handheld;

public static class Scanner
{
    /// <summary>Java constructors by class and signature: the fields their arguments set, in order.</summary>
    internal static readonly Dictionary<string, string[]> Constructors = new()
    {
        ["com/honeywell/aidc/SignatureParameters(IIIIIIZ)V"] = ["aspectRatio", "horizontalOffset", "verticalOffset", "width", "height", "resolution", "binarized"],
    };

    /// <summary>A captured signature: its guidance text and its image (a Bitmap's handle, or zero). Gives its handle.</summary>
    public static nint Signature(string guidance, nint image)
        => JavaVm.New("com/honeywell/aidc/Signature", ("guidance", JNIEnv.NewString(guidance)), ("image", image));

    /// <summary>The trigger's new state. Gives the event's handle.</summary>
    public static nint TriggerStateChange(bool state)
        => JavaVm.New("com/honeywell/aidc/TriggerStateChangeEvent", ("state", state));

    /// <summary>The scanner refuses a property it does not support: Java throws UnsupportedPropertyException with the message.</summary>
    public static void RefuseProperty(string message)
        => JavaVm.Throw(JavaVm.New("com/honeywell/aidc/UnsupportedPropertyException", ("message", JNIEnv.NewString(message))));
}
