// Stand-in for System.IO.Pipes.NamedPipeClientStream, whose message mode does not exist on this machine's pipes
// (Unix sockets): it connects the real client stream and takes over its handle; ReadMode is only kept.
using System.IO.Pipes;

namespace Google.Play.Games.PackageManager.Exe;

internal class NamedPipeClientStream(string serverName, string pipeName, PipeDirection direction, PipeOptions options)
    : PipeStream(direction, 0)
{
    public override PipeTransmissionMode ReadMode { get; set; }

    public void Connect(int timeout)
    {
        var pipe = new System.IO.Pipes.NamedPipeClientStream(serverName, pipeName, direction, options);
        pipe.Connect(timeout);
        InitializeHandle(pipe.SafePipeHandle, false, true);
        IsConnected = true;
    }
}
