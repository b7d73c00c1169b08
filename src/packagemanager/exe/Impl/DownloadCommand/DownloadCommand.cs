using Google.Play.Games.PackageManager.Exe.Api.DownloadCommand;
using Google.Play.Games.PackageManager.Exe.Impl.Shared;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Impl.DownloadCommand;

/// <summary>Downloads the zip at Url and unpacks it into the staging folder SourcePath.</summary>
public class DownloadCommand(IHttpDownloader httpDownloader, IDecompressor decompressor) : IDownloadCommand
{
    public async Task Execute(PackageManagerDatagram command)
    {
        // The stream deletes its temp file when disposed, so it must stay open until Decompress
        // returns.
        using var archive = await httpDownloader.Download(command.Url!);
        // Existing files under SourcePath are overwritten.
        decompressor.Decompress(archive, command.SourcePath!);
    }
}
