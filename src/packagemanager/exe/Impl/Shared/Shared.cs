/*
 * HttpDownloader saves a response body to a temporary file and hands that file back rewound, and
 * Decompressor unzips such a stream into a folder, overwriting existing files; DownloadCommand
 * chains the two.
 */
using System.IO.Compression;
using Google.Hpe.Utils.Timing;

namespace Google.Play.Games.PackageManager.Exe.Impl.Shared;

public interface IHttpDownloader
{
    Task<Stream> Download(string url);
}

public class HttpDownloader : IHttpDownloader
{
    /// <summary>
    /// One static client serves every download, so connections are reused instead of being opened
    /// per call.
    /// </summary>
    private static readonly HttpClient Client = new();

    public async Task<Stream> Download(string url)
    {
        using var content = await Client.GetStreamAsync(url);
        // DeleteOnClose removes the temporary file once the caller disposes the returned stream,
        // as DownloadCommand's using does.
        var archive = File.Create(Path.GetTempFileName(), 4096, FileOptions.DeleteOnClose);
        try
        {
            await content.CopyToAsync(archive);
        }
        catch
        {
            // On a failed copy the file is closed, and so deleted, before the error propagates.
            archive.Dispose();
            throw;
        }
        // Rewind so the reader starts at the first byte and not at the end of what was written.
        archive.Position = 0;
        return archive;
    }
}

public interface IDecompressor
{
    void Decompress(Stream archive, string directory);
}

public class Decompressor : IDecompressor
{
    public void Decompress(Stream archive, string directory) => ZipFile.ExtractToDirectory(archive, directory, true);
}

public interface IDirectoryPinner { }
public class DirectoryPinner : IDirectoryPinner { }
public interface IInstallationPreparer { }
public class InstallationPreparer : IInstallationPreparer { }
public interface IProgressTracker { }
public class ProgressTracker : IProgressTracker { }
public interface IStateTracker { }
public class StateTracker : IStateTracker { }
public interface IThirdPartyProcessLauncher { }
public class ThirdPartyProcessLauncher : IThirdPartyProcessLauncher { }
public interface ITinkInterop { }
public class TinkInterop : ITinkInterop { }
public interface ITinkWrapper { }
public class TinkWrapper : ITinkWrapper { }
public interface IStatePersister { }

public class StatePersister : IStatePersister
{
    public StatePersister(IAsyncTimer? asyncTimer, TimeSpan interval) { }
}
