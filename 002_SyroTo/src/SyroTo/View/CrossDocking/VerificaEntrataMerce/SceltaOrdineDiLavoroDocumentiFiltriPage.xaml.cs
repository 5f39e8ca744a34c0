namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

/// <summary>
/// Filtri dell'elenco dei documenti; la pagina si apre dalla sua route, quindi non riceve un view model.
/// </summary>
public partial class SceltaOrdineDiLavoroDocumentiFiltriPage : ContentPage
{
    public SceltaOrdineDiLavoroDocumentiFiltriPage()
    {
        InitializeComponent();
    }

    private async void Fine_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
