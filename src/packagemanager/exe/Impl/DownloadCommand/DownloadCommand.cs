using Google.Play.Games.PackageManager.Exe.Api.DownloadCommand;
using Google.Play.Games.PackageManager.Exe.Impl.Shared;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Impl.DownloadCommand;

/// <summary>Downloads the zip at Url and unpacks it into the staging folder SourcePath.</summary>
public class DownloadCommand(IHttpDownloader httpDownloader, IDecompressor decompressor) : IDownloadCommand
{
    public Task Execute(PackageManagerDatagram command) => throw new NotImplementedException();
}
