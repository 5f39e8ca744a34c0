// Stand-in of MAUI's Android host (Microsoft.Maui.MauiApplication and MauiAppCompatActivity): the
// application builds the MAUI app with CreateMauiApp() when it is created, and the activity creates
// the app's window in OnCreate, as MAUI does on Android.
using Android.OS;
using Android.Runtime;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui;

public abstract class MauiApplication : Android.App.Application, IPlatformApplication
{
    protected MauiApplication(IntPtr handle, JniHandleOwnership ownership)
    {
    }

    public static MauiApplication Current { get; private set; } = null!;

    public IServiceProvider Services { get; private set; } = null!;

    public IApplication Application { get; private set; } = null!;

    protected abstract MauiApp CreateMauiApp();

    public override void OnCreate()
    {
        Current = this;
        IPlatformApplication.Current = this;
        MauiApp app = CreateMauiApp();
        Services = app.Services;
        Application = Services.GetRequiredService<IApplication>();
        base.OnCreate();
    }
}

public class MauiAppCompatActivity : Android.App.Activity
{
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        IPlatformApplication app = IPlatformApplication.Current!;
        MauiContext contesto = new MauiContext(app.Services);
        app.Application.CreateWindow(new ActivationState(contesto));
    }
}
