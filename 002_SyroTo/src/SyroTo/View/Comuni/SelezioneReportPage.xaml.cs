/*
 * Lets the shared ShortcutDetector drive the report page while it is visible. On appearing, the
 * page clears SoloShortcutAttivi and subscribes. On disappearing, it unsubscribes and sets the
 * flag to true, whatever its earlier value. The next and previous keys defined on
 * SignalRAwMessaggio page sliderReports, and "{EP}" runs BtnRiporta_Click through the dispatcher.
 */
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Comuni;
using SignalRService;

namespace SyroTo.View.Comuni;

public partial class SelezioneReportPage : ContentPage
{
    private readonly SelezioneReportViewModel viewModel;
    public SelezioneReportPage(SelezioneReportViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        ShortcutDetector.SoloShortcutAttivi=false;
        ShortcutDetector.SequenceDetected += ShortcutDetector_SequenceDetected;
    }

    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= ShortcutDetector_SequenceDetected;
        ShortcutDetector.SoloShortcutAttivi = true;
        base.OnDisappearing();
    }

    private void ShortcutDetector_SequenceDetected(object? sender, string e)
    {
        if (e == SignalRAwMessaggio.TastoSuccessivo)
        {
            // The click handler is called directly with a null sender and null arguments, so it
            // reuses the on-screen button's paging logic.
            sliderReports.ImageButtonSuccessivo_Clicked(null, null);
        }
        else if (e == SignalRAwMessaggio.TastoPrecedente)
        {
            sliderReports.ImageButtonPrecedente_Clicked(null, null);
        }
        else if (e == "{EP}")
        {
            Application.Current!.Dispatcher.Dispatch(async () =>
            {
                await viewModel.BtnRiporta_Click();
            });
        }

    }
}
