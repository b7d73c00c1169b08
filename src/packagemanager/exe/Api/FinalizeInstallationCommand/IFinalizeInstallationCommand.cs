/*
 * Marker for the command Program resolves for a FinalizeInstallation datagram.
 */
namespace Google.Play.Games.PackageManager.Exe.Api.FinalizeInstallationCommand;

public interface IFinalizeInstallationCommand : IPpmCommand { }
