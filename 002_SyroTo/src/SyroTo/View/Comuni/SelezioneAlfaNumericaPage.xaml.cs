using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Comuni;

namespace SyroTo.View.Comuni;

public partial class SelezioneAlfaNumericaPage : ContentPage
{
    private readonly SelezioneAlfaNumericaViewModel viewModel;
	public SelezioneAlfaNumericaPage(SelezioneAlfaNumericaViewModel Vm)
	{
		InitializeComponent();
        // Il view model resta in un campo così il gestore delle scorciatoie lo chiama senza
        // convertire il BindingContext.
        BindingContext = viewModel = Vm;
	}

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Sottoscrizione solo mentre la pagina è visibile.
        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }


    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        // Le cifre arrivano già al campo di testo; qui solo i tasti con nome.
        if (e == Classi.Costanti.ENTERS)
        {
            Application.Current!.Dispatcher.Dispatch(async () =>
            {
                await viewModel.BtnRiporta_Click();
            });
        }
        else if (e == Classi.Costanti.SCANS || e == "{TG}")
        {
            Application.Current!.Dispatcher.Dispatch(async () =>
            {
                await viewModel.BtnFine_Click();
            });
        }
        else if (e == "{TASTO_CANCELLA}")
        {
            viewModel.BtnCancella_Click();
        }
    }
}
