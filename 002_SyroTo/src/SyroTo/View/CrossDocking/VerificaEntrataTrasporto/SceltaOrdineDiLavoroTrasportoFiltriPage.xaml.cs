namespace SyroTo.View.CrossDocking.VerificaEntrataTrasporto;

/// <summary>
/// Filtri dell'elenco dei viaggi; la pagina si apre dalla sua route, quindi non riceve un view model.
/// </summary>
public partial class SceltaOrdineDiLavoroTrasportoFiltriPage : ContentPage
{
    public SceltaOrdineDiLavoroTrasportoFiltriPage()
    {
        InitializeComponent();
    }

    private async void Fine_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
