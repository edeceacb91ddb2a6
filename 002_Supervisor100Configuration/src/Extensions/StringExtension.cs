using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Supervisor100Configuration.Extensions;

/// <summary>
/// Extension class for string type
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// Create a secure string from string argument
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public static unsafe SecureString ToSecureString(this string str)
    {
        if (str == null)
            throw new ArgumentNullException(nameof(str));

        // The string is pinned so its characters can be copied into the SecureString without being
        // moved by the garbage collector.
        fixed (char* value = str)
        {
            SecureString secureString = new SecureString(value, str.Length);
            // The result is read-only, so callers cannot append to it.
            secureString.MakeReadOnly();
            return secureString;
        }
    }

    /// <summary>
    /// Get the plain string from a secure string
    /// </summary>
    /// <param name="secureStr"></param>
    /// <returns></returns>
    public static string ToUnsecureString(this SecureString secureStr) 
    {
        if (secureStr == null)
            return null;

        IntPtr ptrString = IntPtr.Zero;

        try
        {
            // The plain text is briefly in unmanaged memory and is zeroed on free; the returned
            // managed string itself stays in memory.
            ptrString = Marshal.SecureStringToGlobalAllocUnicode(secureStr);
            return Marshal.PtrToStringUni(ptrString);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(ptrString);
        }
    }

    public static byte[] HashSha256(this string str)
    {
        if (str == null)
            throw new ArgumentNullException(nameof(str));

        using (var sha256 = SHA256.Create())
        {
            // The string is hashed as UTF-8 bytes, giving a 32-byte digest.
            return sha256.ComputeHash(Encoding.UTF8.GetBytes(str));
        }
    }
}
