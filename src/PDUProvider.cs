using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    ///     Implements the functionality to aggregate and retrieve the appropriate build/platform
    ///     specific PDU based on PDU type.
    /// </summary>
    public class PDUProvider : IPDUProvider
    {
        #region Private Members

        private ILogger m_logger;

        private IDIContainer m_diContainer;
        private IInstallerConfig m_installerConfig;

        #endregion Private Members

        /// <summary>
        /// Initializes a new instance of the PDUProvider class.
        /// </summary>
        /// <param name="logger">The trace logger.</param>
        /// <param name="container">DI container.</param>
        /// <param name="installerConfig">The installer configuration.</param>
        public PDUProvider(ILogger logger, IDIContainer container, IInstallerConfig installerConfig)
        {
            m_logger = logger;
            m_diContainer = container;
            m_installerConfig = installerConfig;
        }

        /// <summary>
        /// Resolves the PDU/component from the platform-specific configuration file.
        /// </summary>
        /// <param name="pduEngine">The PDU engine.</param>
        /// <param name="pduList">The PDU list.</param>
        /// <returns/>
        public ReturnStatusType ResolveAll(PDUEngine pduEngine, ref List<PDU> pduList)
        {
            ReturnStatusType returnValue = ReturnStatusType.Warning;

            // Always given a new list first, so the caller gets an empty list even on Warning or
            // Fail.
            pduList = new List<PDU>();

            // A null configuration returns Warning with an empty list.
            if (m_installerConfig != null)
            {
                if (m_installerConfig.PDUItems != null)
                {
                    foreach (PDUItem pduItem in m_installerConfig.PDUItems)
                    {
                        if (pduItem == null)
                            continue;

                        try
                        {
                            // Only items whose type ID matches the engine's are used; the others
                            // are skipped quietly.
                            if (pduItem.PDUTypeID.Equals(pduEngine.PDUTypeID))
                            {
                                //create instance of class to load from injector.resolve
                                InstallablePDU pdu = m_diContainer.Resolve<InstallablePDU>(pduItem.ClassName);

                                pdu.Setup(pduEngine, pduItem);
                                pduList.Add(pdu);
                                // Success once at least one PDU matches; if none match, the result
                                // stays Warning.
                                returnValue = ReturnStatusType.Success;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_logger.LogError("Error on Loading PDU assembly: " + pduItem.PDUTypeID, LogCat.PDU);
                            m_logger.LogError("   Make sure the assembly " + pduItem.AssemblyName + " is in the bin directory.", LogCat.PDU);
                            m_logger.LogError("   Exception caught while initializing of the PDU: " + pduItem.ClassName, LogCat.PDU);
                            m_logger.LogError(ex, LogCat.PDU);
                            // The first failing item stops the loop. PDUs added before it stay in
                            // pduList, but the result is Fail.
                            return ReturnStatusType.Fail;
                        }
                    }
                }
                else
                {
                    // A missing item list throws instead of returning Fail, unlike the other error
                    // paths here.
                    throw new ApplicationException("null pduItem.");
                }
            }

            return returnValue;
        }
    }
}
