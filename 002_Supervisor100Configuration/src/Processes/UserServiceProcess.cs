/*
 * Creates, updates or removes the local Windows account that runs the Supervisor100 service; the
 * uninstall flag given at construction chooses which. On install, Process sets the password and
 * description of an existing account or creates a new one. It may delete and recreate the account
 * when its profile folder is not named after it, then grants the account Modify rights on the
 * directory of the service executable. On uninstall, or before recreating, DeleteUserAndCleanup
 * resolves the SID, deletes the WMI profiles, the profile folders and the ProfileList keys,
 * removes the account and strips it from the exported user rights. The cleanup helpers log their
 * own failures and carry on, while errors that escape Process are logged under the CreateUser id
 * and rethrown.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Security;
using System.DirectoryServices;
using System.IO;
using System.Security.AccessControl;
using Supervisor100Configuration.Extensions;
using Supervisor100Configuration.Logs;
using Supervisor100Configuration.Utilities;
using Supervisor100Configuration.Constants;
using System.Management;
using System.Text;
using System.Diagnostics;

namespace Supervisor100Configuration.Processes;

/// <summary>
/// Implements IProcess, so the setup sequence runs it through Process in the same way as
/// ServiceUnInstallProcess.
/// </summary>
public class UserServiceProcess : IProcess
{
    /// <summary>
    /// Used both to set the account's password and, in LogonUser, to read the account's profile
    /// path. It is turned into plain text only at those calls.
    /// </summary>
    private readonly SecureString _password;
    /// <summary>
    /// Only the directory part of this path is used, as the target of the Modify access rule.
    /// </summary>
    private readonly string _exePathSupervisor;
    /// <summary>
    /// True selects the removal path in Process; false creates or updates the account.
    /// </summary>
    private readonly bool _uninstall;

    /// <summary>
    /// Initialize a new instance of <see cref="UserServiceProcess"/>.
    /// </summary>
    /// <param name="password"></param>
    /// <param name="exePathSupervisor"></param>
    /// <param name="uninstall"></param>
    public UserServiceProcess(SecureString password, string exePathSupervisor, bool uninstall = false)
    {
        _password = password;
        _exePathSupervisor = exePathSupervisor;
        _uninstall = uninstall;
    }

    /// <summary>
    /// Create or modify the user for Windows service 
    /// </summary>
    public void Process()
    {
        // Written as the account description on both the update path and the creation path.
        const string DESCRIPTIONSUPERVISOR = "Utilisateur pour le service Supervisor100";

        // Outer guard: any exception that escapes the steps below is logged under the CreateUser
        // process id and then rethrown to the caller.
        try
        {
            using DirectoryEntry localMachine = new($"WinNT://{DomainHelper.GetAccountPrefix()}");
            // Children of the WinNT machine entry hold the local accounts. Find, Add and Remove
            // below all work on this one collection.
            var users = localMachine.Children;

            // Set to true only after the account is found on the install path. This lets the catch
            // below tell a failed lookup, which leads to creating the account, from a failed
            // update, which is rethrown.
            bool userExists = false;
            try
            {
                using DirectoryEntry superUser = users.Find(ServiceConstants.UserSupervisor100);
                if (superUser != null)
                {
                    if (_uninstall)
                    {
                        // Uninstall path: profiles, registry keys, the account and its logon right
                        // are all removed. A failure here is logged by the catch below and is not
                        // rethrown.
                        DeleteUserAndCleanup(superUser, users);
                    }
                    else
                    {
                        userExists = true;
                        // Resets the existing account's password to the new one.
                        // UserRemovedIfNecessary relies on this, because it then logs on as the
                        // account with that password.
                        superUser.Invoke("SetPassword", _password.ToUnsecureString());
                        superUser.Properties["Description"].Value = DESCRIPTIONSUPERVISOR;
                        superUser.CommitChanges();
                        // Must run after the password update, because it logs on with _password.
                        // When it deletes the account, a fresh account is created in the same
                        // collection.
                        if (UserRemovedIfNecessary(superUser, users))
                            CreateUser(users, DESCRIPTIONSUPERVISOR);
                    }
                }
            }
            catch (Exception ex)
            {
                // A Find that throws, as it does when no account has that name, also lands here.
                // On uninstall that case is only logged, so uninstalling when the account is
                // absent does not fail.
                if (_uninstall)
                {
                    LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Échec de la suppression de l'utilisateur: " + ex.Message);
                }
                else if (!userExists)
                {
                    // The lookup failed before the account was confirmed, so the account is
                    // treated as absent and created. An error from CreateUser goes on to the outer
                    // catch.
                    CreateUser(users, DESCRIPTIONSUPERVISOR);
                }
                else
                {
                    // The account existed but updating or recreating it failed, so the error is
                    // passed on to the outer catch.
                    throw;
                }
            }
            
            // Directory rights are granted only on install, and only after the account exists, so
            // that the access rule can name it.
            if (!_uninstall)
                UpdateRightDir();
        }
        catch (Exception ex) 
        {
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, ex.Message);
            throw;
        }
    }

    #region Methods private

    /// <summary>
    /// Create the user for windows service
    /// </summary>
    /// <param name="users"></param>
    private void CreateUser(DirectoryEntries users, string description)
    {
        // Printed on every creation, including a recreation after UserRemovedIfNecessary has
        // deleted the account.
        Console.WriteLine("L'utilisateur n'existe pas. Création de l'utilisateur...");
        // Adds a new entry of schema class User to the local accounts; nothing is stored until
        // CommitChanges.
        using var superUser = users.Add(ServiceConstants.UserSupervisor100, "User");
        superUser.Invoke("SetPassword", _password.ToUnsecureString());
        superUser.Properties["Description"].Add(description);
        // Adds the value 0x10000 to UserFlags, which is saved in the same commit as the password
        // and the description.
        superUser.Properties["UserFlags"].Add(0x10000);
        superUser.CommitChanges();
    }

    /// <summary>
    /// Check f exist user's profiles are remaining
    /// </summary>
    /// <param name="user"></param>
    /// <param name="users"></param>
    private bool UserRemovedIfNecessary(DirectoryEntry user, DirectoryEntries users)
    {
        // Any failure, including a failed logon as the account, is logged and treated as "nothing
        // to remove", so the caller keeps the existing account.
        try
        {
            // Logs on as the account with the new password and asks Windows for its profile
            // folder.
            string profilePath = GetUserProfilePath(user.Name, DomainHelper.GetAccountPrefix(), _password);
            if (profilePath != null)
            {
                // Parent of the profile folder, e.g. C:\Users for C:\Users\A.HOST; empty when the
                // folder has no parent.
                string profileBasePath = Directory.GetParent(profilePath)?.FullName ?? string.Empty;
                // Vérifie si le chemin actuel ne correspond PAS à <RacineProfil>\<UserName>\...
                if (!(profilePath + Path.DirectorySeparatorChar).Contains(Path.Combine(profileBasePath, user.Name) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    // Example for account A: C:\Users\A.HOST\ does not contain C:\Users\A\, so the
                    // account and its leftovers are removed and true tells Process to create it
                    // again. C:\Users\A\ does match, so that account is kept.
                    DeleteUserAndCleanup(user, users);
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Échec de la suppression de l'utilisateur: " + ex.Message);
        }
        
        return false;
    }

    /// <summary>
    /// Obtain the user's profile path associated to windows user 
    /// </summary>
    /// <returns></returns>
    private string GetUserProfilePath(string username, string domain, SecureString password)
    {
        // Token handle from LogonUser. It stays zero when the logon fails, so the finally block
        // closes only a real handle.
        IntPtr userToken = IntPtr.Zero;
        string profilePath = null;

        try
        {
            // Obtenir le token utilisateur
            if (!LogonUser(username, domain, password.ToUnsecureString(), 5, 0, out userToken))
            {
                // LogonUser is declared with SetLastError, so the last Win32 error read here is
                // the logon failure code.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // Initialiser la taille du buffer
            int bufferSize = 0;
            // Zero-capacity buffer for the size query. The first call is expected to fail with
            // error 122 and to write the needed length into bufferSize.
            StringBuilder buffer = new(0);

            // Première tentative pour obtenir la taille requise du buffer
            if (!GetUserProfileDirectory(userToken, buffer, ref bufferSize))
            {
                int error = Marshal.GetLastWin32Error();
                if (error != 122) // 122 = ERROR_INSUFFICIENT_BUFFER
                {
                    throw new Win32Exception(error, "GetUserProfileDirectory (taille) a échoué.");
                }
            }

            // Allouer le buffer avec la taille nécessaire
            buffer = new StringBuilder(bufferSize);

            // Récupérer le chemin du profil
            if (!GetUserProfileDirectory(userToken, buffer, ref bufferSize))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error(), "GetUserProfileDirectory a échoué.");
            }

            // The path written by the second call. The method either returns this value or throws.
            profilePath = buffer.ToString();
        }
        finally
        {
            // Libérer le handle
            if (userToken != IntPtr.Zero)
            {
                // Closes the logon token on every path out of the method, including a failed
                // profile lookup.
                CloseHandle(userToken);
            }
        }

        return profilePath;
    }

    /// <summary>
    /// User should have permissions to windows service directory
    /// </summary>
    private void UpdateRightDir()
    {
        // Obtenir le répertoire du fichier exécutable
        string? directoryPath = Path.GetDirectoryName(_exePathSupervisor);
        // Qualified name from DomainHelper, used as the identity in the access rule.
        string qualifiedUserName = DomainHelper.GetQualifiedUserName(ServiceConstants.UserSupervisor100);

        // An executable path with no directory part (null, a root, or a bare file name) leaves the
        // directory rights unchanged.
        if (!string.IsNullOrEmpty(directoryPath))
        {
            // Configurer les autorisations du répertoire
            var directoryInfo = new DirectoryInfo(directoryPath);
            // Reads the current ACL so that the new rule is added to the existing entries instead
            // of replacing them.
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();

            // Ajouter les autorisations de lecture/écriture et exécution pour l'utilisateur
            directorySecurity.AddAccessRule(new FileSystemAccessRule(
                qualifiedUserName,
                FileSystemRights.Modify,
                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None,
                AccessControlType.Allow));

            // Appliquer les nouvelles autorisations
            directoryInfo.SetAccessControl(directorySecurity);
        }
    }

    private void DeleteUserAndCleanup(DirectoryEntry user, DirectoryEntries users)
    {
        // The SID is resolved while the account still exists, since the name can no longer be
        // translated after Remove. It may be null, which leaves only name-prefix matching in the
        // steps below.
        string? userSid = ResolveSid(ServiceConstants.UserSupervisor100);

        // Profiles are removed through WMI first, then any folders still on disk, then leftover
        // ProfileList keys, and only then the account itself.
        DeleteUserProfiles(userSid);
        DeleteProfileDirectories();
        CleanProfileListRegistry(userSid);
        // Removes the account from the local machine; the entry is disposed right after, since it
        // no longer refers to a live account.
        users.Remove(user);
        user.Dispose();
        // Runs last because it works only on the exported policy text, so it does not need the
        // account to exist.
        RevokeSeServiceLogonRight();
    }

    private string? ResolveSid(string username)
    {
        try
        {
            return new NTAccount(DomainHelper.GetAccountPrefix(), username)
                .Translate(typeof(SecurityIdentifier)).Value;
        }
        catch (Exception ex)
        {
            // A null SID tells the profile and registry cleanup to match by folder-name prefix
            // only.
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Impossible de résoudre le SID: " + ex.Message);
            return null;
        }
    }

    private void DeleteUserProfiles(string? userSid)
    {
        try
        {
            // Lists every user profile that WMI knows about; each match is removed through its
            // Delete method.
            using var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_UserProfile");
            foreach (ManagementObject profile in searcher.Get())
            {
                // Missing LocalPath or SID values become null and simply fail the matching tests
                // below.
                string? localPath = profile["LocalPath"]?.ToString();
                string? sid = profile["SID"]?.ToString();

                bool matchSid = userSid != null &&
                                string.Equals(sid, userSid, StringComparison.OrdinalIgnoreCase);
                // Matching by folder prefix also catches duplicate profiles such as
                // the account name followed by .HOST whose SID no longer resolves.
                bool matchFolder = localPath != null &&
                                   Path.GetFileName(localPath).StartsWith(ServiceConstants.UserSupervisor100, StringComparison.OrdinalIgnoreCase);

                if (matchSid || matchFolder)
                    profile.Delete();
            }
        }
        catch (Exception ex)
        {
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Échec suppression profils WMI: " + ex.Message);
        }
    }

    private void DeleteProfileDirectories()
    {
        try
        {
            // The profile root is taken as the parent of the current user's profile folder, e.g.
            // C:\Users from C:\Users\Admin.
            string usersRoot = Path.GetDirectoryName(
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile))!;
            // The wildcard on the account name matches A itself and also suffixed copies such as
            // A.HOST.
            string[] dirs = Directory.GetDirectories(usersRoot, ServiceConstants.UserSupervisor100 + "*");

            foreach (string dir in dirs)
            {
                try
                {
                    Directory.Delete(dir, recursive: true);
                }
                catch
                {
                    try
                    {
                        // Fallback when deletion fails. icacls resets the ACLs to inherited
                        // defaults (/reset) across the whole tree (/T), continues past errors (/C)
                        // and prints no success messages (/Q); then deletion is tried again.
                        using var p = new Process();
                        p.StartInfo.FileName = "icacls";
                        p.StartInfo.ArgumentList.Add(dir);
                        p.StartInfo.ArgumentList.Add("/reset");
                        p.StartInfo.ArgumentList.Add("/T");
                        p.StartInfo.ArgumentList.Add("/C");
                        p.StartInfo.ArgumentList.Add("/Q");
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.CreateNoWindow = true;
                        p.Start();
                        // Waits at most 30 seconds; the retry below runs even if icacls has not
                        // finished by then.
                        p.WaitForExit(30000);

                        Directory.Delete(dir, recursive: true);
                    }
                    catch (Exception ex)
                    {
                        // A directory that still cannot be deleted is logged, and the loop moves
                        // on to the next match.
                        LogUtility.CreateLog(ProcessConstants.Process_CreateUser, $"Impossible de supprimer {dir}: {ex.Message}");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Échec suppression dossiers profil: " + ex.Message);
        }
    }

    private void CleanProfileListRegistry(string? userSid)
    {
        try
        {
            const string profileListPath = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\ProfileList";
            using var profileList = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(profileListPath, writable: true);
            // A missing ProfileList key ends the cleanup silently.
            if (profileList == null) return;

            // GetSubKeyNames returns an array, so deleting keys inside the loop does not disturb
            // the iteration.
            foreach (string subKeyName in profileList.GetSubKeyNames())
            {
                if (userSid != null && string.Equals(subKeyName, userSid, StringComparison.OrdinalIgnoreCase))
                {
                    profileList.DeleteSubKeyTree(subKeyName);
                    // The key just deleted cannot be opened below, so the loop skips to the next
                    // name.
                    continue;
                }

                using var subKey = profileList.OpenSubKey(subKeyName);
                // Keys under other SIDs are still removed when their profile folder name starts
                // with the account name.
                string? imagePath = subKey?.GetValue("ProfileImagePath")?.ToString();
                if (imagePath != null &&
                    Path.GetFileName(imagePath).StartsWith(ServiceConstants.UserSupervisor100, StringComparison.OrdinalIgnoreCase))
                {
                    profileList.DeleteSubKeyTree(subKeyName);
                }
            }
        }
        catch (Exception ex)
        {
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Échec nettoyage registre ProfileList: " + ex.Message);
        }
    }

    private void RevokeSeServiceLogonRight()
    {
        try
        {
            // Fixed file name in the temp folder; secedit writes the current user-rights policy
            // there as text.
            string cfgPath = Path.Combine(Path.GetTempPath(), "secedit_export.inf");

            using (var p = new Process())
            {
                p.StartInfo.FileName = "secedit";
                p.StartInfo.ArgumentList.Add("/export");
                p.StartInfo.ArgumentList.Add("/cfg");
                p.StartInfo.ArgumentList.Add(cfgPath);
                p.StartInfo.ArgumentList.Add("/areas");
                p.StartInfo.ArgumentList.Add("USER_RIGHTS");
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                // The child process gets the same temp folder in TEMP that the export file is
                // written to.
                p.StartInfo.Environment["TEMP"] = Path.GetTempPath();
                p.Start();
                // Waits up to 15 seconds before the export is read.
                p.WaitForExit(15000);
            }

            // No export file means secedit failed or was too slow, so the policy is left
            // unchanged.
            if (!File.Exists(cfgPath)) return;

            string content = File.ReadAllText(cfgPath);
            string qualifiedUser = DomainHelper.GetQualifiedUserName(ServiceConstants.UserSupervisor100);

            // When the account appears in no right, the export is deleted and the policy is left
            // untouched.
            if (!content.Contains(qualifiedUser, StringComparison.OrdinalIgnoreCase))
            {
                try { File.Delete(cfgPath); } catch { }
                return;
            }

            // Removing ",name" first takes the separator along with the name, e.g.
            // "SeServiceLogonRight = X,A" becomes "SeServiceLogonRight = X". The next line removes
            // any bare occurrence that remains. Both replacements apply to every right in the
            // export, not only SeServiceLogonRight.
            content = content.Replace("," + qualifiedUser, "", StringComparison.OrdinalIgnoreCase);
            content = content.Replace(qualifiedUser, "", StringComparison.OrdinalIgnoreCase);
            File.WriteAllText(cfgPath, content);

            // Scratch security database for secedit /configure; it is deleted once the configure
            // run has been waited on.
            string dbPath = Path.Combine(Path.GetTempPath(), "secedit_import.sdb");
            using (var p = new Process())
            {
                p.StartInfo.FileName = "secedit";
                p.StartInfo.ArgumentList.Add("/configure");
                p.StartInfo.ArgumentList.Add("/db");
                p.StartInfo.ArgumentList.Add(dbPath);
                p.StartInfo.ArgumentList.Add("/cfg");
                p.StartInfo.ArgumentList.Add(cfgPath);
                p.StartInfo.ArgumentList.Add("/areas");
                p.StartInfo.ArgumentList.Add("USER_RIGHTS");
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                // Applies the edited user-rights area, waiting up to 15 seconds.
                p.WaitForExit(15000);
                try { File.Delete(dbPath); } catch { }
            }

            try { File.Delete(cfgPath); } catch { }
        }
        catch (Exception ex)
        {
            LogUtility.CreateLog(ProcessConstants.Process_CreateUser, "Échec révocation SeServiceLogonRight: " + ex.Message);
        }
    }

    /// <summary>
    /// SetLastError lets GetUserProfilePath read this call's failure code through
    /// Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool LogonUser(
        string lpszUsername,
        string lpszDomain,
        string lpszPassword,
        int dwLogonType,
        int dwLogonProvider,
        out IntPtr phToken);

    /// <summary>
    /// lpcchSize is both input and output: the buffer's capacity in characters goes in, and the
    /// required length comes back out.
    /// </summary>
    [DllImport("userenv.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool GetUserProfileDirectory(
        IntPtr hToken,
        StringBuilder lpProfileDir,
        ref int lpcchSize);

    /// <summary>
    /// Releases the token handle returned by LogonUser.
    /// </summary>
    [DllImport("kernel32.dll", SetLastError = true)]
    public static extern bool CloseHandle(IntPtr hObject);

    #endregion
}
