/*
 * Sends a command-line call to one of three process objects. The option sets are tried in a fixed
 * order (install, uninstall, close). The first one that parses without errors builds its process,
 * runs Process() and returns, so later option sets are never tried. If none parses, an
 * invalid-parameters log entry is written with the arguments.
 */
namespace Supervisor100Configuration.CmdLine;

using Supervisor100Configuration.Logs;
using Supervisor100Configuration.Processes;

using CommandLine;

public static class CmdLineService
{
    /// <summary>
    /// Returns true with the parsed instance only when the parser reports no errors and a value;
    /// otherwise paramOut is null.
    /// </summary>
    public static bool TryParseParameters<T>(
        string[] args,
        out T? paramOut) where T : class
    {

        CommandLine.ParserResult<T> parserResult = new Parser(s =>
        {
            s.CaseSensitive = true;
            // Unknown arguments are skipped, so a line with both --install and --close options
            // still parses as install, and the order of the checks in RunCmdLine decides which
            // process runs.
            s.IgnoreUnknownArguments = true;
            s.ParsingCulture = System.Globalization.CultureInfo.CurrentCulture;
        }).ParseArguments<T>(args);

        if (parserResult != null 
            && !parserResult.Errors.Any() 
            && parserResult.Value != null)
        {
            paramOut = parserResult.Value;
            return true;

        }

        paramOut = null;
        return false;
    }

    public static void RunCmdLine(string[] args)
    {
        if (TryParseParameters(args, out CmdLineInstallParameters? installParams))
        {
            ServiceInstallProcess installProcess = new ServiceInstallProcess(installParams);
            installProcess.Process();
            return;
        }

        if (TryParseParameters(args, out CmdLineUnInstallParameters? unInstallParams))
        {
            ServiceUnInstallProcess unInstallProcess = new ServiceUnInstallProcess(unInstallParams);
            unInstallProcess.Process();
            return;
        }

        if (TryParseParameters(args, out CmdLineCloseParameters? closeParams))
        {
            ServiceCloseProcess closeProcess= new ServiceCloseProcess(closeParams);
            closeProcess.Process();
            return;
        }

        // Reached only when no parameter class parsed; the argument list is logged with the value
        // of the hidden password option masked.
        LogUtility.CreateLog(Constants.ProcessConstants.Process_InvalidParameters,
            "Invalid parameters : "+ string.Join(" ",args.Select((a, i) => i > 0 && args[i - 1] == "--option0" ? "****" : a.StartsWith("--option0=") ? "--option0=****" : a)));
    }


}
