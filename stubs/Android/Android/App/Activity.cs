// Stand-in of Android.App (Mono.Android): the application context and the activity life cycle.
// The device stand-in calls the life-cycle methods in the order Android does.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string? Theme { get; set; }
    public bool MainLauncher { get; set; }
    public LaunchMode LaunchMode { get; set; }
    public ConfigChanges ConfigurationChanges { get; set; }
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ApplicationAttribute : Attribute
{
}

public class Application : ContextWrapper
{
    /// <summary>The application context (the running Application).</summary>
    public static Context Context { get; protected set; } = new ContextWrapper();

    public virtual void OnCreate() => Context = this;
}

public class Activity : ContextWrapper
{
    public Android.Views.Window Window { get; } = new Android.Views.Window();

    public Resources Resources { get; } = new Resources();

    public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

    protected virtual void OnCreate(Bundle? savedInstanceState)
    {
    }

    protected virtual void OnResume()
    {
    }

    protected virtual void OnPause()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void OnWindowFocusChanged(bool hasFocus)
    {
    }

    /// <summary>Base dispatch: the key reaches no view in this stand-in, so it is not consumed.</summary>
    public virtual bool DispatchKeyEvent(KeyEvent? e) => false;
}
