using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Comuni;

namespace SyroTo.View.Comuni;

public partial class SelezioneDataNumericaPage : ContentPage
{
    private readonly SelezioneDataNumericaViewModel viewModel;
	public SelezioneDataNumericaPage(SelezioneDataNumericaViewModel Vm)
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
        // Una sola cifra va al valore; le sequenze più lunghe sono i tasti con nome.
        if (e.Length == 1 && char.IsNumber(e[0]))
        {
            viewModel.CercaLettoreCodice(e);
        }
        else if (e == Classi.Costanti.ENTERS)
        {
            // Sul thread dell'interfaccia: l'evento può arrivare da un altro thread.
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
