// Stand-in for the maker's Google.Play.Games.Logging library: a Logger writes each line, timestamped, to its writers.
namespace Google.Play.Games.Logging;

public static class Logger
{
    private static readonly List<TextWriter> Writers = new();
    private static bool _timestamped;

    public static void AddWriter(TextWriter writer) => Writers.Add(writer);

    public static void RemoveWriter(TextWriter writer) => Writers.Remove(writer);

    public static void AddStandardGlobalFormatHandlers() => _timestamped = true;

    public static void Log(string line) =>
        Writers.ForEach(writer => writer.WriteLine(_timestamped ? $"{DateTime.Now:O} {line}" : line));
}

public class FileLogWriter : StreamWriter
{
    public FileLogWriter(string path) : base(path, true)
    {
        AutoFlush = true;
    }
}
