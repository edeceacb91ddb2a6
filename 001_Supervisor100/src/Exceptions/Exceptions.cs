namespace Supervisor100.Exceptions
{
    /// <summary>
    /// A task failure that running the task again would not mend.
    /// </summary>
    public class TaskQueueNoRetryException : Exception
    {
        public TaskQueueNoRetryException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A failure of a portal call.
    /// </summary>
    public class SxpErrorException : Exception
    {
        public SxpErrorException() : base("Erreur lors de l'appel au portail.")
        {
        }

        public SxpErrorException(string message) : base(message)
        {
        }
    }
}
