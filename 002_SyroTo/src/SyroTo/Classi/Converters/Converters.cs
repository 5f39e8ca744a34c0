using System.Globalization;

namespace SyroTo.Classi.Converters;

/// <summary>
/// Immagine dai byte del file.
/// </summary>
public class ByteArrayToImageSourceConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is byte[] dati ? ImageSource.FromStream(() => new MemoryStream(dati)) : null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// Negazione di un valore bool.
/// </summary>
public class NotConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool valore && valore);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool valore && valore);
}

/// <summary>
/// Il numero più il parametro (1 se il parametro non è un numero), per esempio la posizione in
/// base 1 di un elemento.
/// </summary>
public class AddConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        int aggiunta = int.TryParse(parameter?.ToString(), out int numero) ? numero : 1;
        return System.Convert.ToInt32(value) + aggiunta;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}

/// <summary>
/// True quando il testo è valorizzato.
/// </summary>
public class IsValorizzatoStringConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => StringChecks.HasValue(value as string);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
