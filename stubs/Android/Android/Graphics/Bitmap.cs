// Stand-in of the Android/Java platform (Android.Graphics.Bitmap); not real code from Xamarin.
// The wrapper of android.graphics.Bitmap. Only the type is needed; instances come from Java only.
using Android.Runtime;
using Java.Interop;

namespace Android.Graphics;

[Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
public sealed class Bitmap : Java.Lang.Object
{
    static readonly JniPeerMembers _members = new XAPeerMembers("android/graphics/Bitmap", typeof(Bitmap));

    internal Bitmap(nint handle, JniHandleOwnership transfer)
        : base(handle, transfer)
    {
    }

    public override JniPeerMembers JniPeerMembers => _members;
}
