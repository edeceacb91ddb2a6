namespace Supervisor100Configuration.Processes;

using System;
using System.Text;
using Supervisor100Configuration.CmdLine;
using Supervisor100Configuration.Constants;
using Supervisor100Configuration.Utilities;

/// <summary>
/// Uninstall entry point; all work is handed to an InstallationProcess configured for removal only.
/// </summary>
public class ServiceUnInstallProcess : IProcess
{
    private InstallationProcess _configProcess;

    /// <summary>
    /// Initialize a new instance of <see cref="ServiceUnInstallProcess"/>.
    /// </summary>
    /// <param name="cmdLine"></param>
    public ServiceUnInstallProcess(CmdLineUnInstallParameters cmdLine)
    {
        // Install and Close are forced off so that only the uninstall branch runs, whatever the
        // other command line values hold.
        _configProcess = new InstallationProcess
        {
            UnInstall = true,
            IsOnPremise = cmdLine.IsOnPremise,
            Install = false,
            Close = false
        };
    }

    /// <summary>
    /// Uninstallation of service dependeing on parameters
    /// </summary>
    public void Process()
    {
        _configProcess.Process();
    }

    /// <summary>
    /// Get second part message to encode
    /// </summary>
    /// <returns></returns>
    public static byte[] GetColorTextMsg2()
    {
        // The bytes are the UTF-16 encoding of the Base64 text, not the raw constant, so callers
        // get twice the Base64 length in bytes.
        return Encoding.Unicode.GetBytes(Convert.ToBase64String(ConfigConstants.COLORTEXTMSG2));
    }
}
