// Stand-in for the maker's Google.Hpe.Utils library. RegistryWrapper keeps the Windows registry, which this machine
// lacks, as a folder a key and a file a value under LocalApplicationData/Registry.
namespace Google.Hpe.Utils
{
    public class GracefulShutdownToken { }
    public class GracefulShutdownTokenSource { }

    public interface IRegistry
    {
        void SetValue(string key, string name, string value);

        string? GetValue(string key, string name);

        void DeleteKey(string key);
    }

    public class RegistryWrapper : IRegistry
    {
        private static readonly string Root =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Registry");

        public void SetValue(string key, string name, string value) =>
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(Root, key)).FullName, name), value);

        public string? GetValue(string key, string name) =>
            File.Exists(Path.Combine(Root, key, name)) ? File.ReadAllText(Path.Combine(Root, key, name)) : null;

        public void DeleteKey(string key) => Directory.Delete(Path.Combine(Root, key), true);
    }

    public interface ISimpleProcessLauncher { }
    public class SimpleProcessLauncher : ISimpleProcessLauncher { }
    public interface ISimpleProcessWrapperFactory { }

    public class SimpleProcessWrapper
    {
        public class Factory : ISimpleProcessWrapperFactory { }
    }
}

namespace Google.Hpe.Utils.SystemNative
{
    public interface IKernel32NativeMethods { }
    public class Kernel32NativeMethods : IKernel32NativeMethods { }
    public interface IJobObject { }
    public class JobObject : IJobObject { }
}

namespace Google.Hpe.Utils.Timing
{
    public interface IDelayerLite { }
    public interface ITimer { }
    public interface IAsyncTimer { }

    public class Clock : IDelayerLite, ITimer
    {
        public static Clock Instance { get; } = new();
    }
}

namespace Google.Play.Games.Observables { }
