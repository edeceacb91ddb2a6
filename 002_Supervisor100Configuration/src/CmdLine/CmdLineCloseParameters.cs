/*
 * Option set chosen when the required --close switch is given.
 */
namespace Supervisor100Configuration.CmdLine;
using CommandLine;

public class CmdLineCloseParameters
{
    [Option("close", Required = true)]
    public bool Close { get; set; } = false;
}
