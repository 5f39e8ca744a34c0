using SyroTo.ViewModel.Magazzino.Altro.Contenitori;

namespace SyroTo.View.Magazzino.Altro.Contenitori;

public partial class EseguiInserimentoContenitoriPesoVolumePage : ContentPage
{
    private readonly EseguiInserimentoContenitoriPesoVolumeViewModel viewModel;
    public EseguiInserimentoContenitoriPesoVolumePage(EseguiInserimentoContenitoriPesoVolumeViewModel Vm)
    {
        InitializeComponent();
        BindingContext = viewModel = Vm;
    }
}
