/*
 * Code-behind for a MAUI page of trips. It shares the injected view model as binding context and
 * field, and sends barcodes from two scanner events to the view model only while the page is
 * shown. A tapped trip row goes to the item command. A details button slides a button panel and
 * its own image in or out, using the panel's visibility as the open or closed state.
 */
namespace SyroTo.View.Spedizioni.ListeCaricoScarico;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;
using SyroTo.Classi.Converters;
using SyroTo.Classi.Static;
using SyroTo.Model.Spedizioni.ListeCaricoScarico;
using SyroTo.Platforms.Receiver;

public partial class ViaggiPerCaricoScaricoPage : ContentPage
{
	private readonly ViaggiPerCaricoScaricoViewModel _viewModel;

	public ViaggiPerCaricoScaricoPage(ViaggiPerCaricoScaricoViewModel Vm)
	{
		InitializeComponent();
		// The field gives the scan handlers the view model without casting BindingContext.
		BindingContext = _viewModel = Vm;
	}

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // A scanned trip barcode opens the trip, as a double tap does.
        BarcodeReceiver.OnScann += OnScann;
        MainActivity.BarcodeScanned += OnBarcodeScanned;
    }

    protected override void OnDisappearing()
    {
        // Removing handlers here matches each subscription in OnAppearing, so handlers don't stack
        // across visits.
        BarcodeReceiver.OnScann -= OnScann;
        MainActivity.BarcodeScanned -= OnBarcodeScanned;
        base.OnDisappearing();
    }

    /// <summary>
    /// Task.Run keeps view model work off the event's thread, and the second argument is not used.
    /// </summary>
    private void OnScann(string barcode, string tipo) => Task.Run(async () => await _viewModel.OnScann(barcode));

    private void OnBarcodeScanned(string barcode) => Task.Run(async () => await _viewModel.OnScann(barcode));

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
		if (height > 0)
		{
			// For example, height 600 gives the list 566.
			collectionData.HeightRequest = height-34;
		}
    }

	private void DettagliButton_Clicked(object sender, EventArgs e)
	{
		// Each branch queues two dispatches, so the panel and button animations run together.
		if(ContainerBtn.IsVisible == true)
		{
			Application.Current.Dispatcher.Dispatch(async () => await ChiudiDettagli());
			Application.Current.Dispatcher.Dispatch(async () => await Chiudi());
        }
		else
		{
			Application.Current.Dispatcher.Dispatch(async () => await ApriDettagli());
			Application.Current.Dispatcher.Dispatch(async () => await Apri());

        }
	}

	private void GridViaggi_Tapped(object? sender, TappedEventArgs e)
	{
		if(sender is Grid grd)
		{
           
            if (grd.BindingContext is Viaggio viaggio)
			{
				_viewModel?.Item_ClickCommand.Execute(viaggio);

            }        
        }
	}

	private async Task ChiudiDettagli()
	{
		await ContainerBtn.TranslateToAsync(37, 0, 150, Easing.Linear);
		// Hiding after the slide lets the panel be seen moving 37 units right first.
		ContainerBtn.IsVisible = false;
	}

    private async Task ApriDettagli()
    {
        ContainerBtn.IsVisible = true;
        await ContainerBtn.TranslateToAsync(0, 0, 150, Easing.Linear);
    }

    private async Task Chiudi()
    {
        await BtnApriChiudi.TranslateToAsync(37, 0, 150, Easing.Linear);
        BtnApriChiudi.TranslationX = 0;
        BtnApriChiudi.Source = GlobalVar.Instance.ResDirImg + GlobalVar.Instance.ImgDettagliAlto;
    }

    private async Task Apri()
    {
        // The button starts 48 units right, slides back to 0, then swaps to the other image.
        BtnApriChiudi.TranslationX = 48;
        await BtnApriChiudi.TranslateToAsync(0, 0, 150, Easing.Linear);
        BtnApriChiudi.Source = GlobalVar.Instance.ResDirImg + GlobalVar.Instance.ImgDettagliBasso;
    }


}
