/*
 * Routes barcode scans from two event sources to the view model's badge login while the page is on
 * screen, and toggles a loading overlay with short fade animations. Handlers are attached in
 * OnAppearing and detached in OnDisappearing, which also brackets the shortcut flag.
 */
using System.Threading.Tasks;
using SyroTo.Classi.CustomControls;
using SyroTo.Classi.Helpers;
using static SyroTo.Classi.Globale;
using SyroTo.Model.Base;
using SyroTo.ViewModel.Base;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;

namespace SyroTo.View.Base;

public partial class LoginPage : ContentPage
{
    private readonly LoginViewModel Vm;

    public LoginPage(LoginViewModel Vm)
	{
        InitializeComponent();
        // The field and the binding context are the same instance, so scans reach the view model
        // the XAML is bound to.
        this.BindingContext = this.Vm = Vm;
    }

    protected async override void OnAppearing()
    {
        base.OnAppearing();
        // Must stay paired with the removals in OnDisappearing; otherwise a hidden page would
        // still log in on scans.
        BarcodeReceiver.OnScann += this.OnScann;
        MainActivity.BarcodeScanned += OnScann;
        
        ShortcutDetector.SoloShortcutAttivi = true;
    }

    protected override void OnDisappearing()
    {       
        BarcodeReceiver.OnScann -= this.OnScann;
        MainActivity.BarcodeScanned -= OnScann;
        ShortcutDetector.SoloShortcutAttivi = false;

        base.OnDisappearing();
    }




    #region Eventi Barcode
    private void OnScann(string barcode)
    {
        // The badge login runs off the UI thread and is not awaited.
        Task.Run(async () =>
        {
            await this.Vm.AccediBadge(barcode);
        });
    }

    /// <summary>
    /// The decoder argument is ignored.
    /// </summary>
    private void OnScann(string data, string decoder)
    {
        Task.Run(async () =>
        {
            await Vm.AccediBadge(data);
        });
    }
    #endregion

    private void OnChangeVisibility(object? sender, EventArgs e)
    {
        if (this.LoadingView!.IsVisible)
        {
            Application.Current!.Dispatcher.Dispatch(HideLoadingView);
        }
        else
        {
            Application.Current!.Dispatcher.Dispatch(ShowLoadingView);
        }
    }

    private async void HideLoadingView()
    {
        // Opacity stays at 0.3 once hidden; ShowLoadingView restores it to 1.
        await this.LoadingView!.FadeToAsync(0.3, 145);
        this.LoadingView!.IsVisible = false;
    }

    private async void ShowLoadingView()
    {
        this.LoadingView!.IsVisible = true;
        await this.LoadingView!.FadeToAsync(1, 145);
    }

    private void LanguagePicker_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
    {
        // A language selection can only hide the overlay, never show it.
        if (this.LoadingView!.IsVisible)
        {
            OnChangeVisibility(null, null);
        }
    }

    private void LanguageFrame_Tapped(object sender, TappedEventArgs e)
    {
        OnChangeVisibility(null, null);
    }
}
