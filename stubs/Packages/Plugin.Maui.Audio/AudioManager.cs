// Stand-in of the Plugin.Maui.Audio package (not served by any registry here): a player for a
// sound stream. There is no sound device here, so playing only reads the stream through and
// counts the sounds played.
namespace Plugin.Maui.Audio;

public interface IAudioManager
{
    IAudioPlayer CreatePlayer(Stream audioStream);
}

public interface IAudioPlayer : IDisposable
{
    void Play();
}

public class AudioManager : IAudioManager
{
    public static IAudioManager Current { get; } = new AudioManager();

    /// <summary>Sounds played so far.</summary>
    public static int Played { get; private set; }

    public IAudioPlayer CreatePlayer(Stream audioStream) => new Player(audioStream);

    private sealed class Player(Stream stream) : IAudioPlayer
    {
        public void Play()
        {
            stream.CopyTo(Stream.Null);
            Played++;
        }

        public void Dispose() => stream.Dispose();
    }
}
