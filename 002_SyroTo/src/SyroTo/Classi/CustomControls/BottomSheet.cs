using CommunityToolkit.Maui.Views;

namespace SyroTo.Classi.CustomControls;

/// <summary>
/// Elenco di testi da cui sceglierne uno; il popup si chiude con il testo scelto.
/// </summary>
public class BottomSheet : Popup<string>
{
    public BottomSheet(List<string> voci)
    {
        CollectionView lista = new CollectionView { ItemsSource = voci, SelectionMode = SelectionMode.Single };
        lista.SelectionChanged += async (s, e) =>
        {
            if (e.CurrentSelection.FirstOrDefault() is string voce)
                await CloseAsync(voce);
        };
        Content = lista;
    }
}
