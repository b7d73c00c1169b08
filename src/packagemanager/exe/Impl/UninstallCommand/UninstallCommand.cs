/*
 * Undoes FinalizeInstallation: it reads the recorded location from the same key, deletes that
 * folder if it still exists, then removes the key; with no recorded location it fails as not
 * installed and deletes nothing.
 */
using Google.Hpe.Utils;
using Google.Play.Games.PackageManager.Exe.Api.UninstallCommand;
using Google.Play.Games.PackageManager.Exe.Impl.FinalizeInstallation;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Impl.UninstallCommand;

/// <summary>Deletes the install location of PackageName and its registry key.</summary>
public class UninstallCommand(IRegistry registry) : IUninstallCommand
{
    public Task Execute(PackageManagerDatagram command) => Task.Run(() =>
    {
        var key = FinalizeInstallationCommand.UninstallKey + command.PackageName;
        var installLocation = registry.GetValue(key, "InstallLocation")
            ?? throw new InvalidOperationException($"{command.PackageName} is not installed");
        if (Directory.Exists(installLocation))
        {
            Directory.Delete(installLocation, true);
        }
        // The key goes last, so if deleting the folder throws, the location stays recorded and a
        // retry can still find it.
        registry.DeleteKey(key);
    });
}
