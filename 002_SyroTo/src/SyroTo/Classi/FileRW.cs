namespace SyroTo.Classi;

/// <summary>
/// File dell'applicazione.
/// </summary>
public static class FileRW
{
    /// <summary>
    /// Percorso completo del file nella cartella dei dati dell'applicazione.
    /// </summary>
    public static string PathToFile(string nomeFile) => Path.Combine(FileSystem.Current.AppDataDirectory, nomeFile);
}
