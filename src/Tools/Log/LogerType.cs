/*
 * Holds three constant string labels for log types: INFO, ERROR, FATAL.
 */
namespace Core.Tools.Log
{
    /// <summary>
    /// Типы логов
    /// </summary>
    public static class LogerType
    {
        public const string Info = "INFO";
        public const string Error = "ERROR";
        public const string Fatal = "FATAL";
    }
}
