/*
 * Routes key sequences from the shared ShortcutDetector to the view model, but only while the page
 * is visible, by subscribing in OnAppearing and unsubscribing in OnDisappearing. A single digit
 * goes to CercaLettoreCodice, ENTERS runs BtnRiporta_Click, SCANS or "{TG}" runs BtnFine_Click,
 * and "{TASTO_CANCELLA}" runs BtnCancella_Click. Any other sequence is ignored.
 */
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Comuni;

namespace SyroTo.View.Comuni;

public partial class SelezioneNumericaPage : ContentPage
{
    private readonly SelezioneNumericaViewModel viewModel;
	public SelezioneNumericaPage(SelezioneNumericaViewModel Vm)
	{
		InitializeComponent();
        BindingContext = viewModel = Vm;
	}

    protected override void OnAppearing()
    {
        base.OnAppearing();
        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        base.OnDisappearing();
    }


    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        // char.IsNumber also accepts non-ASCII Unicode digits, so they are passed on as well.
        if (e.Length == 1 && char.IsNumber(e[0]))
        {
            viewModel.CercaLettoreCodice(e);
        }
        else if (e == Classi.Costanti.ENTERS)
        {
            // The async actions are queued on the application dispatcher, so this handler returns
            // without awaiting them.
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
