namespace SyroTo.Classi.CustomControls;

/// <summary>
/// Casella di testo con segnaposto.
/// </summary>
public class Tbox : ContentView
{
    public static readonly BindableProperty TestoProperty = BindableProperty.Create(nameof(Testo), typeof(string), typeof(Tbox), null, BindingMode.TwoWay);
    public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(Tbox), null);

    private readonly Entry casella = new Entry();

    public Tbox()
    {
        casella.SetBinding(Entry.TextProperty, new Binding(nameof(Testo), BindingMode.TwoWay, source: this));
        casella.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(PlaceHolder), source: this));
        Content = casella;
    }

    public string Testo
    {
        get => (string)GetValue(TestoProperty);
        set => SetValue(TestoProperty, value);
    }

    public string PlaceHolder
    {
        get => (string)GetValue(PlaceHolderProperty);
        set => SetValue(PlaceHolderProperty, value);
    }

    public new bool Focus() => casella.Focus();
}
