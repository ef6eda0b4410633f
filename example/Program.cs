using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI.Example
{
    /// <summary>
    /// A logger that writes to the console.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        /// <summary>
        /// Writes an information line.
        /// </summary>
        public void LogInfo(string message, LogCat category)
        {
            Console.WriteLine("[" + category + "] " + message);
        }

        /// <summary>
        /// Writes a warning line.
        /// </summary>
        public void LogWarning(string message, LogCat category)
        {
            Console.WriteLine("[" + category + "] WARNING " + message);
        }

        /// <summary>
        /// Writes an error line.
        /// </summary>
        public void LogError(string message, LogCat category)
        {
            Console.WriteLine("[" + category + "] ERROR " + message);
        }

        /// <summary>
        /// Writes an exception.
        /// </summary>
        public void LogError(Exception exception, LogCat category)
        {
            LogError(exception.ToString(), category);
        }
    }

    /// <summary>
    /// A container that creates the type that the name gives.
    /// </summary>
    public class TypeNameContainer : IDIContainer
    {
        /// <summary>
        /// Creates an instance of the type named by its assembly-qualified name.
        /// </summary>
        public T Resolve<T>(string name)
        {
            return (T)Activator.CreateInstance(Type.GetType(name, true));
        }
    }

    /// <summary>
    /// An installer configuration filled in code.
    /// </summary>
    public class InstallerConfig : IInstallerConfig
    {
        /// <summary>
        /// Gets or sets the configured PDUs.
        /// </summary>
        public List<PDUItem> PDUItems { get; set; }
    }

    /// <summary>
    /// An engine that installs its PDUs' install actions, restarts the spooler after the install
    /// and fills the cleanup actions.
    /// </summary>
    public class ExampleEngine : InstallPDUEngine
    {
        /// <summary>
        /// Initializes a new instance of the ExampleEngine class.
        /// </summary>
        public ExampleEngine(ILogger logger, IInstallerConfig installerConfig, IPDUProvider pduProvider, IServiceManipulator serviceManipulator)
            : base(logger, installerConfig, pduProvider, serviceManipulator)
        {
        }

        /// <summary>
        /// Runs the install actions of each PDU whose dependencies are installed, and adds it to
        /// InstalledPDUs.
        /// </summary>
        public override ReturnStatusType Install(Installer_NetworkPrinterPort printerPort, bool criticalInstall)
        {
            foreach (InstallablePDU pdu in PDUList)
            {
                if (!DependenciesAreMet(pdu))
                {
                    continue;
                }

                if (pdu.InstallActions != null)
                {
                    foreach (PDUEngineActionItem action in pdu.InstallActions)
                    {
                        if (ShouldActionBeProcessed(action))
                        {
                            m_logger.LogInfo("Running action " + action.ActionType + " of PDU " + pdu.PDUName, LogCat.PDU);
                        }
                    }
                }

                InstalledPDUs.Add(pdu.PDUName);
            }

            return ReturnStatusType.Success;
        }

        /// <summary>
        /// Restarts the print spooler.
        /// </summary>
        public override ReturnStatusType PostInstall()
        {
            return HandleServiceAction("Spooler", "RestartService");
        }

        /// <summary>
        /// Fills each PDU's cleanup actions from its uninstall actions.
        /// </summary>
        public override ReturnStatusType Cleanup()
        {
            foreach (InstallablePDU pdu in PDUList)
            {
                AddUninstallActionsForCleanup(pdu);
            }

            return ReturnStatusType.Success;
        }

        /// <summary>
        /// Not performed by this engine.
        /// </summary>
        public override ReturnStatusType PrepareToInstall()
        {
            return ReturnStatusType.ActionNotPerformed;
        }

        /// <summary>
        /// Not performed by this engine.
        /// </summary>
        public override ReturnStatusType Uninstall()
        {
            return ReturnStatusType.ActionNotPerformed;
        }

        /// <summary>
        /// Not performed by this engine.
        /// </summary>
        public override ReturnStatusType UninstallUSBSOWPrinter(string printerName, string portName)
        {
            return ReturnStatusType.ActionNotPerformed;
        }

        /// <summary>
        /// Not performed by this engine.
        /// </summary>
        public override ReturnStatusType UninstallPrintQueues(string printerName)
        {
            return ReturnStatusType.ActionNotPerformed;
        }

        /// <summary>
        /// Gets the print driver model name.
        /// </summary>
        public override string PrintDriverModelName { get; }

        /// <summary>
        /// Gets or sets the printer friendly name.
        /// </summary>
        public override string PrinterFriendlyName { get; set; }

        /// <summary>
        /// Gets the number of steps for PrepareToInstall.
        /// </summary>
        public override int NumStepsPrepareToInstall { get; }

        /// <summary>
        /// Gets the number of steps for Install.
        /// </summary>
        public override int NumStepsInstall { get; }

        /// <summary>
        /// Gets the number of steps for Cleanup.
        /// </summary>
        public override int NumStepsCleanup { get; }

        /// <summary>
        /// Gets the number of steps for Uninstall.
        /// </summary>
        public override int NumStepsUninstall { get; }

        /// <summary>
        /// Gets a value indicating whether a reboot is needed.
        /// </summary>
        public override bool IsRebootNeeded { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a reconnect.
        /// </summary>
        public override bool IsReConnect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a wireless reconfiguration.
        /// </summary>
        public override bool IsWirelessReConfig { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a HW-first setup.
        /// </summary>
        public override bool IsHWFirst { get; set; }

        /// <summary>
        /// Gets or sets the type of the connection.
        /// </summary>
        public override DeviceConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the printer port.
        /// </summary>
        public override Installer_NetworkPrinterPort PrinterPort { get; set; }

        /// <summary>
        /// Gets or sets the network printer.
        /// </summary>
        public override Installer_NetworkPrinter NetworkPrinter { get; set; }

        /// <summary>
        /// Gets or sets the name of the USB port.
        /// </summary>
        public override string USBPortName { get; set; }

        /// <summary>
        /// Gets or sets the current connection type.
        /// </summary>
        public override DeviceConnectionType CurrentConnection { get; set; }

        /// <summary>
        /// Gets the data of the discovered device.
        /// </summary>
        public override DeviceQueryData DeviceData { get; }

        /// <summary>
        /// Occurs when the status changes; this engine raises none.
        /// </summary>
        public override event EventHandler StatusEvent
        {
            add { }
            remove { }
        }
    }

    /// <summary>
    /// Resolves, installs, post-installs and cleans up the PDUs of an example configuration.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The type ID of the example engine.
        /// </summary>
        public static readonly Guid EngineTypeID = new Guid("2F1C6B7E-5A0D-4E8B-9C3F-1D2E3F405162");

        /// <summary>
        /// The class name that the container resolves to an InstallablePDU.
        /// </summary>
        public const string InstallablePDUClassName = "IXVEVO.PDUObjects.CSI.InstallablePDU, IXVEVO.PDUObjects.CSI";

        /// <summary>
        /// Creates the example configuration: three PDUs of the engine's type, one of them
        /// depending on a PDU that is not installed, and one PDU of another type.
        /// </summary>
        public static InstallerConfig CreateConfiguration()
        {
            return new InstallerConfig
            {
                PDUItems = new List<PDUItem>
                {
                    CreateItem("Driver", EngineTypeID, null,
                        new PDUEngineActionItem { ActionType = "CopyDriverFiles" },
                        new PDUEngineActionItem { ActionType = "CreateUSBPort", Connection = DeviceConnectionType.USB },
                        new PDUEngineActionItem { ActionType = "CreateNetworkPort", Connection = DeviceConnectionType.Network }),
                    CreateItem("StatusMonitor", EngineTypeID, "Driver",
                        new PDUEngineActionItem { ActionType = "RegisterStatusMonitor" }),
                    CreateItem("Toolbar", EngineTypeID, "WebUpdate",
                        new PDUEngineActionItem { ActionType = "InstallToolbar" }),
                    CreateItem("OtherDriver", Guid.NewGuid(), null,
                        new PDUEngineActionItem { ActionType = "CopyOtherDriverFiles" })
                }
            };
        }

        /// <summary>
        /// Creates a PDU item with the given install actions and one uninstall action.
        /// </summary>
        private static PDUItem CreateItem(string name, Guid typeID, string dependsOn, params PDUEngineActionItem[] installActions)
        {
            return new PDUItem
            {
                Name = name,
                PDUTypeID = typeID,
                PDUID = Guid.NewGuid(),
                ClassName = InstallablePDUClassName,
                AssemblyName = "IXVEVO.PDUObjects.CSI",
                DependentUponPDU = dependsOn == null ? null : new List<string> { dependsOn },
                PDUElements = new InstallablePDUElements
                {
                    InstallActions = new List<PDUEngineActionItem>(installActions),
                    UninstallActions = new List<PDUEngineActionItem> { new PDUEngineActionItem { ActionType = "Remove" + name } }
                }
            };
        }

        /// <summary>
        /// Runs the example; exit code 0 when every step succeeds.
        /// </summary>
        public static int Main()
        {
            var logger = new ConsoleLogger();
            InstallerConfig config = CreateConfiguration();
            var provider = new PDUProvider(logger, new TypeNameContainer(), config);
            var engine = new ExampleEngine(logger, config, provider, new ServiceManipulator("Spooler"))
            {
                PDUEngineName = "Example engine",
                PDUTypeID = EngineTypeID,
                ConnectionType = DeviceConnectionType.USB
            };

            var results = new List<ReturnStatusType>();
            results.Add(Report("ActivatePDUsForThisEngine", engine.ActivatePDUsForThisEngine()));
            var resolved = new List<string>();
            foreach (PDU pdu in engine.PDUList)
            {
                resolved.Add(pdu.PDUName);
            }
            Console.WriteLine("Resolved PDUs: " + String.Join(", ", resolved));
            results.Add(Report("Install", engine.Install(null, false)));
            Console.WriteLine("InstalledPDUs: " + String.Join(", ", engine.InstalledPDUs));
            results.Add(Report("PostInstall", engine.PostInstall()));
            results.Add(Report("Cleanup", engine.Cleanup()));
            foreach (InstallablePDU pdu in engine.PDUList)
            {
                Console.WriteLine("Cleanup actions of " + pdu.PDUName + ": " + pdu.CleanupActions.Count);
            }

            return results.TrueForAll(r => r == ReturnStatusType.Success) ? 0 : 1;
        }

        /// <summary>
        /// Prints the result of a step and hands it on.
        /// </summary>
        private static ReturnStatusType Report(string step, ReturnStatusType result)
        {
            Console.WriteLine(step + ": " + result);
            return result;
        }
    }
}
