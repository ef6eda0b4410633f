// Stand-in for the Windows service control manager, which these machines lack. It keeps the
// installed and the running services in memory; it is compiled into the example only.
using System.Collections.Generic;

namespace IXVEVO.CommonTools.CSI
{
    /// <summary>
    /// A service manipulator over services kept in memory.
    /// </summary>
    public class ServiceManipulator : IServiceManipulator
    {
        private readonly HashSet<string> m_installedServices;
        private readonly HashSet<string> m_runningServices = new HashSet<string>();

        /// <summary>
        /// Initializes a new instance of the ServiceManipulator class with the installed services.
        /// </summary>
        /// <param name="installedServices">The names of the installed services.</param>
        public ServiceManipulator(params string[] installedServices)
        {
            m_installedServices = new HashSet<string>(installedServices);
        }

        /// <summary>
        /// Stops and starts an installed service; false for a service that is not installed.
        /// </summary>
        public bool RestartService(string serviceName, int timeout, int retries)
        {
            m_runningServices.Remove(serviceName);
            return MakeSureServiceIsRunning(serviceName, timeout, retries);
        }

        /// <summary>
        /// Starts an installed service if it does not run yet; false for a service that is not installed.
        /// </summary>
        public bool MakeSureServiceIsRunning(string serviceName, int timeout, int retries)
        {
            if (!m_installedServices.Contains(serviceName))
            {
                return false;
            }

            m_runningServices.Add(serviceName);
            return true;
        }
    }
}
