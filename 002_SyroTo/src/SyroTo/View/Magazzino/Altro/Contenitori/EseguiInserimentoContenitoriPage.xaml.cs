/*
 * Uses the container insertion view model as its binding context, sizes the data grid to the page
 * height, and passes ShortcutDetector sequences to the view model only while the page is shown.
 */
using static SyroTo.Classi.Globale;
using SyroTo.ViewModel.Magazzino.Altro.Contenitori;

namespace SyroTo.View.Magazzino.Altro.Contenitori;

public partial class EseguiInserimentoContenitoriPage : ContentPage
{
    private readonly EseguiInserimentoContenitoriViewModel viewModel;
    public EseguiInserimentoContenitoriPage(EseguiInserimentoContenitoriViewModel Vm)
	{
		InitializeComponent();
        BindingContext = viewModel = Vm;
    }
    protected override void OnSizeAllocated(double width, double height)
    {
        if (height > 0) // INITIALISED
        {
            // Leaves 50 units for the other content, so a height of 600 gives a 550 grid.
            DataGrid_Info.HeightRequest = height - 50;
        }
        base.OnSizeAllocated(width, height);
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Paired with the removal in OnDisappearing, so repeated appearances do not stack
        // handlers.
        ShortcutDetector.SequenceDetected += HandleSequenceDetected;
    }
    // Sgancia
    protected override void OnDisappearing()
    {
        ShortcutDetector.SequenceDetected -= HandleSequenceDetected;
        base.OnDisappearing();
    }
    private void HandleSequenceDetected(object? sender, string s)
    {
        viewModel.GestisciSequenza(s);
    }
}
