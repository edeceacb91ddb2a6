/*
 * Runs the configuration tool's command line, either through Program.Main or by calling
 * CmdLineService.RunCmdLine directly, and checks the lines written to LogConfigSetup.txt. The log
 * folder is set to a temporary directory before each run, and Dispose deletes that directory.
 */
using Supervisor100Configuration.CmdLine;
using Supervisor100Configuration.Logs;
using Xunit;

namespace Supervisor100Configuration.Tests;

/// <summary>
/// Each command through CmdLineService.RunCmdLine, as Program.Main runs it. Off Windows, each
/// command stops at its first Windows-only step, the administrator check, and logs it.
/// </summary>
public class CmdLineServiceTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own directory.
    /// </summary>
    private readonly string _logDir = Directory.CreateTempSubdirectory("config-tests").FullName;

    public void Dispose() => Directory.Delete(_logDir, true);

    private string[] RunAndReadLog(params string[] args)
    {
        LogUtility.SetLogDirPath(_logDir);
        Program.Main(args);
        return File.ReadAllLines(Path.Combine(_logDir, "LogConfigSetup.txt"));
    }

    [Fact]
    public void UnknownVerbLogsInvalidParametersWithTheArguments()
    {
        var log = RunAndReadLog("--repair", "--file", "x.exe");

        // Three lines are logged: the code, a French message, and an English message that repeats
        // the arguments.
        Assert.Equal(["InvalidParameters", "Paramètres de ligne de commande incorrects", "Invalid parameters : --repair --file x.exe"], log);
    }

    [Fact]
    public void OptionNamesAreCaseSensitive()
    {
        // --Install differs from --install only by case and is rejected.
        Assert.Equal("InvalidParameters", RunAndReadLog("--Install", "--file", "x.exe")[0]);
    }

    [Fact]
    public void InstallWithoutFileIsInvalidAndTheLogMasksThePassword()
    {
        var log = RunAndReadLog("--install", "--option0", "s3cret");

        Assert.Equal("InvalidParameters", log[0]);
        // The value after --option0 is logged as ****.
        Assert.Equal("Invalid parameters : --install --option0 ****", log[2]);
    }

    [Theory]
    [InlineData("--uninstall")]
    [InlineData("--close")]
    public void UninstallAndCloseStopAtTheAdministratorStep(string verb)
    {
        var log = RunAndReadLog(verb);

        Assert.Equal("AdminRequired", log[0]);
        Assert.Equal("Mode administrateur", log[1]);
    }

    [Fact]
    public void InstallLogsInTheLogDirPathFolderAndWinsOverUninstall()
    {
        string installDir = Directory.CreateDirectory(Path.Combine(_logDir, "install")).FullName;
        File.WriteAllText(Path.Combine(installDir, "LogConfigSetup.txt"), "previous session");
        LogUtility.SetLogDirPath(_logDir);

        // Both verbs are passed, and the log lands in the --logdirpath folder, so install is the
        // path taken.
        CmdLineService.RunCmdLine(["--uninstall", "--install", "--file", "/opt/supervisor/Supervisor100.exe", "--logdirpath", installDir]);

        Assert.False(File.Exists(Path.Combine(_logDir, "LogConfigSetup.txt")));
        // The first line is AdminRequired and not "previous session", so the earlier file content
        // was replaced.
        Assert.Equal("AdminRequired", File.ReadAllLines(Path.Combine(installDir, "LogConfigSetup.txt"))[0]);
    }
}
