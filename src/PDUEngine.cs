using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// Abstract class to be implemented by PDUEngine's.
    /// </summary>
    /// <remarks/>
    public abstract class PDUEngine : IPDUEngine
    {
        /// <summary>
        ///     Prepares the install.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType PrepareToInstall();

        /// <summary>
        ///     Installs this instance.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType Install(Installer_NetworkPrinterPort printerPort, bool criticalInstall);

        /// <summary>
        ///     Posts the install.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType PostInstall();

        /// <summary>
        ///     Cleanups this instance.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType Cleanup();

        /// <summary>
        ///     Uninstalls this instance.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType Uninstall();

        /// <summary>
        ///     Uninstalls the usb sow printer.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType UninstallUSBSOWPrinter(string printerName, string portName);

        /// <summary>
        ///     Uninstalls the print queues.
        /// </summary>
        /// <returns></returns>
        public abstract ReturnStatusType UninstallPrintQueues(string printerName);

        #region Protected Members and Constructor

        /// <summary>
        /// Set once in the constructor for use by derived engines.
        /// </summary>
        protected ILogger m_logger;
        protected IInstallerConfig m_installerConfig;

        private IPDUProvider m_pduProvider;

        /// <summary>
        ///     Initializes a new instance of the <see cref="PDUEngine" /> class.
        /// </summary>
        /// <param name="logger">The trace logger.</param>
        /// <param name="installerConfig">The installer configuration.</param>
        /// <param name="pduProvider">The PDU provider.</param>
        protected PDUEngine(ILogger logger, IInstallerConfig installerConfig, IPDUProvider pduProvider)
        {
            m_logger = logger;
            m_installerConfig = installerConfig;
            m_pduProvider = pduProvider;
            // Starts empty so DependenciesAreMet can iterate without a null check. Replacing it
            // with null through the setter would make that loop throw.
            m_installedPDUs = new List<string>();
        }
        #endregion Protected Members and Constructor

        #region Private Members

        private string m_engineName;

        /// <summary>
        /// Null until ActivatePDUsForThisEngine runs. After that it is a fresh list, even when
        /// resolving fails.
        /// </summary>
        private List<PDU> m_pduList;
        private List<string> m_installedPDUs;

        /// <summary>
        /// Set only on a Success result. A Warning (no matching PDUs) returns Success but leaves
        /// this false.
        /// </summary>
        private bool m_isPDUListInitialized;

        #endregion Private Members

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is PDU list initialized.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is PDU list initialized; otherwise, <c>false</c>.
        /// </value>
        public bool IsPDUListInitialized
        {
            get { return m_isPDUListInitialized; }
        }

        /// <summary>
        /// Gets or sets the name of the PDU engine.
        /// </summary>
        /// <value>
        /// The name of the PDU engine.
        /// </value>
        /// <remarks/>
        public string PDUEngineName
        {
            get { return m_engineName; }
            set { m_engineName = value; }
        }
        
        /// <summary>
        /// Gets or sets the PDU type id.
        /// This is a Guid which uniquely identifies a driver.  Example: Documaster driver = {07A1D3D0-A2B9-4BA8-8076-46FFFD442F89}.
        /// </summary>
        /// <value>
        /// The PDU type id.
        /// </value>
        /// <remarks/>
        public Guid PDUTypeID { get; set; }
        
        /// <summary>
        /// Gets or sets the date code of the implemented PDU Engine.
        /// </summary>
        /// <value>
        /// The date code.
        /// </value>
        /// <remarks/>
        public string DateCode { get; set; }

        /// <summary>
        /// Gets the PDU list.
        /// </summary>
        /// <value>
        /// The PDU list.
        /// </value>
        /// <remarks/>
        public List<PDU> PDUList
        {
            get { return m_pduList; }
            set { m_pduList = value; }
        }
        
        /// <summary>
        /// Gets the print driver model name.
        /// </summary>
        /// <value>
        /// The print driver model name.
        /// </value>
        /// <remarks/>
        public abstract string PrintDriverModelName { get; }

        /// <summary>
        /// Gets the name of the printer friendly.
        /// </summary>
        /// <value>
        /// The name of the printer friendly.
        /// </value>
        /// <remarks/>
        public abstract string PrinterFriendlyName { get; set; }

        /// <summary>
        /// Gets the number of steps for PrepareToInstall.
        /// </summary>
        /// <value>
        /// The number of steps for PrepareToInstall.
        /// </value>
        /// <remarks/>
        public abstract int NumStepsPrepareToInstall { get; }

        /// <summary>
        /// Gets the number of steps for Install.
        /// </summary>
        /// <value>
        /// The number of steps for Install.
        /// </value>
        /// <remarks/>
        public abstract int NumStepsInstall { get; }

        /// <summary>
        /// Gets the number of steps for Cleanup.
        /// </summary>
        /// <value>
        /// The number of steps for Cleanup.
        /// </value>
        /// <remarks/>
        public abstract int NumStepsCleanup { get; }

        /// <summary>
        /// Gets the number of steps for Uninstall.
        /// </summary>
        /// <value>
        /// The number of steps for Uninstall.
        /// </value>
        /// <remarks/>
        public abstract int NumStepsUninstall { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is reboot needed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is reboot needed; otherwise, <c>false</c>.
        /// </value>
        /// <remarks/>
        public abstract bool IsRebootNeeded { get; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is re connect.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is re connect; otherwise, <c>false</c>.
        /// </value>
       /// <remarks/>
        public abstract bool IsReConnect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is wireless re connect.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is re connect; otherwise, <c>false</c>.
        /// </value>
       /// <remarks/>
        public abstract bool IsWirelessReConfig { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is HW first.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is HW first setup; otherwise, <c>false</c>.
        /// </value>
       /// <remarks/>
        public abstract bool IsHWFirst { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance could Toolbar be installed.
        /// </summary>
        /// <value>
        /// 	<c>true</c> Toolbar PDU should be installed; otherwise, <c>false</c>.
        /// </value>
        /// <remarks/>
        public bool IncludeToolbar { get; set; }

        /// <summary>
        /// Gets or sets the installed PDUs.
        /// </summary>
        /// <value>
        /// The installed PD us.
        /// </value>
        /// <remarks/>
        public List<string> InstalledPDUs
        {
            get { return m_installedPDUs; }
            set { m_installedPDUs = value; }
        }
        #endregion Properties

        /// <summary>
        ///     Resolves the PDUs for this instance and installs them with the configuration.
        /// </summary>
        /// <returns/>
        public ReturnStatusType ActivatePDUsForThisEngine()
        {
            // The provider replaces m_pduList through ref, so any earlier list is dropped. A
            // provider exception is not caught here and reaches the caller.
            switch (m_pduProvider.ResolveAll(this, ref m_pduList))
            {
                // Having no PDUs configured for this engine is not treated as an error, but the
                // list is still not marked initialized.
                case ReturnStatusType.Warning:
                    m_logger.LogWarning("Warning: No PDUs found to match for PDU Engine: " + PDUEngineName + ".  Returning Success.", LogCat.PDU);
                    return ReturnStatusType.Success;
                case ReturnStatusType.Success:
                    m_logger.LogInfo("Success initializing: " + PDUEngineName, LogCat.PDU);
                    m_isPDUListInitialized = true;
                    return ReturnStatusType.Success;
                // Any other provider result becomes Fail. The list may already hold PDUs that were
                // added before the failure.
                default:
                    m_logger.LogError("Error initializing: " + PDUEngineName, LogCat.PDU);
                    return ReturnStatusType.Fail;
            }
        }
        
        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <param name="actionList">The action list.</param>
        /// <returns/>
        public List<PDUEngineActionItem> GetActions(List<PDUEngineActionItem> actionList)
        {
            // A null or empty input gives null, not an empty list, so each action list on a PDU
            // can be null.
            if ((actionList != null) && (actionList.Count > 0))
            {
                // Copies only the list itself; the action items are the same objects, so changing
                // one changes it in the configuration too.
                var returnList = new List<PDUEngineActionItem>();
                foreach (var pduEngineActionItem in actionList)
                {
                    returnList.Add(pduEngineActionItem);
                }
                return returnList;
            }

            return null;
        }
    }

    /// <summary>
    /// An engine that can filter actions by connection and setup mode, check dependencies, and run
    /// test and service actions.
    /// </summary>
    public abstract class InstallPDUEngine : PDUEngine
    {
        /// <summary>
        ///     Initializes a new instance of the InstallPDUEngine class.
        /// </summary>
        /// <param name="logger">The trace logger.</param>
        /// <param name="installerConfig">The installer configuration.</param>
        /// <param name="pduProvider">The PDU provider.</param>
        /// <param name="serviceManipulator">The service Manipulator.</param>
        public InstallPDUEngine(ILogger logger, IInstallerConfig installerConfig, IPDUProvider pduProvider, IServiceManipulator serviceManipulator)
            : base(logger, installerConfig, pduProvider)
        {
            m_serviceManipulator = serviceManipulator;
        }

        #region Protected Members

        protected readonly IServiceManipulator m_serviceManipulator;

        /// <summary>
        ///     Determines whether [is action to be processed] [the specified action].
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>
        ///     <c>True</c> if [is action to be processed] [the specified action];otherwise, <c>false</c>.
        /// </returns>
        protected bool ShouldActionBeProcessed(PDUEngineActionItem action)
        {
            // The second log line shows SkipOnReconnect again, because the reconnect check also
            // covers wireless reconfiguration.
            m_logger.LogInfo(String.Concat("IsReconnect = ", IsReConnect, ", SkipOnReconnect = ", action.SkipOnReconnect), LogCat.PDU);
            m_logger.LogInfo(String.Concat("IsWirelessReconfig = ", IsWirelessReConfig, ", SkipOnReconnect = ", action.SkipOnReconnect), LogCat.PDU);
            m_logger.LogInfo(String.Concat("IsHWFirst = ", IsHWFirst, ", SkipOnHWFirst = ", action.SkipOnHWFirst), LogCat.PDU);

            bool isActionToBeProcessed = true;

            // Check if the action has connection type matching the current configuration
            bool actionConfiguredToBeRun = action.Connection.Equals(ConnectionType) || action.Connection.Equals(DeviceConnectionType.Unknown);

            if (actionConfiguredToBeRun)
            {
                // Check for ReConnect scenario
                if (IsReConnect || IsWirelessReConfig)
                {
                    if (action.SkipOnReconnect)
                    {
                        m_logger.LogInfo("Action: " + action.ActionType + " will be skipped for ReConnect. SkipOnReconnect is set to true.", LogCat.PDU);
                        isActionToBeProcessed = false;
                    }
                }
                else if (IsHWFirst) //Check for HWFirst Scenario
                {
                    if (action.SkipOnHWFirst)
                    {
                        m_logger.LogInfo("Action: " + action.ActionType + " will be skipped for HWFirst. SkipOnHWFirst is set to true.", LogCat.PDU);
                        isActionToBeProcessed = false;
                    }
                }
            }
            else
            {
                isActionToBeProcessed = false;
                m_logger.LogInfo("The current action (type = " + action.ActionType + ") is configured to not run on current connection.", LogCat.PDU);
                m_logger.LogInfo("  Current ConnectionType = " + ConnectionType, LogCat.PDU);
                m_logger.LogInfo("  Configured ConnectionType = " + action.Connection, LogCat.PDU);
            }

            m_logger.LogInfo("Returning: " + isActionToBeProcessed, LogCat.PDU);

            return isActionToBeProcessed;
        }

        /// <summary>
        ///     For a given PDU, adds its uninstall actions to its cleanup actions list.
        /// </summary>
        /// <param name="pdu">The PDU.</param>
        protected void AddUninstallActionsForCleanup(InstallablePDU pdu)
        {
            //*** Populate the cleanup actions list with the contents of the uninstall actions list (if not empty) ***
            if (pdu.UninstallActions != null)
            {
                if (pdu.UninstallActions.Count > 0)
                {
                    // Cleanup is replaced only when it is null or empty, so cleanup actions that
                    // already exist are kept and uninstall actions are not merged into them.
                    if (pdu.CleanupActions.IsNull() || pdu.CleanupActions.Count == 0)
                    {
                        var actionList = new List<PDUEngineActionItem>();
                        foreach (var uninstallAction in pdu.UninstallActions)
                        {
                            // The same item objects as in UninstallActions are shared, not copies.
                            actionList.Add(uninstallAction);
                            m_logger.LogInfo("Uninstall action: " + uninstallAction.ActionType + " added to Cleanup actions list.", LogCat.PDU);
                        }
                        pdu.CleanupActions = actionList;
                    }
                }
            }
        }

        /// <summary>
        ///     Checks if the dependencies are met.
        /// </summary>
        /// <param name="pdu">The PDU.</param>
        /// <returns>Returns true if all the dependencies are met</returns>
        protected bool DependenciesAreMet(InstallablePDU pdu)
        {
            bool allDependenciesAreMet = true;
            // A null or empty dependency list counts as met.
            if (pdu.DependentUponPDU.IsNull() || pdu.DependentUponPDU.Count == 0)
                return allDependenciesAreMet;

            foreach (string pduDependentUpon in pdu.DependentUponPDU)
            {
                bool dependencyFound = false;
                // A linear scan for each dependency, so the cost is dependencies times installed
                // PDUs. A null InstalledPDUs throws here.
                foreach (string installedPDU in InstalledPDUs)
                {
                    if (pduDependentUpon.Equals(installedPDU))
                    {
                        dependencyFound = true;
                        break;
                    }
                }

                if (dependencyFound)
                    continue;

                allDependenciesAreMet = false;
                m_logger.LogWarning(
                    "A dependency " + pduDependentUpon + " was *not* successfully installed for PDU " + pdu.PDUName + ", so it will *not* be installed.", LogCat.PDU);
                // Stops at the first missing dependency, so only that one is logged.
                break;
            }

            if (allDependenciesAreMet)
            {
                m_logger.LogInfo("All dependencies were successfully installed for PDU " + pdu.PDUName + ", so it will be installed.", LogCat.PDU);
            }
            return allDependenciesAreMet;
        }

        /// <summary>
        ///     Handles the "test" action.  Used for installer testing.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns/>
        protected ReturnStatusType HandleTestAction(string command)
        {
            ReturnStatusType status = ReturnStatusType.ActionNotPerformed;

            m_logger.LogInfo("Test Command: " + command, LogCat.PDU);

            // Matching ignores case. A null command throws NullReferenceException, because there
            // is no try block here.
            switch (command.ToUpperInvariant())
            {
                case "PAUSE500":
                    status = Delay(500);
                    break;
                case "PAUSE1000":
                    status = Delay(1000);
                    break;
                case "PAUSE5MINUTES":
                    // 300000 ms = 5 minutes.
                    status = Delay(300000);
                    break;
                // An unknown test command is logged and counts as Success, so it never stops the
                // install.
                default:
                    status = ReturnStatusType.Success;
                    m_logger.LogInfo("Unrecognized Test Command received: " + command, LogCat.PDU);
                    break;

            }
            m_logger.LogInfo("Returning: " + status, LogCat.PDU);
            return status;
        }

        /// <summary>
        ///     Handles the service action.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <param name="serviceCommand">The service command.</param>
        /// <returns/>
        protected ReturnStatusType HandleServiceAction(string serviceName, string serviceCommand)
        {
            if (String.IsNullOrEmpty(serviceName))
            {
                return ReturnStatusType.Fail;
            }

            if (String.IsNullOrEmpty(serviceCommand))
            {
                return ReturnStatusType.Fail;
            }

            m_logger.LogInfo("Service name: " + serviceName + ".  Service command: " + serviceCommand, LogCat.PDU);

            ReturnStatusType status;

            // Exceptions from the service manipulator become Fail here instead of propagating.
            try
            {
                // Command names match without regard to case, for example "RestartService" or
                // "restartservice".
                switch (serviceCommand.ToUpperInvariant())
                {
                    case "NOP":
                        m_logger.LogInfo("NOP service command received.  No action taken.", LogCat.PDU);
                        status = ReturnStatusType.Success;
                        break;
                    case "RESTARTSERVICE":
                        status = ServiceRestart(serviceName);
                        break;
                    case "MAKESURESERVICEISRUNNING":
                        status = MakeSureServiceIsRunning(serviceName);
                        break;
                    default:
                        m_logger.LogInfo("Unsupported service command received.  No action taken.  Command: " + serviceCommand, LogCat.PDU);
                        status = ReturnStatusType.Fail;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_logger.LogError("Exception caught (No action taken): " + ex.Message, LogCat.PDU);
                m_logger.LogError(ex, LogCat.PDU);
                status = ReturnStatusType.Fail;
            }

            m_logger.LogInfo("Returning: " + status, LogCat.PDU);

            return status;
        }

        /// <summary>
        ///     Attempts to restart a service.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns/>
        private ReturnStatusType ServiceRestart(string serviceName)
        {
            ReturnStatusType status = ReturnStatusType.Fail;

            // Passes 30 and 20 to the manipulator without saying what they mean; they are the same
            // values as in MakeSureServiceIsRunning.
            if (m_serviceManipulator.RestartService(serviceName, 30, 20))
            {
                status = ReturnStatusType.Success;
            }

            return status;
        }

        /// <summary>
        ///     Attempts to start a service if it is not already running.
        /// </summary>
        /// <param name="serviceName">Name of the service.</param>
        /// <returns/>
        private ReturnStatusType MakeSureServiceIsRunning(string serviceName)
        {
            ReturnStatusType status = ReturnStatusType.Fail;

            if (m_serviceManipulator.MakeSureServiceIsRunning(serviceName, 30, 20))
            {
                status = ReturnStatusType.Success;
            }

            return status;
        }

        /// <summary>
        ///     Sleeps/delays for the requested amount of time.  Logs delay time.
        /// </summary>
        /// <param name="delayTime">The delay time in milliseconds.</param>
        /// <returns/>
        protected ReturnStatusType Delay(int delayTime)
        {
            ReturnStatusType status = ReturnStatusType.Success;

            m_logger.LogInfo("Delaying: " + delayTime + " milliseconds...", LogCat.PDU);

            // Blocks the calling thread for the whole delay, up to 5 minutes for PAUSE5MINUTES.
            System.Threading.Thread.Sleep(delayTime);

            return status;
        }

        #endregion Protected Members

        #region Properties

        /// <summary>
        /// Gets or sets the type of the connection.
        /// </summary>
        /// <value>
        /// The type of the connection.
        /// </value>
        /// <remarks/>
        public abstract DeviceConnectionType ConnectionType { get; set; }
        
        /// <summary>
        /// Gets or sets the printer port.
        /// </summary>
        /// <value>
        /// The printer port.
        /// </value>
        /// <remarks/>
        public abstract Installer_NetworkPrinterPort PrinterPort { get; set; }

        /// <summary>
        /// Gets or sets the network printer.
        /// </summary>
        /// <value>
        /// The network printer.
        /// </value>
        /// <remarks/>
        public abstract Installer_NetworkPrinter NetworkPrinter { get; set; }
        
        /// <summary>
        /// Gets or sets the name of the USB port.
        /// </summary>
        /// <value>
        /// The name of the USB port.
        /// </value>
        /// <remarks/>
        public abstract string USBPortName { get; set; }
        
        /// <summary>
        /// Gets or sets the current connection type.
        /// </summary>
        /// <value>
        /// The type of the current connection.
        /// </value>
        /// <remarks/>
        public abstract DeviceConnectionType CurrentConnection { get; set; }
        
        /// <summary>
        /// Gets the data matching the current discovered connected device.
        /// </summary>
        /// <value>
        /// The PDU device data matching the current discovered device.
        /// </value>
        /// <remarks/>
        public abstract DeviceQueryData DeviceData { get; }
        #endregion Properties

        /// <summary>
        /// Occurs when [status event].
        /// </summary>
        /// <remarks/>
        public abstract event EventHandler StatusEvent;
    }
}
