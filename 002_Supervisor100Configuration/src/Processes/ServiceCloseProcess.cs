namespace Supervisor100Configuration.Processes;

using Supervisor100Configuration.CmdLine;

/// <summary>
/// Close entry point; all work is handed to an InstallationProcess configured to stop the service only.
/// </summary>
public class ServiceCloseProcess : IProcess
{
    private InstallationProcess _configProcess;

    public ServiceCloseProcess(CmdLineCloseParameters cmdLine)
    {
        _configProcess = new InstallationProcess
        {
            UnInstall = false,
            Install = false,
            Close = cmdLine.Close
        };
    }

    public void Process()
    {
        _configProcess.Process();
    }
}
