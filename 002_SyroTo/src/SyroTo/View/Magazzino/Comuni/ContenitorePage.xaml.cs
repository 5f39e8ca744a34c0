using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.Magazzino.Comuni;

namespace SyroTo.View.Magazzino.Comuni;

public partial class ContenitorePage : ContentPage
{
    private readonly ContenitoreViewModel viewModel;

    public ContenitorePage(ContenitoreViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // Prima del layout l'altezza può essere zero o negativa.
        if (height > 0)
        {
            // 50 unità restano per i pulsanti sotto la tabella.
            DataGrid_Info.HeightRequest = height - 50;
        }
        base.OnSizeAllocated(width, height);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Eventi statici: agganciati solo mentre la pagina è visibile, sganciati in OnDisappearing.
        BarcodeReceiver.OnScann += BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned += MainActivity_BarcodeScanned;
    }

    protected override void OnDisappearing()
    {
        BarcodeReceiver.OnScann -= BarcodeReceiver_OnScann;
        MainActivity.BarcodeScanned -= MainActivity_BarcodeScanned;
        base.OnDisappearing();
    }

    private void MainActivity_BarcodeScanned(string barcode)
    {
        _ = Task.Run(async () => await viewModel.BarCodeRilevato(barcode));
    }

    private void BarcodeReceiver_OnScann(string barcode, string tipo)
    {
        _ = Task.Run(async () => await viewModel.BarCodeRilevato(barcode));
    }
}
