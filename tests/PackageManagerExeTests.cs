/*
 * End-to-end tests that run Program.Main in-process while acting as the pipe server the background
 * service would be. They check the exit code and the reply's Error together with the files and log
 * each command leaves behind, and each test gets its own temporary folder, which also holds the
 * pipe path and log.
 */
using System.IO.Compression;
using System.IO.Pipes;
using System.Net;
using Google.Play.Games.Ipc;
using Google.Play.Games.PackageManager.Exe.Ipc;
using Xunit;

namespace Google.Play.Games.PackageManager.Exe.Tests;

public class PackageManagerExeTests
{
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    // plays the background service: starts the exe, sends the request and reads the answer
    private async Task<(int, string?)> Run(PackageManagerDatagram request)
    {
        var pipeName = Path.Combine(_folder, Guid.NewGuid().ToString());
        using var server = new NamedPipeServerStream(pipeName);
        // Main runs on another task so this method can serve the pipe at the same time; the
        // 10-second timeout only bounds Main's wait for the request.
        var exitCode = Task.Run(() => Program.Main(
            ["--pipe-name", pipeName, "--command-receive-timeout", "10", "--log-path", Path.Combine(_folder, "log")]));
        await server.WaitForConnectionAsync();
        var dispatcher = new IpcDispatcher<PackageManagerDatagram>(server, server);
        await dispatcher.Send(request);
        var response = await dispatcher.Receive();
        return (await exitCode, response!.Error);
    }

    /// <summary>
    /// Builds name/sub/game containing the text "game", the fixture that the commands copy, zip or
    /// delete.
    /// </summary>
    private string Tree(string name)
    {
        var folder = Path.Combine(_folder, name);
        File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName, "game"), "game");
        return folder;
    }

    [Fact]
    public async Task StartRejectsMissingOptionAndUnknownCommand()
    {
        // With an option missing, ParseArgs throws before any pipe exists, so Main itself throws;
        // an unknown command instead comes back as exit code 1 with the error text.
        var error = await Assert.ThrowsAsync<ArgumentException>(() => Program.Main(["--pipe-name", "x"]));
        Assert.StartsWith("Usage:", error.Message);
        Assert.Equal((1, "Unknown command Frobnicate"), await Run(new() { Command = "Frobnicate" }));
    }

    [Fact]
    public async Task DownloadUnpacksTheServedZipIntoStaging()
    {
        var zip = new MemoryStream();
        ZipFile.CreateFromDirectory(Tree("game"), zip);
        // Picks a random port from 20000 to 59999, since the upper bound is exclusive;
        // HttpListener prefixes must end with a slash.
        var url = $"http://127.0.0.1:{Random.Shared.Next(20000, 60000)}/";
        using var listener = new HttpListener { Prefixes = { url } };
        listener.Start();
        // Answers only the first request, sending the zip bytes and then closing the response.
        _ = listener.GetContextAsync().ContinueWith(context => context.Result.Response.Close(zip.ToArray(), false));
        var staging = Path.Combine(_folder, "staging");
        Assert.Equal((0, null), await Run(new() { Command = "Download", Url = url + "game.zip", SourcePath = staging }));
        Assert.Equal("game", File.ReadAllText(Path.Combine(staging, "sub", "game")));
    }

    [Fact]
    public async Task InstallFilesCopiesTheNestedTree()
    {
        var target = Path.Combine(_folder, "target");
        Assert.Equal((0, null), await Run(new() { Command = "InstallFiles", SourcePath = Tree("staging"), TargetPath = target }));
        Assert.Equal("game", File.ReadAllText(Path.Combine(target, "sub", "game")));
    }

    [Fact]
    public async Task UninstallRemovesWhatFinalizeInstallationRegistered()
    {
        var package = Guid.NewGuid().ToString();
        var target = Tree("target");
        // On the second pass FinalizeInstallation registers a folder that no longer exists, which
        // checks that Uninstall still succeeds and removes the key.
        for (var i = 0; i < 2; i++) // the second time, the folder is already gone
        {
            Assert.Equal((0, null), await Run(new() { Command = "FinalizeInstallation", PackageName = package, TargetPath = target }));
            Assert.Equal((0, null), await Run(new() { Command = "Uninstall", PackageName = package }));
            Assert.False(Directory.Exists(target));
        }
        // With the key deleted, a third Uninstall finds no InstallLocation and fails.
        Assert.Equal((1, $"{package} is not installed"), await Run(new() { Command = "Uninstall", PackageName = package }));
    }

    [Fact]
    public async Task CleanupDeletesTheStagingFolderAndLogsIt()
    {
        var staging = Tree("staging");
        Assert.Equal((0, null), await Run(new() { Command = "Cleanup", SourcePath = staging }));
        Assert.False(Directory.Exists(staging));
        // Single asserts the log got exactly one line; the pattern expects a leading timestamp
        // before "Cleanup: done".
        Assert.Matches("^20.+ Cleanup: done$", File.ReadAllLines(Path.Combine(_folder, "log")).Single());
    }
}
