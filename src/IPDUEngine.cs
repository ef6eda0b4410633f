using System;
using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// Interface to be implemented by all PDU Engines.
    /// </summary>
    /// <remarks/>
    public interface IPDUEngine
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is PDU list initialized.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is PDU list initialized; otherwise, <c>false</c>.
        /// </value>
        /// <remarks/>
        bool IsPDUListInitialized { get; }

        /// <summary>
        /// Gets or sets the name of the PDU engine.
        /// </summary>
        /// <value>The name of the PDU engine.</value>
        /// <remarks/>
        string PDUEngineName { get; set; }

        /// <summary>
        /// Gets or sets the PDU type id.
        /// This is a Guid which uniquely identifies a driver.  Example: Documaster driver = {07A1D3D0-A2B9-4BA8-8076-46FFFD442F89}.
        /// </summary>
        /// <value>The PDU type id.</value>
        /// <remarks/>
        Guid PDUTypeID { get; set; }
        
        /// <summary>
        /// Gets or sets the date code of the implemented PDU Engine.
        /// </summary>
        /// <value>
        /// The date code.
        /// </value>
        /// <remarks/>
        string DateCode { get; set; }

        /// <summary>
        /// Gets the PDU list.
        /// </summary>
        /// <value>The PDU list.</value>
        /// <remarks/>
        List<PDU> PDUList { get; }

        /// <summary>
        /// Gets the print driver model name.
        /// </summary>
        /// <value>The print driver model name.</value>
        /// <remarks/>
        string PrintDriverModelName { get; }

        /// <summary>
        /// Gets the name of the printer friendly.
        /// </summary>
        /// <value>The name of the printer friendly.</value>
        /// <remarks/>
        string PrinterFriendlyName { get; set; }

        /// <summary>
        /// Gets the number of steps for PrepareToInstall.
        /// </summary>
        /// <value>The number of steps for PrepareToInstall.</value>
        /// <remarks/>
        int NumStepsPrepareToInstall { get; }

        /// <summary>
        /// Gets the number of steps for Install.
        /// </summary>
        /// <value>The number of steps for Install.</value>
        /// <remarks/>
        int NumStepsInstall { get; }

        /// <summary>
        /// Gets the number of steps for Cleanup.
        /// </summary>
        /// <value>The number of steps for Cleanup.</value>
        /// <remarks/>
        int NumStepsCleanup { get; }

        /// <summary>
        /// Gets the number of steps for Uninstall.
        /// </summary>
        /// <value>The number of steps for Uninstall.</value>
        /// <remarks/>
        int NumStepsUninstall { get; }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Initializes all PDUs for this PDU Engine.
        /// </summary>
        /// <returns></returns>
        /// <remarks/>
        ReturnStatusType ActivatePDUsForThisEngine();

        /// <summary>
        /// Declared in the Methods region but is a property. It decides whether toolbar PDUs should
        /// be installed.
        /// </summary>
        bool IncludeToolbar { get; set; }

        /// <summary>
        /// Names of the PDUs installed so far. Dependency checks compare against these with exact
        /// string matches, so a PDU is only installed once the PDUs it depends on have been added
        /// here.
        /// </summary>
        List<string> InstalledPDUs { get; set; }

        #endregion Methods
    }
}
