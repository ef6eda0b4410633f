using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;
using IXVEVO.InstallConfig.CSI;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// Interface to be implemented by that will implement the provider
    /// functionality that is required to aggregate and retrieve the appropriate build/platform
    /// specific PDU.
    /// </summary>
    /// <remarks/>
    public interface IPDUProvider
    {
        /// <summary>
        /// Resolves all PDUs in the config file based on build and platform
        /// and loads them into the PDU List.
        /// </summary>
        /// <returns/>
        /// <remarks/>
        ReturnStatusType ResolveAll(PDUEngine pduEngine, ref List<PDU> pduList);
    }
}
