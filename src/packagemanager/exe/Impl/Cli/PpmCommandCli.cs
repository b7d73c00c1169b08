/*
 * Reads the pipe name, the receive timeout in seconds and the log path from the command line, each
 * taken as the argument right after its option name.
 */
namespace Google.Play.Games.PackageManager.Exe.Impl.Cli;

public record UnparsedArgs(string[] Args);

public record ParsedArgs(string PipeName, TimeSpan PpmCommandReceiveTimeout, string LogPath);

public class PpmCommandCli(UnparsedArgs unparsedArgs)
{
    private const string Usage =
        "Usage: PackageManagerExe --pipe-name NAME --command-receive-timeout SECONDS --log-path FILE";

    public ParsedArgs ParseArgs() => new(
        Option("--pipe-name"),
        TimeSpan.FromSeconds(double.Parse(Option("--command-receive-timeout"))),
        Option("--log-path"));

    private string Option(string name)
    {
        // A missing option gives -1 + 1 = 0, and an option given last has no value after it; both
        // cases throw the usage text.
        var index = Array.IndexOf(unparsedArgs.Args, name) + 1;
        return index > 0 && index < unparsedArgs.Args.Length ? unparsedArgs.Args[index] : throw new ArgumentException(Usage);
    }
}
