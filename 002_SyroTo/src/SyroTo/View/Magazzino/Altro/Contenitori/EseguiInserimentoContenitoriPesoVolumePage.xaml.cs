using SyroTo.ViewModel.Magazzino.Altro.Contenitori;

namespace SyroTo.View.Magazzino.Altro.Contenitori;

public partial class EseguiInserimentoContenitoriPesoVolumePage : ContentPage
{
    private readonly EseguiInserimentoContenitoriPesoVolumeViewModel cpv;
    public EseguiInserimentoContenitoriPesoVolumePage(EseguiInserimentoContenitoriPesoVolumeViewModel Vm)
    {
        InitializeComponent();
        BindingContext = cpv = Vm;
    }
}
