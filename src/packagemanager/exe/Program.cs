/*
 * Runs one command per process: it parses the options, opens the log, waits for a single datagram
 * within the timeout, dispatches on its Command name, and replies with that same datagram. The
 * exit code is 0 when Error stayed null and 1 otherwise.
 */
using Google.Play.Games.Ipc;
using Google.Play.Games.Logging;
using Google.Play.Games.PackageManager.Exe.Api;
using Google.Play.Games.PackageManager.Exe.Api.CleanupCommand;
using Google.Play.Games.PackageManager.Exe.Api.DownloadCommand;
using Google.Play.Games.PackageManager.Exe.Api.FinalizeInstallationCommand;
using Google.Play.Games.PackageManager.Exe.Api.InstallFiles;
using Google.Play.Games.PackageManager.Exe.Api.UninstallCommand;
using Google.Play.Games.PackageManager.Exe.Impl.Cli;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe;

/// <summary>Receives one command from the background service over the pipe, runs it and sends back its result.</summary>
internal static class Program
{
    public static async Task<int> Main(string[] args)
    {
        var provider = new PackageManagerExeServiceProvider(new UnparsedArgs(args));
        var parsedArgs = provider.GetService<ParsedArgs>();
        using var loggerFileManager = LoggerFileManager.Create(parsedArgs.LogPath);
        var dispatcher = provider.GetService<IIpcDispatcher<PackageManagerDatagram>>();
        // WaitAsync throws TimeoutException when nothing arrives in time; this happens before the
        // try, so no reply is sent and Main itself faults.
        var datagram = (await dispatcher.Receive().WaitAsync(parsedArgs.PpmCommandReceiveTimeout))!;
        try
        {
            // An unknown name throws inside the try, so it is reported back like any failed
            // command.
            IPpmCommand command = datagram.Command switch
            {
                "Download" => provider.GetService<IDownloadCommand>(),
                "InstallFiles" => provider.GetService<IInstallFilesCommand>(),
                "FinalizeInstallation" => provider.GetService<IFinalizeInstallationCommand>(),
                "Uninstall" => provider.GetService<IUninstallCommand>(),
                "Cleanup" => provider.GetService<ICleanupCommand>(),
                _ => throw new ArgumentException($"Unknown command {datagram.Command}"),
            };
            await command.Execute(datagram);
        }
        catch (Exception e)
        {
            // Only the message travels back; the exception type and stack trace are dropped.
            datagram.Error = e.Message;
        }
        // The log line holds just the outcome, for example "Cleanup: done", while the error text
        // goes only to the caller.
        Logger.Log($"{datagram.Command}: {(datagram.Error == null ? "done" : "ERROR")}");
        await dispatcher.Send(datagram);
        return datagram.Error == null ? 0 : 1;
    }
}
