/*
 * Builds the page's XAML-defined UI and binds it to the view model it receives, keeping that view
 * model in a field.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using SyroTo.ViewModel.Comuni;
using static SyroTo.Classi.Converters.ByteArrayToImageSourceConverter;

namespace SyroTo.View.Comuni;

public partial class AcquisizioneFotoPage : ContentPage
{
    readonly AcquisizioneFotoViewModel viewModel;
    public AcquisizioneFotoPage(AcquisizioneFotoViewModel Vm)
    {
        InitializeComponent();

        // One assignment sets both the field and the binding context, so the XAML bindings resolve
        // against the same view model.
        BindingContext = viewModel = Vm;

    }


}
