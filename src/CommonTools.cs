using System;

namespace IXVEVO.CommonTools.CSI
{
    /// <summary>
    /// The category that a log line belongs to.
    /// </summary>
    public enum LogCat
    {
        /// <summary>
        /// Lines of the PDU objects.
        /// </summary>
        PDU
    }

    /// <summary>
    /// Writes the installer's trace log.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs an information line.
        /// </summary>
        void LogInfo(string message, LogCat category);

        /// <summary>
        /// Logs a warning line.
        /// </summary>
        void LogWarning(string message, LogCat category);

        /// <summary>
        /// Logs an error line.
        /// </summary>
        void LogError(string message, LogCat category);

        /// <summary>
        /// Logs an exception.
        /// </summary>
        void LogError(Exception exception, LogCat category);
    }

    /// <summary>
    /// The dependency injection container that creates classes by name.
    /// </summary>
    public interface IDIContainer
    {
        /// <summary>
        /// Creates the class registered under the given name.
        /// </summary>
        T Resolve<T>(string name);
    }

    /// <summary>
    /// Controls the services of the machine.
    /// </summary>
    public interface IServiceManipulator
    {
        /// <summary>
        /// Restarts a service; true when it runs again.
        /// </summary>
        bool RestartService(string serviceName, int timeout, int retries);

        /// <summary>
        /// Starts a service if it does not run yet; true when it runs.
        /// </summary>
        bool MakeSureServiceIsRunning(string serviceName, int timeout, int retries);
    }

    /// <summary>
    /// A null check as an extension method.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// True when the object is null.
        /// </summary>
        public static bool IsNull(this object value)
        {
            return value == null;
        }
    }
}
