namespace Supervisor100Configuration.Processes;

using Supervisor100Configuration.CmdLine;
using Supervisor100Configuration.Extensions;
using Supervisor100Configuration.Logs;

/// <summary>
/// Install entry point; all work is handed to an InstallationProcess configured for installation only.
/// </summary>
public class ServiceInstallProcess : IProcess
{
    private InstallationProcess _configProcess;

    public ServiceInstallProcess(CmdLineInstallParameters cmdLine)
    {
        LogUtility.SetLogDirPath(cmdLine.LogDirPath);
        _configProcess = new InstallationProcess
        {
            Install = true,
            IsOnPremise = cmdLine.IsOnPremise,
            UnInstall = false,
            Close = false,
            Password = cmdLine.UserPassword.ToSecureString(),
            SupervisorPath = cmdLine.SupervisorPath,
            SqlServer = cmdLine.SqlServer
        };
    }

    public void Process()
    {
        _configProcess.Process();
    }
}
