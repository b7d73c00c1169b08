using System;
using System.IO.Abstractions;
using System.IO.Pipes;
using Google.Hpe.Utils;
using Google.Hpe.Utils.SystemNative;
using Google.Hpe.Utils.Timing;
using Google.Play.Games.Ipc;
using Google.Play.Games.Observables;
using Google.Play.Games.PackageManager.Exe.Api.CleanupCommand;
using Google.Play.Games.PackageManager.Exe.Api.DownloadCommand;
using Google.Play.Games.PackageManager.Exe.Api.FinalizeInstallationCommand;
using Google.Play.Games.PackageManager.Exe.Api.InstallFiles;
using Google.Play.Games.PackageManager.Exe.Api.UninstallCommand;
using Google.Play.Games.PackageManager.Exe.Impl.CleanupCommand;
using Google.Play.Games.PackageManager.Exe.Impl.Cli;
using Google.Play.Games.PackageManager.Exe.Impl.DownloadCommand;
using Google.Play.Games.PackageManager.Exe.Impl.FinalizeInstallation;
using Google.Play.Games.PackageManager.Exe.Impl.InstallFiles;
using Google.Play.Games.PackageManager.Exe.Impl.Shared;
using Google.Play.Games.PackageManager.Exe.Impl.UninstallCommand;
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe
{
    /// <summary>
    /// IPpmCommand => service provider for PackageManagerExe.exe
    /// </summary>
    [Jab.ServiceProvider]
    [Jab.Singleton(typeof(GracefulShutdownToken))]
    [Jab.Singleton(typeof(GracefulShutdownTokenSource))]
    
    [Jab.Singleton(typeof(ICleanupCommand), typeof(CleanupCommand))]
    
    [Jab.Singleton(typeof(IDecompressor), typeof(Decompressor))]
    
    [Jab.Singleton(typeof(IDelayerLite), Instance = nameof(ClockInstance))]
    
    [Jab.Singleton(typeof(IDirectoryPinner), typeof(DirectoryPinner))]
    
    [Jab.Singleton(typeof(IDownloadCommand), typeof(DownloadCommand))]
    
    [Jab.Singleton(typeof(IFileSystem), typeof(FileSystem))]
    [Jab.Singleton(typeof(IFinalizeInstallationCommand), typeof(FinalizeInstallationCommand))]
    
    [Jab.Singleton(typeof(IHttpDownloader), typeof(HttpDownloader))]
    
    [Jab.Singleton(typeof(IInstallFilesCommand), typeof(InstallFilesCommand))]
    [Jab.Singleton(typeof(IInstallationPreparer), typeof(InstallationPreparer))]
    
    [Jab.Singleton(typeof(IIpcDispatcher<PackageManagerDatagram>), Factory = nameof(IpcDispatcherFactory))]
    [Jab.Singleton(typeof(IIpcDispatcherService<PackageManagerDatagram>), typeof(IpcDispatcherService))]
    
    [Jab.Singleton(typeof(IJobObject), typeof(JobObject))]
    
    [Jab.Singleton(typeof(IKernel32NativeMethods), typeof(Kernel32NativeMethods))]
    
    [Jab.Singleton(typeof(IProgressTracker), typeof(ProgressTracker))]
    
    [Jab.Singleton(typeof(IRegistry), typeof(RegistryWrapper))]
    
    [Jab.Singleton(typeof(ISimpleProcessLauncher), typeof(SimpleProcessLauncher))]
    [Jab.Singleton(typeof(ISimpleProcessWrapperFactory), typeof(SimpleProcessWrapper.Factory))]
    
    [Jab.Singleton(typeof(IStatePersister), Factory = nameof(GetStatePersister))]
    [Jab.Singleton(typeof(IStateTracker), typeof(StateTracker))]
    
    [Jab.Singleton(typeof(IThirdPartyProcessLauncher), typeof(ThirdPartyProcessLauncher))]
    
    [Jab.Singleton(typeof(ITimer), Instance = nameof(ClockInstance))]
    
    [Jab.Singleton(typeof(ITinkInterop), typeof(TinkInterop))]
    [Jab.Singleton(typeof(ITinkWrapper), typeof(TinkWrapper))]
    
    [Jab.Singleton(typeof(IUninstallCommand), typeof(UninstallCommand))]
    
    // instances only
    [Jab.Singleton(typeof(PpmCommandCli))]

    // transient instances
    [Jab.Transient(typeof(ParsedArgs), Factory = nameof(ParsedArgsFactory))]
    [Jab.Transient(typeof(UnparsedArgs), Factory = nameof(GetUnparsedArgs))]
    public partial class PackageManagerExeServiceProvider
    {
        // ParsedArgs is registered as transient, so without this cache every resolution would
        // parse the command line again and could yield distinct objects.
        private ParsedArgs? _parsedArgs;

        // The same clock object backs both IDelayerLite and ITimer, so delays and timing
        // measurements share one time source.
        public static Clock ClockInstance => Clock.Instance;
        public UnparsedArgs UnparsedArgs { get; }

        // The raw arguments are fixed for the provider's lifetime; ParsedArgs is derived from them
        // on first request.
        public PackageManagerExeServiceProvider(UnparsedArgs unparsedArgs)
        {
            UnparsedArgs = unparsedArgs;
        }

        /// <summary>
        /// The following expression looks a little odd, but we control the parameter (UnparsedArgs), so we define the
        /// latter as a type that returns the instance we already instantiated
        /// </summary>
        private UnparsedArgs GetUnparsedArgs()
        {
            // UnparsedArgs is transient, yet every resolution returns the constructor's instance
            // instead of a new object.
            return UnparsedArgs;
        }
        
        /// <summary>
        /// The following factory connects to the named pipe given on the command line and instantiates an
        /// IpcDispatcher over it to exchange messages with the background service.
        /// </summary>
        private static IIpcDispatcher<PackageManagerDatagram> IpcDispatcherFactory(
            ParsedArgs parsedArgs,
            IIpcDispatcherService<PackageManagerDatagram> ipcDispatcherService
        )
        {
            // NamedPipeClientStream may throw; just let it happen, because it shouldn't for the background process
            var pipeStream = new NamedPipeClientStream(
                ".",
                parsedArgs.PipeName,
                PipeDirection.InOut, 
                PipeOptions.Asynchronous
            );
            
            // the pipe server needs to be started before we got here.  We limit the amount of time we'll attempt to
            // connect to the command receive timeout given on the command line.
            var timeoutInMilliseconds = (int)parsedArgs.PpmCommandReceiveTimeout.TotalMilliseconds;
            // Connect throws if the server does not accept within the timeout, so a missing server
            // fails the command rather than hanging; for example, a 30-second receive timeout
            // becomes 30000 ms here.
            pipeStream.Connect(timeoutInMilliseconds);
            // Message mode can only be set once the pipe is connected, so this has to follow
            // Connect; with it, each read is bounded by one message written by the server.
            pipeStream.ReadMode = PipeTransmissionMode.Message;
            
            // the same pipe is used for both reading and writing.
            return ipcDispatcherService.GetIpcDispatcher(pipeStream, pipeStream);
        }
        
        /// <summary>
        /// Factory function for ParsedArgs.
        /// </summary>
        /// <param name="ppmCommandCli"></param>
        /// <returns>A parsed version of the command-line given to the current process.</returns>
        private ParsedArgs ParsedArgsFactory(PpmCommandCli ppmCommandCli)
        {
            // the command line is parsed once and the result is reused afterwards
            return _parsedArgs ?? (_parsedArgs = ppmCommandCli.ParseArgs());
        }

        private static IStatePersister GetStatePersister()
        {
            // A factory is used because the container cannot supply the null and TimeSpan.Zero
            // constructor arguments itself.
            return new StatePersister(null, TimeSpan.Zero);
        }

    }
}
