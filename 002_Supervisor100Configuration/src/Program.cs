namespace Supervisor100Configuration;

using Supervisor100Configuration.CmdLine;

/// <summary>
/// Entry point: the command line decides whether the service is installed, uninstalled or stopped.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CmdLineService.RunCmdLine(args);
    }
}
