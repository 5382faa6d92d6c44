namespace TELRELIN.Debug.Loggers
{
    /// <summary>
    /// Where the Logger writes its formatted messages, one method per priority.
    /// </summary>
    public interface ILogTarget
    {
        void Notice(string message);
        void Warning(string message);
        void Error(string message);
    }
}
