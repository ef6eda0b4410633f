using System;
using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    ///     Abstract PDU class to be implemented by all PDU types.
    /// </summary>
    /// <remarks/>
    public abstract class PDU
    {
        /// <summary>
        /// Plain backing fields with no validation; every value is copied in from the configuration
        /// item by InstallablePDU.Setup and stays at its default until then.
        /// </summary>
        private string m_PDUName;
        private Guid m_PDUID;
        private Guid m_PDUTypeID;
        private string m_LocalizedName;
        private string m_LocalizationKey;
        /// <summary>
        /// Left at the enum's default value, because Setup copies no feature type from the
        /// configuration item.
        /// </summary>
        private FeatureType m_TypeOfFeature;
        private bool m_IsCustomerVisibleAtInstall;
        private bool m_IsCustomerVisiblePostInstall;
        private bool m_IsCritical;
        private bool m_IsSelected;
        private bool m_IsIndividuallySelectable;
        private bool m_IsInternetComponent;
        private string m_PDUDataPath;
        private string m_DateCode;
        /// <summary>
        /// Setup copies no version from the configuration item, so this stays null unless a caller
        /// sets it.
        /// </summary>
        private string m_PDUVersion;
        private bool m_IsToolbar;

        /// <summary>
        ///     Sets up this PDU.
        /// </summary>
        public abstract void Setup(PDUEngine pduEngine, PDUItem pduItem);

        /// <summary>
        ///     Gets the dependent upon pdu.
        /// </summary>
        /// <value>
        ///     The name of the dependent upon pdu.
        /// </value>
        public abstract List<string> DependentUponPDU { get; set; }

        /// <summary>
        ///     Gets the name of the PDU.
        /// </summary>
        /// <value>
        ///     The name of the PDU.
        /// </value>
        public string PDUName
        {
            // Config name of this PDU. DependenciesAreMet in the engine compares the names in
            // DependentUponPDU against the engine's InstalledPDUs with an exact, case-sensitive
            // string match.
            get { return m_PDUName; }
            set { m_PDUName = value; }
        }

        /// <summary>
        ///     Gets the PDU identifier.
        /// </summary>
        /// <value>
        ///     The PDU identifier.
        /// </value>
        public Guid PDUID
        {
            get { return m_PDUID; }
            set { m_PDUID = value; }
        }

        /// <summary>
        ///     Gets the PDU type identifier.
        /// </summary>
        /// <value>
        ///     The PDU type identifier.
        /// </value>
        public Guid PDUTypeID
        {
            // Must equal the owning engine's PDUTypeID; PDUProvider.ResolveAll only builds PDUs
            // whose configured type ID matches the engine's.
            get { return m_PDUTypeID; }
            set { m_PDUTypeID = value; }
        }

        /// <summary>
        ///     Gets the name of the localized.
        /// </summary>
        /// <value>
        ///     The name of the localized.
        /// </value>
        public string LocalizedName
        {
            get { return m_LocalizedName; }
            set { m_LocalizedName = value; }
        }

        /// <summary>
        ///     Gets the localization key.
        /// </summary>
        /// <value>
        ///     The localization key.
        /// </value>
        public string LocalizationKey
        {
            get { return m_LocalizationKey; }
            set { m_LocalizationKey = value; }
        }

        /// <summary>
        ///     Gets the type of the feature.
        /// </summary>
        /// <value>
        ///     The type of the feature.
        /// </value>
        public FeatureType TypeOfFeature
        {
            get { return m_TypeOfFeature; }
            set { m_TypeOfFeature = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is customer visible at install.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this instance is customer visible at install; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomerVisibleAtInstall
        {
            get { return m_IsCustomerVisibleAtInstall; }
            set { m_IsCustomerVisibleAtInstall = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is customer visible post install.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this instance is customer visible post install; otherwise, <c>false</c>.
        /// </value>
        public bool IsCustomerVisiblePostInstall
        {
            get { return m_IsCustomerVisiblePostInstall; }
            set { m_IsCustomerVisiblePostInstall = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is critical.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this instance is critical; otherwise, <c>false</c>.
        /// </value>
        public bool IsCritical
        {
            get { return m_IsCritical; }
            set { m_IsCritical = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            // Starts from the configuration value and can be changed later through the setter.
            get { return m_IsSelected; }
            set { m_IsSelected = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is individually selectable.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this instance is individually selectable; otherwise, <c>false</c>.
        /// </value>
        public bool IsIndividuallySelectable
        {
            get { return m_IsIndividuallySelectable; }
            set { m_IsIndividuallySelectable = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this instance is an internet component.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this instance is an internet component; otherwise, <c>false</c>.
        /// </value>
        public bool IsInternetComponent
        {
            get { return m_IsInternetComponent; }
            set { m_IsInternetComponent = value; }
        }

        /// <summary>
        ///     Gets or sets the PDU data path.
        /// </summary>
        /// <value>
        ///     The PDU data path.
        /// </value>
        public string PDUDataPath
        {
            get { return m_PDUDataPath; }
            set { m_PDUDataPath = value; }
        }

        /// <summary>
        ///     Gets or sets the date code.
        /// </summary>
        /// <value>
        ///     The date code.
        /// </value>
        public string DateCode
        {
            get { return m_DateCode; }
            set { m_DateCode = value; }
        }

        /// <summary>
        ///     Gets or sets the PDU version.
        /// </summary>
        /// <value>
        ///     The PDU version.
        /// </value>
        public string PDUVersion
        {
            get { return m_PDUVersion; }
            set { m_PDUVersion = value; }
        }

        /// <summary>
        ///     Gets a value indicating whether this is a toolbar.
        /// </summary>
        /// <value>
        ///     <c>True</c> if this PDU is a toolbar; otherwise, <c>false</c>.
        /// </value>
        public bool IsToolbar
        {
            // The engine has a matching IncludeToolbar switch that decides whether a toolbar PDU
            // is installed.
            get { return m_IsToolbar; }
            set { m_IsToolbar = value; }
        }
    }
}
