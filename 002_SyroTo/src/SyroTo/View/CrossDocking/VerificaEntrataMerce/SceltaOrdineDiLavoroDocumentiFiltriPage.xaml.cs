using SyroTo.ViewModel.CrossDocking.VerificaEntrataMerci;

namespace SyroTo.View.CrossDocking.VerificaEntrataMerce;

/// <summary>
/// Filtri dell'elenco dei documenti: il testo scritto filtra l'elenco del view model che apre la pagina.
/// </summary>
public partial class SceltaOrdineDiLavoroDocumentiFiltriPage : ContentPage
{
    public SceltaOrdineDiLavoroDocumentiFiltriPage(SceltaOrdineDiLavoroDocumentiViewModel Vm)
    {
        InitializeComponent();
        BindingContext = Vm;
    }

    private async void Fine_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
