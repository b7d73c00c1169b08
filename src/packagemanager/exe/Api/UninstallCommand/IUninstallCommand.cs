/*
 * Marker for the command Program resolves for an Uninstall datagram.
 */
namespace Google.Play.Games.PackageManager.Exe.Api.UninstallCommand;

public interface IUninstallCommand : IPpmCommand { }
