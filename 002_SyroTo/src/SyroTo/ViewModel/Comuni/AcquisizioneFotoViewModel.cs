using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using SyroTo.Classi.Converters;
using SyroTo.Classi.Structs;

namespace SyroTo.ViewModel.Comuni;

/// <summary>
/// Acquisizione delle foto (scatto o caricamento), visualizzazione e riporto al passo chiamante.
/// </summary>
public partial class AcquisizioneFotoViewModel : BaseViewModel
{
    #region Costruttore

    public AcquisizioneFotoViewModel(string titolo)
    {
        Titolo = titolo;
        LstFoto = new ObservableCollection<ArcDocImmagineFile>();
    }

    #endregion

    #region Proprietà

    [ObservableProperty]
    private string titolo;

    [ObservableProperty]
    private ObservableCollection<ArcDocImmagineFile> lstFoto;

    /// <summary>
    /// Metodo del chiamante che riceve le foto acquisite.
    /// </summary>
    public Action<List<ArcDocImmagineFile>> SelezioneEseguita { get; set; }

    #endregion

    #region Comandi

    /// <summary>
    /// Mostra la foto a tutta pagina, con il pulsante che la toglie dall'elenco.
    /// </summary>
    [RelayCommand]
    private async Task ApriFoto(ArcDocImmagineFile foto)
    {
        Grid pulsanti = new Grid { ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Star)), ColumnSpacing = 10, HeightRequest = 60 };
        pulsanti.Add(new ImageButton { Source = "delete.png", BackgroundColor = Colors.IndianRed, Command = EliminaFotoCommand, CommandParameter = foto }, 0);
        pulsanti.Add(new Button { Text = Labels.Fine, Command = new AsyncRelayCommand(() => Shell.Current.Navigation.PopAsync()) }, 1);
        Grid contenuto = new Grid { RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto)), Padding = 10 };
        contenuto.Add(new Image { Aspect = Aspect.AspectFit, Source = (ImageSource)new ByteArrayToImageSourceConverter().Convert(foto.Data, typeof(ImageSource), null, CultureInfo.CurrentCulture) }, 0, 0);
        contenuto.Add(pulsanti, 0, 1);
        await Shell.Current.Navigation.PushAsync(new ContentPage { Title = foto.FileName, Content = contenuto });
    }

    /// <summary>
    /// Toglie la foto dall'elenco e torna all'elenco.
    /// </summary>
    [RelayCommand]
    private async Task EliminaFoto(ArcDocImmagineFile foto)
    {
        LstFoto.Remove(foto);
        await Shell.Current.Navigation.PopAsync();
    }

    [RelayCommand]
    private async Task ScattaFoto()
    {
        IsBusy = true;
        await Aggiungi(await MediaPicker.Default.CapturePhotoAsync());
        IsBusy = false;
    }

    [RelayCommand]
    private async Task CaricaFoto()
    {
        IsBusy = true;
        await Aggiungi(await MediaPicker.Default.PickPhotoAsync());
        IsBusy = false;
    }

    /// <summary>
    /// Riporta le foto al chiamante e chiude la pagina.
    /// </summary>
    [RelayCommand]
    private async Task Riporta()
    {
        await Shell.Current.Navigation.PopAsync();
        SelezioneEseguita?.Invoke(LstFoto.ToList());
    }

    [RelayCommand]
    private async Task Fine()
    {
        await Shell.Current.Navigation.PopAsync();
    }

    #endregion

    #region Metodi

    /// <summary>
    /// Aggiunge all'elenco la foto scattata o scelta (nessuna se l'operatore annulla).
    /// </summary>
    private async Task Aggiungi(FileResult file)
    {
        if (file == null)
            return;
        // Uno più del numero più alto: dopo una foto tolta nessun numero si ripete
        int numero = LstFoto.Select(f => f.Progressivo).DefaultIfEmpty().Max() + 1;
        LstFoto.Add(new ArcDocImmagineFile
        {
            Progressivo = numero,
            NumeroImgFile = (short)numero,
            FileImmagine = file.FullPath,
            FileName = file.FileName,
            Data = await File.ReadAllBytesAsync(file.FullPath)
        });
    }

    #endregion
}
