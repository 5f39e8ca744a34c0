using Plugin.Maui.Audio;

namespace SyroTo.Classi;

/// <summary>
/// Suoni di conferma, errore e avvertimento (file audio incorporati nell'applicazione).
/// </summary>
public static class Suoni
{
    public static void Ok() => Suona("ok.wav");

    public static void Errore() => Suona("errore.wav");

    public static void Avvertimento() => Suona("avvertimento.wav");

    private static void Suona(string file)
    {
        Stream audio = typeof(Suoni).Assembly.GetManifestResourceStream("SyroTo.Suoni." + file);
        AudioManager.Current.CreatePlayer(audio).Play();
    }
}
