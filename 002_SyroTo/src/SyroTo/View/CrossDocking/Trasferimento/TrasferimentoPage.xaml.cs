/*
 * Shows a transfer page whose layout swaps between a vertical and a horizontal container according
 * to the global screen orientation, and passes barcode scans from two sources and detected key
 * sequences to the view model. Handlers are attached in OnAppearing and detached in
 * OnDisappearing, so input reaches the page only while it is shown. Layout is reapplied on size
 * allocation only when the global orientation differs from the last one applied.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SyroTo.Classi;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.Trasferimento;

namespace SyroTo.View.CrossDocking.Trasferimento;

 [XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TrasferimentoPage : ContentPage
{
    private readonly TrasferimentoViewModel viewModel;
    /// <summary>
    /// Last orientation applied; compared with the global value so an unchanged orientation skips
    /// relayout.
    /// </summary>
    private string orientation;

    public TrasferimentoPage(TrasferimentoViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;

    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // A zero height comes before real layout, so applying then would size grids from nothing.
        if (height <= 0 || orientation == Globale.SchermoOrientamento)
            return;
        
        ApplyOrientation(height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        
        BarcodeReceiver.OnScann += OnBarcodeReceived;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        // These are static events, so without detaching, a hidden page would keep handling scans
        // and stay referenced.
        BarcodeReceiver.OnScann -= OnBarcodeReceived;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        Globale.ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        
        base.OnDisappearing();
    }

    private void OnBarcodeScanned(string barcode)
    {
        // Not awaited, so handling runs off the caller's thread and consecutive scans may overlap.
        Task.Run(async () => await viewModel.HandleBarcodeAsync(barcode));
    }

    private void OnSequenceDetected(object? sender, string sequence)
    {
        viewModel.HandleSequence(sequence);
    }

    private void ApplyOrientation(double height)
    {
        orientation = Globale.SchermoOrientamento;
        if (orientation == Globale.OrientamentoVerticale)
        {
            ContainerVerticale.IsVisible = true;
            ContainerOrizzontale.IsVisible = false;
            // Height 800 gives the grid 750, leaving 50 for the rest of the vertical layout.
            if (height > 0) DataGrid_InfoVerticale.HeightRequest = height - 50;
        }
        else
        {
            ContainerVerticale.IsVisible = false;
            ContainerOrizzontale.IsVisible = true;
            if (height > 0) DataGrid_InfoOrizzontale.HeightRequest = height;
        }
    }

    private void OnBarcodeReceived(string barcode, string type)
    {
        // The barcode type is ignored; both scan sources take the same path.
        Task.Run(async () => await viewModel.HandleBarcodeAsync(barcode));
    }
}
