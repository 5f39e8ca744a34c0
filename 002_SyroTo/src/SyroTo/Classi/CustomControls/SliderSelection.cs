using System.Collections;
using SyroTo.Model.Comune;

namespace SyroTo.Classi.CustomControls;

/// <summary>
/// Selezione di un elemento della lista scorrendo con i pulsanti precedente e successivo.
/// </summary>
public class SliderSelection : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SliderSelection), null, propertyChanged: (b, o, n) => ((SliderSelection)b).ListaCambiata());
    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SliderSelection), null, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SliderSelection)b).Mostra());
    public static readonly BindableProperty VisualizzaCodiceProperty = BindableProperty.Create(nameof(VisualizzaCodice), typeof(bool), typeof(SliderSelection), false, propertyChanged: (b, o, n) => ((SliderSelection)b).Mostra());

    private readonly Label testo = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };

    public SliderSelection()
    {
        Button precedente = new Button { Text = "<" };
        precedente.Clicked += ImageButtonPrecedente_Clicked;
        Button successivo = new Button { Text = ">" };
        successivo.Clicked += ImageButtonSuccessivo_Clicked;
        Grid griglia = new Grid { ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)) };
        griglia.Add(precedente, 0);
        griglia.Add(testo, 1);
        griglia.Add(successivo, 2);
        Content = griglia;
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public object SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public bool VisualizzaCodice
    {
        get => (bool)GetValue(VisualizzaCodiceProperty);
        set => SetValue(VisualizzaCodiceProperty, value);
    }

    public void ImageButtonSuccessivo_Clicked(object sender, EventArgs e) => Scorri(1);

    public void ImageButtonPrecedente_Clicked(object sender, EventArgs e) => Scorri(-1);

    private List<object> Elementi => ItemsSource?.Cast<object>().ToList() ?? new List<object>();

    /// <summary>
    /// Passa all'elemento vicino, ricominciando dall'altro capo della lista.
    /// </summary>
    private void Scorri(int passo)
    {
        List<object> elementi = Elementi;
        if (elementi.Count == 0)
            return;
        int indice = elementi.IndexOf(SelectedItem);
        SelectedItem = elementi[((indice + passo) % elementi.Count + elementi.Count) % elementi.Count];
    }

    private void ListaCambiata()
    {
        List<object> elementi = Elementi;
        if (!elementi.Contains(SelectedItem))
            SelectedItem = elementi.FirstOrDefault();
        Mostra();
    }

    private void Mostra()
    {
        testo.Text = SelectedItem switch
        {
            CodiceDescrizione voce when VisualizzaCodice => $"{voce.Codice} - {voce.Descrizione}",
            CodiceDescrizione voce => voce.Descrizione,
            _ => SelectedItem?.ToString()
        };
    }
}
