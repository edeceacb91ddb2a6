/*
 * Option set for an install run; parsing succeeds only when both --install and --file are given,
 * and the remaining options keep their defaults when absent.
 */
namespace Supervisor100Configuration.CmdLine;
using CommandLine;

public class CmdLineInstallParameters
{
    [Option("install", Required = true)]
    public bool IsInstall { get; set; } = false;

    [Option("sqlserver", Required = false)]
    public string? SqlServer { get; set; }
        
    /// <summary>
    /// Hidden from help output; RunCmdLine masks this option's value when it logs arguments that no
    /// option set accepted.
    /// </summary>
    [Option("option0", Required = false, Hidden = true)]
    public string UserPassword { get; set; } = "";

    [Option("file", Required = true)]
    public string SupervisorPath { get; set; }
    
    [Option("onpremise", Required = false)]
    public bool IsOnPremise { get; set; } = false;
    
    [Option("logdirpath", Required = false)]
    public string? LogDirPath { get; set; }
}
