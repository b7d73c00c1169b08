/*
 * Mirrors the staging tree into the target folder file by file, overwriting files already there;
 * empty source folders are not recreated, because only files are enumerated.
 */
using Google.Play.Games.PackageManager.Exe.Api.InstallFiles;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Impl.InstallFiles;

/// <summary>Copies every file under SourcePath to the same relative path under TargetPath.</summary>
public class InstallFilesCommand : IInstallFilesCommand
{
    public Task Execute(PackageManagerDatagram command) => Task.Run(() =>
    {
        foreach (var file in Directory.GetFiles(command.SourcePath!, "*", SearchOption.AllDirectories))
        {
            // For example, source /s and file /s/sub/game give sub/game, which is copied to
            // target/sub/game.
            var target = Path.Combine(command.TargetPath!, Path.GetRelativePath(command.SourcePath!, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target)!);
            File.Copy(file, target, true);
        }
    });
}
