// Stand-in for the maker's Google.Play.Games.Ipc library: a dispatcher sends and receives one JSON line a datagram.
using System.Text.Json;

namespace Google.Play.Games.Ipc;

public interface IIpcDispatcher<T>
{
    Task Send(T message);

    Task<T?> Receive();
}

public interface IIpcDispatcherService<T>
{
    IIpcDispatcher<T> GetIpcDispatcher(Stream readStream, Stream writeStream);
}

public class IpcDispatcher<T>(Stream readStream, Stream writeStream) : IIpcDispatcher<T>
{
    private readonly StreamReader _reader = new(readStream);
    private readonly StreamWriter _writer = new(writeStream) { AutoFlush = true };

    public Task Send(T message) => _writer.WriteLineAsync(JsonSerializer.Serialize(message));

    public async Task<T?> Receive() => JsonSerializer.Deserialize<T>(await _reader.ReadLineAsync() ?? "null");
}
