/*
 * Option set for an uninstall run; only --uninstall is required, and --onpremise is false unless
 * given.
 */
namespace Supervisor100Configuration.CmdLine;
using CommandLine;

public class CmdLineUnInstallParameters
{
    [Option("uninstall", Required = true)]
    public bool IsUnInstall { get; set; } = false;

    [Option("onpremise", Required = false)]
    public bool IsOnPremise { get; set; } = false;
}
