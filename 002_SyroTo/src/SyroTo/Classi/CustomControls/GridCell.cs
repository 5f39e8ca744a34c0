namespace SyroTo.Classi.CustomControls;

/// <summary>
/// Cella di una riga di tabella: mostra il valore di Field.
/// </summary>
public class GridCell : ContentView
{
    public static readonly BindableProperty FieldProperty = BindableProperty.Create(nameof(Field), typeof(string), typeof(GridCell), null);

    protected readonly Label testo = new Label { VerticalTextAlignment = TextAlignment.Center, Padding = new Thickness(2) };

    public GridCell()
    {
        testo.SetBinding(Label.TextProperty, new Binding(nameof(Field), source: this));
        Content = testo;
    }

    public string Field
    {
        get => (string)GetValue(FieldProperty);
        set => SetValue(FieldProperty, value);
    }
}

/// <summary>
/// Cella d'intestazione di una tabella.
/// </summary>
public class GridHeaderCell : GridCell
{
    public GridHeaderCell()
    {
        testo.FontAttributes = FontAttributes.Bold;
    }
}
