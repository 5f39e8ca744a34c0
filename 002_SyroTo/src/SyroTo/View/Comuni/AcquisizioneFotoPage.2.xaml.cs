using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using SyroTo.Classi.Messages;
using SyroTo.ViewModel.Comuni;
using static SyroTo.Classi.Converters.ByteArrayToImageSourceConverter;
using static SyroTo.Classi.ManifestoScad;
using CommonValue = SyroTo.Classi.GlobalCostanti;

namespace SyroTo.View.Comuni;

public partial class AcquisizioneFotoPage : ContentPage
{
    /// <summary>
    /// Typed handle on the injected view model, the same object set as BindingContext.
    /// </summary>
    private readonly AcquisizioneFotoViewModel cmd;

    public AcquisizioneFotoPage(AcquisizioneFotoViewModel Vm)
    {
        InitializeComponent();


        // Set after InitializeComponent; the page's buttons and photo grid bind to this view
        // model.
        BindingContext = cmd = Vm;


    }
}
