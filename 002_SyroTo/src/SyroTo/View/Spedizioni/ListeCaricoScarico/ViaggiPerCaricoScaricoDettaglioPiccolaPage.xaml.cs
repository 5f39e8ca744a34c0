/*
 * Code-behind for a page that uses the supplied view model as its binding context and lets two
 * buttons step the carouselSpedizioni carousel back or forward one item, wrapping around at either
 * end.
 */
using Microsoft.Maui.Graphics.Text;
using SyroTo.ViewModel.Spedizioni.ListeCaricoScarico;

namespace SyroTo.View.Spedizioni.ListeCaricoScarico;

public partial class ViaggiPerCaricoScaricoDettaglioPiccolaPage : ContentPage
{
	private readonly ViaggiPerCaricoScaricoDettaglioViewModel _vm;
    public ViaggiPerCaricoScaricoDettaglioPiccolaPage(ViaggiPerCaricoScaricoDettaglioViewModel Vm)
	{
		InitializeComponent();
		BindingContext = _vm = Vm;
    }
    private void btnIndietro_Clicked(object? sender, EventArgs e)
    {
        // On the first item (Position 0) the index becomes -1, so it wraps to the last item, for
        // example index 4 of five.
        int ind = carouselSpedizioni.Position - 1;
        if (ind < 0)
        {
            ind = carouselSpedizioni.ItemsSource.Cast<object>().Count() - 1;
        }
        carouselSpedizioni.ScrollTo(ind, animate: true);

    }
    private void btnAvanti_Clicked(object? sender, EventArgs e)
    {
        int ind = carouselSpedizioni.Position + 1;
        // Moving past the last item, for example from index 4 of five, wraps to index 0.
        if (ind > carouselSpedizioni.ItemsSource.Cast<object>().Count() - 1)
        {
            ind = 0;
        }
        carouselSpedizioni.ScrollTo(ind, animate: true);
    }
}
