using System.Collections.Generic;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    ///     Implements PDU functionality.
    ///     May be derived from for specific implementation of this type.
    /// </summary>
    public class InstallablePDU : PDU
    {
        #region Private Members

        /// <summary>
        /// Each list stays null when the configuration gives no actions of that kind, because
        /// PDUEngine.GetActions returns null for a null or empty list. Callers must check for null
        /// before counting or iterating.
        /// </summary>
        private List<PDUEngineActionItem> m_PrepareToInstallActions;
        private List<PDUEngineActionItem> m_InstallActions;
        private List<PDUEngineActionItem> m_PostInstallActions;
        /// <summary>
        /// Setup never fills this list. AddUninstallActionsForCleanup in the engine fills it from
        /// the uninstall actions, and only when it is still null or empty.
        /// </summary>
        private List<PDUEngineActionItem> m_CleanupActions;
        private List<PDUEngineActionItem> m_UninstallActions;
        /// <summary>
        /// Names of the PDUs that must already be in the engine's InstalledPDUs before this one
        /// installs. Null or empty means there are no dependencies.
        /// </summary>
        private List<string> m_DependentUponPDU;

        #endregion Private Members

        #region Properties

        /// <summary>
        ///     Gets or sets the prepare to install actions.
        /// </summary>
        /// <value>
        ///     The prepare to install actions.
        /// </value>
        public List<PDUEngineActionItem> PrepareToInstallActions
        {
            get { return m_PrepareToInstallActions; }
            set { m_PrepareToInstallActions = value; }
        }

        /// <summary>
        ///     Gets or sets the install actions.
        /// </summary>
        /// <value>
        ///     The install actions.
        /// </value>
        public List<PDUEngineActionItem> InstallActions
        {
            get { return m_InstallActions; }
            set { m_InstallActions = value; }
        }

        /// <summary>
        ///     Gets or sets the post install actions.
        /// </summary>
        /// <value>
        ///     The post install actions.
        /// </value>
        public List<PDUEngineActionItem> PostInstallActions
        {
            get { return m_PostInstallActions; }
            set { m_PostInstallActions = value; }
        }

        /// <summary>
        ///     Gets or sets the cleanup actions.
        /// </summary>
        /// <value>
        ///     The cleanup actions.
        /// </value>
        public List<PDUEngineActionItem> CleanupActions
        {
            get { return m_CleanupActions; }
            set { m_CleanupActions = value; }
        }

        /// <summary>
        ///     Gets or sets the uninstall actions.
        /// </summary>
        /// <value>
        ///     The uninstall actions.
        /// </value>
        public List<PDUEngineActionItem> UninstallActions
        {
            get { return m_UninstallActions; }
            set { m_UninstallActions = value; }
        }

        /// <summary>
        ///     Gets or sets the dependent upon PDU.
        /// </summary>
        /// <value>
        ///     The name of the dependent upon PDU.
        /// </value>
        public override List<string> DependentUponPDU
        {
            get { return m_DependentUponPDU; }
            set { m_DependentUponPDU = value; }
        }

        #endregion Properties

        /// <summary>
        ///     Sets up this PDU.
        /// </summary>
        public override void Setup(PDUEngine pduEngine, PDUItem pduItem)
        {
            // Copies the configuration item field by field. PDUVersion and TypeOfFeature are not
            // copied and keep their defaults.
            PDUName = pduItem.Name;
            LocalizedName = pduItem.NameLoc;
            LocalizationKey = pduItem.LocalizationKey;
            PDUTypeID = pduItem.PDUTypeID;
            PDUID = pduItem.PDUID;
            PDUDataPath = pduItem.PDUDataPath;
            DateCode = pduItem.DateCode;
            IsCustomerVisibleAtInstall = pduItem.IsCustomerVisibleAtInstall;
            IsCustomerVisiblePostInstall = pduItem.IsCustomerVisiblePostInstall;
            IsCritical = pduItem.IsCritical;
            IsSelected = pduItem.IsSelected;
            IsIndividuallySelectable = pduItem.IsIndividuallySelectable;
            IsInternetComponent = pduItem.IsInternetComponent;
            IsToolbar = pduItem.IsToolbar;

            // The list is shared with the configuration item, not copied, so later changes to
            // either one show in both.
            DependentUponPDU = pduItem.DependentUponPDU;

            //populate the actions list for each type: 
            var pduActions = (InstallablePDUElements)pduItem.PDUElements;
            // With no elements, every action list stays null instead of empty.
            if (pduActions != null)
            {
                // CleanupActions is not read from the configuration here; it is only built later
                // from UninstallActions.
                PrepareToInstallActions = pduEngine.GetActions(pduActions.PrepareToInstallActions);
                InstallActions = pduEngine.GetActions(pduActions.InstallActions);
                UninstallActions = pduEngine.GetActions(pduActions.UninstallActions);
                PostInstallActions = pduEngine.GetActions(pduActions.PostInstallActions);
            }
        }
    }
}
