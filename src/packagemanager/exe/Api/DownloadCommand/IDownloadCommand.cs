/*
 * Marker for the command Program resolves for a Download datagram.
 */
namespace Google.Play.Games.PackageManager.Exe.Api.DownloadCommand;

public interface IDownloadCommand : IPpmCommand { }
