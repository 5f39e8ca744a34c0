using Android.Runtime;
using Com.Honeywell.Aidc;
using Com.Honeywell.Aidc.Handheld;
using Java.Interop;

namespace SyroTo.Tests;

/// <summary>
/// The scanner SDK binding (001_Com) on the Android stand-in: its calls reach the stand-in Java objects,
/// and what the stand-in scanner hands over is wrapped by the binding.
/// </summary>
public class BindingTests
{
    [Fact]
    public void SignatureParametersAreSetByBothConstructorsAndReadBack()
    {
        SignatureParameters completi = new(3, 10, 20, 300, 100, 200, true);
        SignatureParameters vuoti = new();
        Assert.Equal((0, 0, 0, 0, 0, 0, false), (vuoti.AspectRatio, vuoti.HorizontalOffset, vuoti.VerticalOffset, vuoti.Width, vuoti.Height, vuoti.Resolution, vuoti.Binarized));
        vuoti.AspectRatio = 4; vuoti.HorizontalOffset = 5; vuoti.VerticalOffset = 6; vuoti.Width = 7; vuoti.Height = 8; vuoti.Resolution = 9; vuoti.Binarized = true;
        Assert.Equal((4, 5, 6, 7, 8, 9, true), (vuoti.AspectRatio, vuoti.HorizontalOffset, vuoti.VerticalOffset, vuoti.Width, vuoti.Height, vuoti.Resolution, vuoti.Binarized));
        Assert.Equal((3, 10, 20, 300, 100, 200, true), (completi.AspectRatio, completi.HorizontalOffset, completi.VerticalOffset, completi.Width, completi.Height, completi.Resolution, completi.Binarized));
    }

    [Fact]
    public void SignatureGivesTheGuidanceAndImageTheScannerHandedOver()
    {
        nint immagine = JavaVm.New("android/graphics/Bitmap");
        Signature firma = Java.Lang.Object.GetObject<Signature>(Scanner.Signature(Signature.GuidanceMoveLeft, immagine), JniHandleOwnership.TransferLocalRef)!;
        Assert.Equal((Signature.GuidanceMoveLeft, immagine), (firma.Guidance, firma.Image!.Handle));
    }

    [Fact]
    public void TriggerStateChangeEventGivesTheStateTheScannerHandedOver()
    {
        TriggerStateChangeEvent evento = Java.Lang.Object.GetObject<TriggerStateChangeEvent>(Scanner.TriggerStateChange(true), JniHandleOwnership.TransferLocalRef)!;
        Assert.True(evento.State);
    }

    [Fact]
    public void UnsupportedPropertyIsCaughtAsAnAidcExceptionWithItsMessage()
    {
        AidcException errore = Assert.ThrowsAny<AidcException>(() => Scanner.RefuseProperty("proprietà non supportata"));
        Assert.IsType<UnsupportedPropertyException>(errore);
        Assert.Equal("proprietà non supportata", errore.Message);
    }
}
