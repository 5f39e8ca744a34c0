// Stand-in of the Android/Java platform build output (not real code from Xamarin): the JNI marshal
// delegate types that the binding generator normally emits into the binding project's
// __NamespaceMapping__.cs. Their names spell the JNI shape: after "_JniMarshal_", P is a pointer
// (the JNIEnv, then the Java "this"), I an int, Z a boolean, L an object reference; the letter
// after the last underscore is the return (V = void).

delegate nint _JniMarshal_PP_L(nint jnienv, nint native__this);
delegate int _JniMarshal_PP_I(nint jnienv, nint native__this);
delegate bool _JniMarshal_PP_Z(nint jnienv, nint native__this);
delegate void _JniMarshal_PPI_V(nint jnienv, nint native__this, int p0);
delegate void _JniMarshal_PPZ_V(nint jnienv, nint native__this, bool p0);
