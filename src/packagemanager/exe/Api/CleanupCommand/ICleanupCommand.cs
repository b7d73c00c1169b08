/*
 * Marker for the command Program resolves for a Cleanup datagram.
 */
namespace Google.Play.Games.PackageManager.Exe.Api.CleanupCommand;

public interface ICleanupCommand : IPpmCommand { }
