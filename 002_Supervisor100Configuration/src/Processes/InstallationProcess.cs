/*
 * Installs, uninstalls or stops the Windows service by chaining steps through Step, which turns
 * any exception into a log entry under the step's id and a false result. The administrator check
 * runs first in every mode. Install stops and removes any existing service, prepares the service
 * account, grants it the service logon right, stores its password in Credential Manager, creates
 * the service with restart-on-failure actions, writes registry settings, optionally grants SQL
 * access and finally starts the service. Install is checked before UnInstall, and UnInstall before
 * Close, so only one mode runs.
 */
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using Microsoft.Win32;
using Supervisor100Configuration.Constants;
using Supervisor100Configuration.Extensions;
using Supervisor100Configuration.Logs;
using Supervisor100Configuration.Utilities;

namespace Supervisor100Configuration.Processes;

/// <summary>
/// Runs the setup steps of the Windows service; the first failing step is logged under its id and
/// ends the run.
/// </summary>
public class InstallationProcess : IProcess
{
    /// <summary>
    /// With none of the three flags set, only the administrator check runs.
    /// </summary>
    public bool Install { get; set; }
    public bool UnInstall { get; set; }
    public bool Close { get; set; }
    public bool IsOnPremise { get; set; }
    /// <summary>
    /// The same password feeds the account step, sc create and the stored credential.
    /// </summary>
    public SecureString? Password { get; set; }
    public string? SupervisorPath { get; set; }
    public string? SqlServer { get; set; }

    /// <summary>
    /// Win32 codes that StopService and DeleteService accept from sc.exe: the service is missing,
    /// or it is not running.
    /// </summary>
    private const int ERROR_SERVICE_DOES_NOT_EXIST = 1060;
    private const int ERROR_SERVICE_NOT_ACTIVE = 1062;

    public void Process()
    {
        // A failed check ends the run before anything on the machine is changed.
        if (!Step(ProcessConstants.Process_Admin, CheckAdministrator))
            return;

        if (Install)
        {
            // Step returns false after logging, and && short-circuits, so the first failure skips
            // every later step. Stop and delete run first so that a reinstall replaces the old
            // service; their accepted codes let a first install pass. The failure actions reset
            // the failure count after 86400 s (one day) and restart after 60000 ms on each of
            // three failures. An empty SqlServer skips the SQL step and counts as success.
            _ = Step(ProcessConstants.Process_StopService, StopService)
                && Step(ProcessConstants.Process_DeleteService, DeleteService)
                && Step(ProcessConstants.Process_CreateUser, () => new UserServiceProcess(Password, SupervisorPath).Process())
                && Step(ProcessConstants.Process_GrantAccessService, GrantSeServiceLogonRight)
                && Step(ProcessConstants.Process_CredentialManager, WriteCredential)
                && Step(ProcessConstants.Process_CreateService, CreateService)
                && Step(ProcessConstants.Process_FailureService, () => RunSc("failure", ServiceConstants.ServiceName, "reset=", "86400", "actions=", "restart/60000/restart/60000/restart/60000"))
                && Step(ProcessConstants.Process_Registry, WriteRegistry)
                && (string.IsNullOrEmpty(SqlServer) || Step(ProcessConstants.Process_SqlAddUser, AddSqlUsers))
                && Step(ProcessConstants.Process_StartService, () => RunSc("start", ServiceConstants.ServiceName));
        }
        else if (UnInstall)
        {
            // The account step is reused with uninstall: true and no password.
            _ = Step(ProcessConstants.Process_StopService, StopService)
                && Step(ProcessConstants.Process_DeleteService, DeleteService)
                && Step(ProcessConstants.Process_CreateUser, () => new UserServiceProcess(null, SupervisorPath, uninstall: true).Process());
        }
        else if (Close)
        {
            // The result is ignored because this is the only step.
            Step(ProcessConstants.Process_StopService, StopService);
        }
    }

    /// <summary>
    /// No exception leaves Step; only its message is logged, under processId.
    /// </summary>
    private static bool Step(string processId, Action step)
    {
        try
        {
            step();
            return true;
        }
        catch (Exception ex)
        {
            LogUtility.CreateLog(processId, ex.Message);
            return false;
        }
    }

    private static void CheckAdministrator()
    {
        using WindowsIdentity identity = WindowsIdentity.GetCurrent();
        if (!new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator))
            throw new UnauthorizedAccessException("Le programme doit être lancé en mode administrateur.");
    }

    /// <summary>
    /// Asks the service to stop, then waits until it is stopped or does not exist; past the wait the
    /// step fails.
    /// </summary>
    private static void StopService()
    {
        // Exit codes 1060 and 1062 are accepted, so a missing or already stopped service does not
        // fail here.
        RunSc(["stop", ServiceConstants.ServiceName], ERROR_SERVICE_DOES_NOT_EXIST, ERROR_SERVICE_NOT_ACTIVE);
        using var service = new ServiceController(ServiceConstants.ServiceName);
        try
        {
            // If the service is not stopped within 60 s, the exception this throws fails the step.
            // The catch covers only a service that does not exist.
            service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(60));
        }
        catch (InvalidOperationException ex) when (ex.InnerException is Win32Exception { NativeErrorCode: ERROR_SERVICE_DOES_NOT_EXIST })
        {
        }
    }

    /// <summary>
    /// Code 1060 is accepted, so deleting a service that is not there succeeds.
    /// </summary>
    private static void DeleteService() => RunSc(["delete", ServiceConstants.ServiceName], ERROR_SERVICE_DOES_NOT_EXIST);

    private void CreateService()
    {
        // sc.exe expects each "key=" and its value as separate tokens, which is how ArgumentList
        // passes them. The password is turned back into a plain string for the command line.
        RunSc("create", ServiceConstants.ServiceName,
            "binPath=", SupervisorPath!,
            "DisplayName=", ServiceConstants.ServiceDisplayName,
            "start=", "auto",
            "obj=", DomainHelper.GetQualifiedUserName(ServiceConstants.UserSupervisor100),
            "password=", Password.ToUnsecureString());
        // The description needs its own sc call after the service exists.
        RunSc("description", ServiceConstants.ServiceName, ServiceConstants.ServiceDescription);
    }

    /// <summary>
    /// With no accepted codes, only exit code 0 passes.
    /// </summary>
    private static void RunSc(params string[] arguments) => RunSc(arguments, []);

    /// <summary>
    /// Runs sc.exe; an exit code other than 0 or one of the accepted codes is an error.
    /// </summary>
    private static void RunSc(string[] arguments, params int[] acceptedExitCodes)
    {
        int exitCode = Run("sc.exe", arguments);
        // For example, "stop" on a missing service exits with 1060, which is in the accepted list,
        // so nothing is thrown.
        if (exitCode != 0 && !acceptedExitCodes.Contains(exitCode))
            throw new Win32Exception(exitCode, $"sc.exe {arguments[0]} : code {exitCode}");
    }

    /// <summary>
    /// ArgumentList quotes each argument on its own, so a path with spaces stays one token. If the
    /// process has not exited after 60 s, reading ExitCode throws and the calling step fails.
    /// </summary>
    private static int Run(string fileName, params string[] arguments)
    {
        using var p = new Process();
        p.StartInfo.FileName = fileName;
        foreach (string argument in arguments)
            p.StartInfo.ArgumentList.Add(argument);
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.CreateNoWindow = true;
        p.Start();
        p.WaitForExit(60000);
        return p.ExitCode;
    }

    /// <summary>
    /// Adds the service account to SeServiceLogonRight: the user rights are exported, the account is
    /// added to the line, and the result is reapplied through secedit.
    /// </summary>
    private static void GrantSeServiceLogonRight()
    {
        // Fixed temp paths; the finally block deletes both files whether the step succeeds, fails
        // or returns early.
        string cfgPath = Path.Combine(Path.GetTempPath(), "secedit_grant.inf");
        string dbPath = Path.Combine(Path.GetTempPath(), "secedit_grant.sdb");
        string qualifiedUser = DomainHelper.GetQualifiedUserName(ServiceConstants.UserSupervisor100);
        try
        {
            if (Run("secedit", "/export", "/cfg", cfgPath, "/areas", "USER_RIGHTS") != 0)
                throw new InvalidOperationException("secedit /export a échoué.");

            List<string> lines = File.ReadAllLines(cfgPath).ToList();
            int index = lines.FindIndex(l => l.StartsWith("SeServiceLogonRight", StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                // If the account already appears anywhere on the line (compared
                // case-insensitively), the policy is not reapplied.
                if (lines[index].Contains(qualifiedUser, StringComparison.OrdinalIgnoreCase))
                    return;
                // Adds the account to the existing list, e.g. "SeServiceLogonRight = A" becomes
                // "SeServiceLogonRight = A,X".
                lines[index] += "," + qualifiedUser;
            }
            else
            {
                // With no logon-right line, one is inserted just after the section header; a
                // missing header is appended at the end first.
                int section = lines.FindIndex(l => l.Trim() == "[Privilege Rights]");
                if (section < 0)
                {
                    lines.Add("[Privilege Rights]");
                    section = lines.Count - 1;
                }
                lines.Insert(section + 1, "SeServiceLogonRight = " + qualifiedUser);
            }
            // Written back in UTF-16 before secedit reads it again.
            File.WriteAllLines(cfgPath, lines, Encoding.Unicode);

            // Applies only the user-rights area, using a scratch database at dbPath.
            if (Run("secedit", "/configure", "/db", dbPath, "/cfg", cfgPath, "/areas", "USER_RIGHTS") != 0)
                throw new InvalidOperationException("secedit /configure a échoué.");
        }
        finally
        {
            try { File.Delete(cfgPath); } catch { }
            try { File.Delete(dbPath); } catch { }
        }
    }

    private void WriteCredential()
    {
        // A null password gives an empty blob; the allocation takes at least one byte so the
        // pointer is valid.
        byte[] secret = Encoding.Unicode.GetBytes(Password.ToUnsecureString() ?? "");
        IntPtr blob = Marshal.AllocHGlobal(Math.Max(secret.Length, 1));
        try
        {
            Marshal.Copy(secret, 0, blob, secret.Length);
            // A generic credential persisted for the local machine, under the service target name,
            // with the service account as its user name.
            var credential = new CREDENTIAL
            {
                Type = 1, // CRED_TYPE_GENERIC
                TargetName = ServiceConstants.CredentialManagerSupervisorTarget,
                CredentialBlobSize = secret.Length,
                CredentialBlob = blob,
                Persist = 2, // CRED_PERSIST_LOCAL_MACHINE
                UserName = DomainHelper.GetQualifiedUserName(ServiceConstants.UserSupervisor100)
            };
            // SetLastError on the import lets GetLastWin32Error report why CredWrite failed.
            if (!CredWrite(ref credential, 0))
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }
        finally
        {
            // The unmanaged copy is freed after success or failure.
            Marshal.FreeHGlobal(blob);
        }
    }

    private void WriteRegistry()
    {
        using RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Supervisor100");
        // Null settings are stored as empty strings; OnPremise is stored as a DWORD 1 or 0.
        key.SetValue("Path", SupervisorPath ?? "");
        key.SetValue("OnPremise", IsOnPremise ? 1 : 0, RegistryValueKind.DWord);
        key.SetValue("SqlServer", SqlServer ?? "");
    }

    /// <summary>
    /// Gives the service account access to each user database of the SQL server.
    /// </summary>
    private void AddSqlUsers()
    {
        string login = DomainHelper.GetQualifiedUserName(ServiceConstants.UserSupervisor100);
        // Connects with the Windows identity of the installer itself.
        using var connection = new SqlConnection(new SqlConnectionStringBuilder { DataSource = SqlServer, IntegratedSecurity = true }.ConnectionString);
        connection.Open();

        // The login is created only if missing. CREATE LOGIN takes no variable name, so it is
        // built as dynamic SQL with QUOTENAME brackets.
        using (var command = new SqlCommand(
            "IF SUSER_ID(@login) IS NULL BEGIN DECLARE @sql nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME(@login) + N' FROM WINDOWS'; EXEC sp_executesql @sql; END", connection))
        {
            command.Parameters.Add("@login", SqlDbType.NVarChar, 128).Value = login;
            command.ExecuteNonQuery();
        }

        // All names are read before the loop, because the connection cannot run another command
        // while the reader is open.
        var databases = new List<string>();
        // database_id > 4 skips the system databases master, tempdb, model and msdb; state 0 keeps
        // only online databases.
        using (var command = new SqlCommand("SELECT name FROM sys.databases WHERE database_id > 4 AND state = 0", connection))
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
                databases.Add(reader.GetString(0));
        }

        foreach (string database in databases)
        {
            // USE inside the dynamic batch switches database only for that batch. The user is
            // created only when absent, then added to the reader and writer roles, so running the
            // step again does not fail on existing users.
            using var command = new SqlCommand(
                "DECLARE @sql nvarchar(max) = N'USE ' + QUOTENAME(@database) + N'; IF USER_ID(@login) IS NULL CREATE USER ' + QUOTENAME(@login) + N' FOR LOGIN ' + QUOTENAME(@login) + N'; ALTER ROLE db_datareader ADD MEMBER ' + QUOTENAME(@login) + N'; ALTER ROLE db_datawriter ADD MEMBER ' + QUOTENAME(@login) + N';'; EXEC sp_executesql @sql, N'@login sysname', @login;", connection);
            command.Parameters.Add("@database", SqlDbType.NVarChar, 128).Value = database;
            command.Parameters.Add("@login", SqlDbType.NVarChar, 128).Value = login;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Sequential Unicode layout matching the native CREDENTIALW; the field order must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct CREDENTIAL
    {
        public int Flags;
        public int Type;
        public string TargetName;
        public string Comment;
        public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
        public int CredentialBlobSize;
        public IntPtr CredentialBlob;
        public int Persist;
        public int AttributeCount;
        public IntPtr Attributes;
        public string TargetAlias;
        public string UserName;
    }

    [DllImport("advapi32.dll", EntryPoint = "CredWriteW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool CredWrite(ref CREDENTIAL credential, int flags);
}
