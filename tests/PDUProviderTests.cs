/*
 * Checks how PDUProvider turns configuration items into PDUs and how an engine activates them,
 * using the example's console logger and name-based container, so each ClassName must be an
 * assembly-qualified name that Type.GetType can load. Resolution keeps only the items of the
 * engine's type, in configuration order, and stops at the first class that cannot be created.
 * InstallablePDU.Setup copies an item's fields and action lists onto the PDU.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;
using IXVEVO.PDUObjects.CSI.Example;
using Xunit;

namespace IXVEVO.PDUObjects.CSI.Tests
{
    /// <summary>
    /// Resolving, activating and setting up PDUs from the configuration.
    /// </summary>
    public class PDUProviderTests
    {
        /// <summary>
        /// Resolves a configuration through a provider with the example's container.
        /// </summary>
        private static ReturnStatusType Resolve(InstallerConfig config, out List<PDU> pduList)
        {
            var provider = new PDUProvider(new ConsoleLogger(), new TypeNameContainer(), config);
            // The list starts out null and ResolveAll fills it through the ref parameter. The
            // tests show it comes back as a list even when nothing resolves: empty, not null.
            pduList = null;
            return provider.ResolveAll(new TestEngine(config), ref pduList);
        }

        [Fact]
        public void ResolveAll_ResolvesAndSetsUpOnlyTheEngineTypeItems()
        {
            ReturnStatusType result = Resolve(Program.CreateConfiguration(), out List<PDU> pduList);

            Assert.Equal(ReturnStatusType.Success, result);
            // OtherDriver carries a fresh type ID and is left out; the other three keep their
            // configured order.
            Assert.Equal(new[] { "Driver", "StatusMonitor", "Toolbar" }, pduList.Select(p => p.PDUName));
            Assert.All(pduList, p => Assert.IsType<InstallablePDU>(p));
            // All three of Driver's install actions are kept, the Network one included, so
            // connection filtering is not done at resolve time.
            Assert.Equal(3, ((InstallablePDU)pduList[0]).InstallActions.Count);
        }

        [Fact]
        public void ResolveAll_WithNothingToResolve_ReturnsWarningAndAnEmptyList()
        {
            PDUItem otherType = TestEngine.Item("Other");
            otherType.PDUTypeID = Guid.NewGuid();

            Assert.Equal(ReturnStatusType.Warning, Resolve(TestEngine.Config(otherType), out List<PDU> noMatch));
            Assert.Empty(noMatch);
            // A null configuration gives Warning, while a configuration whose PDUItems is null
            // throws, as the next test shows.
            Assert.Equal(ReturnStatusType.Warning, Resolve(null, out List<PDU> noConfig));
            Assert.Empty(noConfig);
        }

        [Fact]
        public void ResolveAll_ClassNameThatDoesNotResolve_FailsAndKeepsThePDUsBeforeIt()
        {
            PDUItem broken = TestEngine.Item("Broken");
            broken.ClassName = "IXVEVO.PDUObjects.CSI.NoSuchPDU, IXVEVO.PDUObjects.CSI";

            ReturnStatusType result = Resolve(TestEngine.Config(TestEngine.Item("First"), broken, TestEngine.Item("Last")), out List<PDU> pduList);

            // The container throws for the missing type, so resolution stops there with Fail.
            // First stays in the list and Last is never added.
            Assert.Equal(ReturnStatusType.Fail, result);
            Assert.Equal(new[] { "First" }, pduList.Select(p => p.PDUName));
        }

        [Fact]
        public void ResolveAll_NullPDUItems_Throws()
        {
            Assert.Throws<ApplicationException>(() => Resolve(new InstallerConfig(), out _));
        }

        [Fact]
        public void ActivatePDUsForThisEngine_Success_InitializesTheList()
        {
            var engine = new TestEngine(Program.CreateConfiguration());

            Assert.Equal(ReturnStatusType.Success, engine.ActivatePDUsForThisEngine());
            Assert.True(engine.IsPDUListInitialized);
            Assert.Equal(3, engine.PDUList.Count);
        }

        [Fact]
        public void ActivatePDUsForThisEngine_WarningAndFail()
        {
            var noPDUs = new TestEngine(TestEngine.Config());
            // A configuration without items still yields Success, yet the list is not marked
            // initialized. Below, a class name without an assembly cannot be loaded, which yields
            // Fail and also leaves the list uninitialized.
            Assert.Equal(ReturnStatusType.Success, noPDUs.ActivatePDUsForThisEngine());
            Assert.False(noPDUs.IsPDUListInitialized);

            PDUItem broken = TestEngine.Item("Broken");
            broken.ClassName = "NoSuchPDU";
            var failing = new TestEngine(TestEngine.Config(broken));
            Assert.Equal(ReturnStatusType.Fail, failing.ActivatePDUsForThisEngine());
            Assert.False(failing.IsPDUListInitialized);
        }

        [Fact]
        public void Setup_CopiesTheItemAndItsActionLists()
        {
            var install = new PDUEngineActionItem { ActionType = "Copy" };
            var uninstall = new PDUEngineActionItem { ActionType = "Remove" };
            PDUItem item = TestEngine.Item("Driver", new InstallablePDUElements
            {
                PrepareToInstallActions = new List<PDUEngineActionItem>(),
                InstallActions = new List<PDUEngineActionItem> { install },
                UninstallActions = new List<PDUEngineActionItem> { uninstall }
            });
            item.NameLoc = "Pilote";
            item.PDUID = Guid.NewGuid();
            item.IsCritical = true;
            item.IsToolbar = true;
            item.DependentUponPDU = new List<string> { "Core" };
            var pdu = new InstallablePDU();

            pdu.Setup(new TestEngine(null), item);

            Assert.Equal("Driver", pdu.PDUName);
            Assert.Equal("Pilote", pdu.LocalizedName);
            Assert.Equal(item.PDUTypeID, pdu.PDUTypeID);
            Assert.Equal(item.PDUID, pdu.PDUID);
            Assert.True(pdu.IsCritical);
            Assert.True(pdu.IsToolbar);
            // NameLoc becomes LocalizedName. The dependency list and each action item are shared
            // with the configuration item rather than copied.
            Assert.Same(item.DependentUponPDU, pdu.DependentUponPDU);
            Assert.Same(install, Assert.Single(pdu.InstallActions));
            Assert.Same(uninstall, Assert.Single(pdu.UninstallActions));
            // Setup leaves the prepare-to-install, post-install and cleanup lists null, even
            // though the item carries an empty prepare-to-install list.
            Assert.Null(pdu.PrepareToInstallActions);
            Assert.Null(pdu.PostInstallActions);
            Assert.Null(pdu.CleanupActions);
        }
    }
}
