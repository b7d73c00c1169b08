/*
 * Records the installed folder as the InstallLocation value under a per-package subkey of the
 * Windows Uninstall key, which UninstallCommand later reads back.
 */
using Google.Hpe.Utils;
using Google.Play.Games.PackageManager.Exe.Api.FinalizeInstallationCommand;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Impl.FinalizeInstallation;

/// <summary>Registers TargetPath as the install location of PackageName.</summary>
public class FinalizeInstallationCommand(IRegistry registry) : IFinalizeInstallationCommand
{
    /// <summary>
    /// The trailing backslash makes the appended package name a subkey.
    /// </summary>
    public const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";

    public Task Execute(PackageManagerDatagram command) =>
        Task.Run(() => registry.SetValue(UninstallKey + command.PackageName, "InstallLocation", command.TargetPath!));
}
