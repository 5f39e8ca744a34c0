/*
 * Binds the page to its view model and forwards barcode scans and shortcut sequences to it, but
 * only while the page is visible. Subscriptions are added in OnAppearing and removed in
 * OnDisappearing, which also cancels the view model's token. Layout switches between a vertical
 * and a horizontal container when the global screen orientation changes.
 */
using Android.Views;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using SyroTo.Classi;
using SyroTo.Classi.CustomControls;
using SyroTo.Platforms.Receiver;
using System.Security.Cryptography.X509Certificates;

namespace SyroTo.View.Magazzino.Manuale;

public partial class SelezioneAttivitaEseguiPage : ContentPage
{
    ViewModel.Magazzino.Manuale.SelezioneAttivitaEseguiViewModel Vm;
    /// <summary>
    /// Last orientation applied, so the layout is rebuilt only when the global value differs from
    /// it.
    /// </summary>
    string Orientamento = null;

    public SelezioneAttivitaEseguiPage(ViewModel.Magazzino.Manuale.SelezioneAttivitaEseguiViewModel Vm)
    {
        InitializeComponent();
        BindingContext = this.Vm = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Skips sizing passes without a real height and repeat passes where the orientation is
        // unchanged.
        if (height <= 0 || Orientamento == Globale.SchermoOrientamento) return;

        AggiornaOrientamento(height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += GestioneScann;
        MainActivity.BarcodeScanned += GestioneScanEsterna;
        Globale.ShortcutDetector.SequenceDetected += GestioneShortcut;

        // A cancelled token means OnDisappearing ran earlier. A new source is created before
        // Inizializza so the reload is not cancelled at once.
        if (Vm.Annullamento.IsCancellationRequested)
        {

            Vm.IsBusy = false;
            Vm.Annullamento = new CancellationTokenSource();
            Vm.Inizializza();
        }


    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= GestioneScann;
        MainActivity.BarcodeScanned -= GestioneScanEsterna;
        Globale.ShortcutDetector.SequenceDetected -= GestioneShortcut;

        // Stops pending view model work and marks the page for re-initialization on its next
        // appearance.
        Vm.Annullamento.Cancel();
        base.OnDisappearing();
    }

    private void GestioneScanEsterna(string obj)
    {
        // Handles the scan on the thread pool rather than on the thread that raised the event.
        Task.Run(async () => 
        {
            await Vm.BarCodeRilevato(obj);
        });
    }

    private void GestioneScann(string barcode, string tipo)
    {
        Task.Run(async () =>
        {
            await Vm.BarCodeRilevato(barcode);
        });
    }

    private void GestioneShortcut(object sender, string sequenza)
    {
        Vm.GestioneShortcuts(sequenza);
    }

    private void AggiornaOrientamento(double h)
    {
        Orientamento = Globale.SchermoOrientamento;

        if (Orientamento == Globale.OrientamentoVerticale)
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;
            if (h > 0)
            {
                // Keeps a 50-unit margin, so a height of 800 gives the grid 750.
                DataGrid_InfoVerticale.HeightRequest = h-50;
            }
        }
        else
        {
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;
            if (h > 0)
            {
                DataGrid_InfoOrizzontale.HeightRequest = h;
            }
        }
    }
}
