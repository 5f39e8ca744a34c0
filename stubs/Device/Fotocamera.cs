// Stand-in of the handheld's camera and gallery (MAUI's MediaPicker throws on net10.0): a photo
// taken or picked is the image file named at start (--photo FILE) or set in Immagine; with no
// file it is as if the operator cancelled. Videos are not supplied.
using Microsoft.Maui.Media;

namespace Terminale;

public sealed class Fotocamera : IMediaPicker
{
    /// <summary>The image file every photo is made of.</summary>
    public static string? Immagine { get; set; }

    public bool IsCaptureSupported => true;

    public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) => Task.FromResult(Foto());

    public Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) => Task.FromResult(Foto());

    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions? options = null) => Task.FromResult(Foto() is FileResult foto ? new List<FileResult> { foto } : new List<FileResult>());

    public Task<FileResult?> CaptureVideoAsync(MediaPickerOptions? options = null) => Task.FromResult<FileResult?>(null);

    public Task<FileResult?> PickVideoAsync(MediaPickerOptions? options = null) => Task.FromResult<FileResult?>(null);

    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions? options = null) => Task.FromResult(new List<FileResult>());

    private static FileResult? Foto() => File.Exists(Immagine) ? new FileResult(Immagine, "image/" + Path.GetExtension(Immagine).TrimStart('.')) : null;
}
