/*
 * Marker for the command Program resolves for an InstallFiles datagram.
 */
namespace Google.Play.Games.PackageManager.Exe.Api.InstallFiles;

public interface IInstallFilesCommand : IPpmCommand { }
