/*
 * Contract for an operation run through one parameterless Process call.
 */
namespace Supervisor100Configuration.Processes;
public interface IProcess
{
    void Process();
}
