/*
 * Declares Dispose without deriving from IDisposable, so a using statement cannot take an
 * ILoggerStartEnd directly.
 */
namespace Supervisor100.Utils;

public interface ILoggerStartEnd
{
    void Dispose();
}
