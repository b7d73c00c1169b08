// Stand-in for System.IO.Pipes.NamedPipeClientStream, whose message mode Unix sockets lack: it takes over the handle
// of a connected real client stream.
using System.IO.Pipes;

namespace Google.Play.Games.PackageManager.Exe;

internal class NamedPipeClientStream(string serverName, string pipeName, PipeDirection direction, PipeOptions options)
    : PipeStream(direction, 0)
{
    /// <summary>
    /// Unlike .NET's, setting this here changes no pipe mode.
    /// </summary>
    public override PipeTransmissionMode ReadMode { get; set; }

    public void Connect(int timeout)
    {
        var pipe = new System.IO.Pipes.NamedPipeClientStream(serverName, pipeName, direction, options);
        pipe.Connect(timeout);
        InitializeHandle(pipe.SafePipeHandle, false, true);
        IsConnected = true;
    }
}
