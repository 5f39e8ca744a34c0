using CommunityToolkit.Mvvm.ComponentModel;

namespace SyroTo.ViewModel;

/// <summary>
/// Base dei view model: titolo della pagina e indicatore di caricamento.
/// </summary>
public partial class BaseViewModel : ObservableObject
{
    /// <summary>
    /// Metodo chiamato alla chiusura della pagina che il view model gestisce.
    /// </summary>
    public delegate void ChiusuraDelegate();

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsNotBusy))]
    private bool isBusy;

    [ObservableProperty]
    private string title;

    public bool IsNotBusy => !IsBusy;
}
