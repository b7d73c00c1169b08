using Google.Play.Games.PackageManager.Exe.Api.CleanupCommand;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Impl.CleanupCommand;

/// <summary>Deletes the staging folder SourcePath with all it holds.</summary>
public class CleanupCommand : ICleanupCommand
{
    /// <summary>
    /// Recursive delete. A null SourcePath or a missing folder throws, and the message becomes the
    /// reply's Error.
    /// </summary>
    public Task Execute(PackageManagerDatagram command) => Task.Run(() => Directory.Delete(command.SourcePath!, true));
}
