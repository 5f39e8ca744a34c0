using SyroTo.Model.Comune;

namespace SyroTo.Classi.CustomControls;

/// <summary>
/// Tabella informativa: una riga per elemento, con descrizione e valore (RigaInfo).
/// </summary>
public class CustomDataGrid : CollectionView
{
    public CustomDataGrid()
    {
        SelectionMode = SelectionMode.Single;
        ItemTemplate = new DataTemplate(() =>
        {
            Label descrizione = new Label { FontAttributes = FontAttributes.Bold };
            descrizione.SetBinding(Label.TextProperty, nameof(RigaInfo.Descrizione));
            Label valore = new Label();
            valore.SetBinding(Label.TextProperty, nameof(RigaInfo.Valore));
            valore.SetBinding(Label.TextColorProperty, nameof(RigaInfo.Colore));
            Grid riga = new Grid { ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(new GridLength(2, GridUnitType.Star))), Padding = new Thickness(4, 2) };
            riga.Add(descrizione, 0);
            riga.Add(valore, 1);
            return riga;
        });
    }
}
