using static SyroTo.Classi.Globale;
using BarcodeReceiver = SyroTo.Platforms.Receiver.BarcodeReceiver;
using SyroTo.ViewModel.Base;

namespace SyroTo.View.Comuni;

/// <summary>
/// Sottomenu di un modulo: le stesse voci, scorciatoie e barcode di funzione del menu principale.
/// </summary>
public partial class MenuBottoniPage : ContentPage
{
    private readonly MenuViewModel viewModel;

    public MenuBottoniPage(MenuViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        BarcodeReceiver.OnScann += OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
        ShortcutDetector.SequenceDetected += OnSequenceDetected;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        ShortcutDetector.SequenceDetected -= OnSequenceDetected;
        base.OnDisappearing();
    }

    private void OnBarcodeScanned(string barcode) => Task.Run(async () => await viewModel.BarCodeRilevato(barcode));

    private void OnScann(string barcode, string tipo) => Task.Run(async () => await viewModel.BarCodeRilevato(barcode));

    private void OnSequenceDetected(object sender, string sequence) => viewModel.GestisciSequenza(sequence);
}
