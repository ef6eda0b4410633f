using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;
using IXVEVO.PDUObjects.CSI.Example;

namespace IXVEVO.PDUObjects.CSI.Tests
{
    /// <summary>
    /// The example's engine, joined to a provider over the given configuration as a caller joins
    /// them, with its protected rules made reachable.
    /// </summary>
    public class TestEngine : ExampleEngine
    {
        /// <summary>
        /// Initializes a new instance of the TestEngine class of the example's type ID.
        /// </summary>
        public TestEngine(IInstallerConfig config, IServiceManipulator serviceManipulator = null)
            : base(new ConsoleLogger(), config, new PDUProvider(new ConsoleLogger(), new TypeNameContainer(), config), serviceManipulator)
        {
            PDUTypeID = Program.EngineTypeID;
        }

        /// <summary>
        /// Calls ShouldActionBeProcessed.
        /// </summary>
        public bool ShouldProcess(PDUEngineActionItem action)
        {
            return ShouldActionBeProcessed(action);
        }

        /// <summary>
        /// Calls AddUninstallActionsForCleanup.
        /// </summary>
        public void AddCleanup(InstallablePDU pdu)
        {
            AddUninstallActionsForCleanup(pdu);
        }

        /// <summary>
        /// Calls DependenciesAreMet.
        /// </summary>
        public bool AreDependenciesMet(InstallablePDU pdu)
        {
            return DependenciesAreMet(pdu);
        }

        /// <summary>
        /// Calls HandleTestAction.
        /// </summary>
        public ReturnStatusType TestAction(string command)
        {
            return HandleTestAction(command);
        }

        /// <summary>
        /// Calls HandleServiceAction.
        /// </summary>
        public ReturnStatusType ServiceAction(string serviceName, string serviceCommand)
        {
            return HandleServiceAction(serviceName, serviceCommand);
        }

        /// <summary>
        /// Creates a configuration item of the example's engine type that resolves to an InstallablePDU.
        /// </summary>
        public static PDUItem Item(string name, InstallablePDUElements elements = null)
        {
            return new PDUItem
            {
                Name = name,
                PDUTypeID = Program.EngineTypeID,
                ClassName = Program.InstallablePDUClassName,
                PDUElements = elements
            };
        }

        /// <summary>
        /// Creates a configuration that holds the given items.
        /// </summary>
        public static InstallerConfig Config(params PDUItem[] items)
        {
            return new InstallerConfig { PDUItems = new List<PDUItem>(items) };
        }
    }

    /// <summary>
    /// A service manipulator that records its calls and gives a set answer, or throws.
    /// </summary>
    public class RecordingServiceManipulator : IServiceManipulator
    {
        /// <summary>
        /// Gets or sets the answer to each call.
        /// </summary>
        public bool Answer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether each call throws.
        /// </summary>
        public bool Throws { get; set; }

        /// <summary>
        /// Gets the calls, as method name and service name.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// Records a restart.
        /// </summary>
        public bool RestartService(string serviceName, int timeout, int retries)
        {
            return Record("RestartService " + serviceName);
        }

        /// <summary>
        /// Records a check that the service runs.
        /// </summary>
        public bool MakeSureServiceIsRunning(string serviceName, int timeout, int retries)
        {
            return Record("MakeSureServiceIsRunning " + serviceName);
        }

        /// <summary>
        /// Records a call and answers it.
        /// </summary>
        private bool Record(string call)
        {
            Calls.Add(call);
            if (Throws)
            {
                throw new InvalidOperationException("service manager unavailable");
            }
            return Answer;
        }
    }
}
