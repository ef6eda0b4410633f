using System;
using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.InstallConfig.CSI
{
    /// <summary>
    /// The installer configuration.
    /// </summary>
    public interface IInstallerConfig
    {
        /// <summary>
        /// Gets the configured PDUs.
        /// </summary>
        List<PDUItem> PDUItems { get; }
    }

    /// <summary>
    /// The configuration of one PDU.
    /// </summary>
    public class PDUItem
    {
        /// <summary>
        /// Gets or sets the name of the PDU.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the localized name.
        /// </summary>
        public string NameLoc { get; set; }

        /// <summary>
        /// Gets or sets the localization key.
        /// </summary>
        public string LocalizationKey { get; set; }

        /// <summary>
        /// Gets or sets the PDU data path.
        /// </summary>
        public string PDUDataPath { get; set; }

        /// <summary>
        /// Gets or sets the date code.
        /// </summary>
        public string DateCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the class that the DI container creates for this PDU.
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// Gets or sets the name of the assembly that holds the class.
        /// </summary>
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the type ID of the engine that the PDU belongs to.
        /// </summary>
        public Guid PDUTypeID { get; set; }

        /// <summary>
        /// Gets or sets the PDU identifier.
        /// </summary>
        public Guid PDUID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is customer visible at install.
        /// </summary>
        public bool IsCustomerVisibleAtInstall { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is customer visible post install.
        /// </summary>
        public bool IsCustomerVisiblePostInstall { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is critical.
        /// </summary>
        public bool IsCritical { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is selected.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is individually selectable.
        /// </summary>
        public bool IsIndividuallySelectable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is an internet component.
        /// </summary>
        public bool IsInternetComponent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the PDU is a toolbar.
        /// </summary>
        public bool IsToolbar { get; set; }

        /// <summary>
        /// Gets or sets the names of the PDUs that this one depends upon.
        /// </summary>
        public List<string> DependentUponPDU { get; set; }

        /// <summary>
        /// Gets or sets the elements of the PDU; an InstallablePDUElements for an installable PDU.
        /// </summary>
        public object PDUElements { get; set; }
    }

    /// <summary>
    /// The action lists of an installable PDU.
    /// </summary>
    public class InstallablePDUElements
    {
        /// <summary>
        /// Gets or sets the prepare to install actions.
        /// </summary>
        public List<PDUEngineActionItem> PrepareToInstallActions { get; set; }

        /// <summary>
        /// Gets or sets the install actions.
        /// </summary>
        public List<PDUEngineActionItem> InstallActions { get; set; }

        /// <summary>
        /// Gets or sets the uninstall actions.
        /// </summary>
        public List<PDUEngineActionItem> UninstallActions { get; set; }

        /// <summary>
        /// Gets or sets the post install actions.
        /// </summary>
        public List<PDUEngineActionItem> PostInstallActions { get; set; }
    }

    /// <summary>
    /// One action that an engine runs for a PDU.
    /// </summary>
    public class PDUEngineActionItem
    {
        /// <summary>
        /// Gets or sets the type of the action.
        /// </summary>
        public string ActionType { get; set; }

        /// <summary>
        /// Gets or sets the connection the action runs for; Unknown for any.
        /// </summary>
        public DeviceConnectionType Connection { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the action is skipped on a reconnect.
        /// </summary>
        public bool SkipOnReconnect { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the action is skipped on a HW-first setup.
        /// </summary>
        public bool SkipOnHWFirst { get; set; }
    }
}
