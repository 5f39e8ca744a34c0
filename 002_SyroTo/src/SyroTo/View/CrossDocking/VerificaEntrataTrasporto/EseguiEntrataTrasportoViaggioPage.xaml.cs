/*
 * Shows a view-model-bound page that switches between a portrait grid and a landscape grid when
 * the global orientation changes, and passes barcode scans and shortcut key sequences to the view
 * model. The three event subscriptions are added when the page appears and removed when it
 * disappears, so input reaches this view model only while the page is shown. Scanned codes go to
 * LeggiCodice on a thread-pool task, while shortcut keys go to ButtonClick on the application
 * dispatcher.
 */
using SyroTo.Classi;
using SyroTo.Platforms.Receiver;
using SyroTo.ViewModel.CrossDocking.VerificaEntrataTrasporto;

namespace SyroTo.View.CrossDocking.VerificaEntrataTrasporto;

public partial class EseguiEntrataTrasportoViaggioPage : ContentPage
{
	private readonly EseguiEntrataTrasportoViaggioViewModel ViewModel;

	/// <summary>
	/// Last orientation applied; comparing it with the global value means the grids are swapped and
	/// resized only when the orientation changes.
	/// </summary>
	private string _schermoOrientamento;

	public EseguiEntrataTrasportoViaggioPage(EseguiEntrataTrasportoViaggioViewModel Vm)
	{
		InitializeComponent();
		BindingContext = ViewModel = Vm;
	}

	protected override void OnSizeAllocated(double width, double height)
	{
		base.OnSizeAllocated(width, height);
		if (height <= 0 || _schermoOrientamento == Globale.SchermoOrientamento)
		{
			return;
		}
		_schermoOrientamento = Globale.SchermoOrientamento;
		if (_schermoOrientamento == Globale.OrientamentoVerticale)
		{
			GridGeneraleOrizontale.IsVisible = false;
			GridGeneraleVerticale.IsVisible = true;
			if (height > 0.0)
			{
				// The data grid takes the page height minus a fixed 115, so a height of 800 gives
				// 685.
				DgvCarichiGeneraleVerticale.HeightRequest = height - 115.0;
				return;
			}
		}
		else
		{
			GridGeneraleOrizontale.IsVisible = true;
			GridGeneraleVerticale.IsVisible = false;
			if (height > 0.0)
			{
				DgvCarichiGeneraleOrizontale.HeightRequest = height - 115.0;
			}
		}
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		BarcodeReceiver.OnScann += BarCode_OnScann;
		MainActivity.BarcodeScanned += OnBarcodeScanned;
		global::SyroTo.Classi.Globale.ShortcutDetector.SequenceDetected += HandleShortcutSequence;
	}

	protected override void OnDisappearing()
	{
		BarcodeReceiver.OnScann -= BarCode_OnScann;
		MainActivity.BarcodeScanned -= OnBarcodeScanned;
		global::SyroTo.Classi.Globale.ShortcutDetector.SequenceDetected -= HandleShortcutSequence;
		base.OnDisappearing();
	}

	private void OnBarcodeScanned(string codice)
	{
		// Not awaited: the scan event returns at once while the view model reads the code on a
		// thread-pool thread.
		Task.Run(() => ViewModel.LeggiCodice(codice));
	}

	private void BarCode_OnScann(string codice, string simbologia)
	{
		Task.Run(() => ViewModel.LeggiCodice(codice));
	}

	private void HandleShortcutSequence(object? sender, string key)
	{
		// Runs on the application dispatcher, unlike the scan handlers, which use the thread pool.
		Application.Current!.Dispatcher.Dispatch(async () =>
		{
			await ViewModel.ButtonClick(key);
		});
	}
}
