namespace SyroTo.View.CrossDocking.VerificaEntrataTrasporto;

/// <summary>
/// Filtri dell'elenco dei viaggi; il BindingContext è il view model della scelta del viaggio.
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
