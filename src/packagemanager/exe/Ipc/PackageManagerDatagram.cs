/*
 * The one message type exchanged with the background service: a request names a Command and its
 * arguments, and the same object goes back with Error set on failure.
 */
using Google.Play.Games.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Ipc;

public class PackageManagerDatagram
{
    public string? Command { get; set; }
    public string? PackageName { get; set; }
    public string? Url { get; set; }
    public string? SourcePath { get; set; }
    public string? TargetPath { get; set; }
    public string? Error { get; set; }
}

public class IpcDispatcherService : IIpcDispatcherService<PackageManagerDatagram>
{
    public IIpcDispatcher<PackageManagerDatagram> GetIpcDispatcher(Stream readStream, Stream writeStream) =>
        new IpcDispatcher<PackageManagerDatagram>(readStream, writeStream);
}
