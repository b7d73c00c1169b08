/*
 * Execute runs one received datagram, and Program turns any thrown exception into its Error.
 */
using Google.Play.Games.PackageManager.Exe.Ipc;

namespace Google.Play.Games.PackageManager.Exe.Api;

public interface IPpmCommand
{
    Task Execute(PackageManagerDatagram command);
}
