/*
 * Checks the install engine's rules through a TestEngine built over the example configuration or
 * over none: which PDUs an install runs and records, when one action is processed, how cleanup
 * lists are filled, how dependencies are compared, and how test and service commands are handled.
 * Service calls go to a RecordingServiceManipulator whose Answer sets each call's result and whose
 * Calls records each call as a method name and a service name.
 */
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;
using IXVEVO.PDUObjects.CSI.Example;
using Xunit;

namespace IXVEVO.PDUObjects.CSI.Tests
{
    /// <summary>
    /// The rules that an install runs on.
    /// </summary>
    public class InstallPDUEngineTests
    {
        [Fact]
        public void Install_RunsOnlyThePDUsWhoseDependenciesAreInstalled()
        {
            var engine = new TestEngine(Program.CreateConfiguration()) { ConnectionType = DeviceConnectionType.USB };
            engine.ActivatePDUsForThisEngine();

            Assert.Equal(ReturnStatusType.Success, engine.Install(null, false));
            // OtherDriver has another type ID and Toolbar depends on WebUpdate, which is never
            // installed. StatusMonitor passes only because Driver is listed first and entered
            // InstalledPDUs earlier in the same loop.
            Assert.Equal(new[] { "Driver", "StatusMonitor" }, engine.InstalledPDUs);
        }

        /// <summary>
        /// The columns are action connection, reconnect, wireless reconfig, HW-first, skip on
        /// reconnect, skip on HW-first and expected result, for an engine connected by USB. A
        /// Network action is refused and an Unknown one runs. A wireless reconfig skips a
        /// SkipOnReconnect action just as a reconnect does. The last row expects a SkipOnHWFirst
        /// action to run on a HW-first setup when that setup is also a reconnect.
        /// </summary>
        [Theory]
        [InlineData(DeviceConnectionType.USB, false, false, false, false, false, true)]
        [InlineData(DeviceConnectionType.Network, false, false, false, false, false, false)]
        [InlineData(DeviceConnectionType.Unknown, false, false, false, false, false, true)]
        [InlineData(DeviceConnectionType.USB, true, false, false, true, false, false)]
        [InlineData(DeviceConnectionType.USB, false, true, false, true, false, false)]
        [InlineData(DeviceConnectionType.USB, false, false, true, false, true, false)]
        [InlineData(DeviceConnectionType.USB, true, false, true, false, true, true)]
        public void ShouldActionBeProcessed_FollowsConnectionReconnectAndHWFirst(
            DeviceConnectionType actionConnection, bool reconnect, bool wirelessReconfig, bool hwFirst,
            bool skipOnReconnect, bool skipOnHWFirst, bool expected)
        {
            var engine = new TestEngine(null)
            {
                ConnectionType = DeviceConnectionType.USB,
                IsReConnect = reconnect,
                IsWirelessReConfig = wirelessReconfig,
                IsHWFirst = hwFirst
            };
            var action = new PDUEngineActionItem
            {
                ActionType = "Copy",
                Connection = actionConnection,
                SkipOnReconnect = skipOnReconnect,
                SkipOnHWFirst = skipOnHWFirst
            };

            Assert.Equal(expected, engine.ShouldProcess(action));
        }

        [Fact]
        public void AddUninstallActionsForCleanup_FillsEmptyCleanupAndKeepsExistingOnes()
        {
            var engine = new TestEngine(null);
            var uninstall = new List<PDUEngineActionItem> { new PDUEngineActionItem { ActionType = "Remove" } };
            var empty = new InstallablePDU { UninstallActions = uninstall, CleanupActions = new List<PDUEngineActionItem>() };
            var existing = new List<PDUEngineActionItem> { new PDUEngineActionItem { ActionType = "Tidy" } };
            var filled = new InstallablePDU { UninstallActions = uninstall, CleanupActions = existing };

            engine.AddCleanup(empty);
            engine.AddCleanup(filled);

            // An empty cleanup list is replaced by a copy of the uninstall list, equal item for
            // item but not the same list. A non-empty list is kept as the same instance and is not
            // extended.
            Assert.Equal(uninstall, empty.CleanupActions);
            Assert.NotSame(uninstall, empty.CleanupActions);
            Assert.Same(existing, filled.CleanupActions);
            Assert.Equal("Tidy", Assert.Single(filled.CleanupActions).ActionType);
        }

        [Fact]
        public void DependenciesAreMet_ComparesAgainstInstalledPDUs()
        {
            var engine = new TestEngine(null);
            engine.InstalledPDUs.Add("Driver");

            // A PDU without a dependency list counts as met. Names are compared case-sensitively,
            // so "driver" counts as missing even though "Driver" is installed, and that one
            // missing name fails the whole check.
            Assert.True(engine.AreDependenciesMet(new InstallablePDU()));
            Assert.True(engine.AreDependenciesMet(new InstallablePDU { DependentUponPDU = new List<string> { "Driver" } }));
            Assert.False(engine.AreDependenciesMet(new InstallablePDU { DependentUponPDU = new List<string> { "Driver", "driver" } }));
        }

        [Fact]
        public void HandleTestAction_PausesOrAcceptsAnUnknownCommand()
        {
            var engine = new TestEngine(null);

            // A pause command and an unknown command both return Success.
            Assert.Equal(ReturnStatusType.Success, engine.TestAction("pause500"));
            Assert.Equal(ReturnStatusType.Success, engine.TestAction("Explode"));
        }

        [Fact]
        public void PostInstall_RestartsTheSpoolerThroughTheServiceManipulator()
        {
            var manipulator = new RecordingServiceManipulator { Answer = true };
            var engine = new TestEngine(null, manipulator);

            Assert.Equal(ReturnStatusType.Success, engine.PostInstall());
            Assert.Equal(new[] { "RestartService Spooler" }, manipulator.Calls);
        }

        [Fact]
        public void HandleServiceAction_Commands()
        {
            var manipulator = new RecordingServiceManipulator { Answer = false };
            var engine = new TestEngine(null, manipulator);

            // The call list at the end shows that an empty service name, a null command, a
            // lower-case nop and the unknown StopService never reach the manipulator. The
            // lower-case restartservice does reach it, so commands match regardless of case, and
            // the manipulator's false answer comes back as Fail.
            Assert.Equal(ReturnStatusType.Fail, engine.ServiceAction("", "NOP"));
            Assert.Equal(ReturnStatusType.Fail, engine.ServiceAction("Spooler", null));
            Assert.Equal(ReturnStatusType.Success, engine.ServiceAction("Spooler", "nop"));
            Assert.Equal(ReturnStatusType.Fail, engine.ServiceAction("Spooler", "restartservice"));
            Assert.Equal(ReturnStatusType.Fail, engine.ServiceAction("Spooler", "StopService"));
            manipulator.Answer = true;
            Assert.Equal(ReturnStatusType.Success, engine.ServiceAction("Fax", "MakeSureServiceIsRunning"));
            Assert.Equal(new[] { "RestartService Spooler", "MakeSureServiceIsRunning Fax" }, manipulator.Calls);
        }

        [Fact]
        public void HandleServiceAction_ManipulatorThatThrows_Fails()
        {
            var engine = new TestEngine(null, new RecordingServiceManipulator { Throws = true });

            Assert.Equal(ReturnStatusType.Fail, engine.ServiceAction("Spooler", "RestartService"));
        }
    }
}
