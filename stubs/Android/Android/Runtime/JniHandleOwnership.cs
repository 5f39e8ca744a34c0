// Stand-in of the Android/Java platform (Android.Runtime.JniHandleOwnership); not real code from Xamarin.
// Says what a receiver of a JNI handle should do with the reference it is given.
namespace Android.Runtime;

public enum JniHandleOwnership
{
    /// <summary>The caller keeps the reference; the receiver must not release it.</summary>
    DoNotTransfer = 0,

    /// <summary>The receiver takes over a local reference and releases it when done.</summary>
    TransferLocalRef = 1,

    /// <summary>The receiver takes over a global reference and releases it when done.</summary>
    TransferGlobalRef = 2,
}
