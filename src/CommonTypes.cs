namespace IXVEVO.CommonTypes.CSI
{
    /// <summary>
    /// The result of a provider, engine or action call.
    /// </summary>
    public enum ReturnStatusType
    {
        /// <summary>
        /// The call did what it was asked.
        /// </summary>
        Success,

        /// <summary>
        /// The call ended without doing anything wrong, but found nothing to do.
        /// </summary>
        Warning,

        /// <summary>
        /// The call failed.
        /// </summary>
        Fail,

        /// <summary>
        /// The action was not carried out.
        /// </summary>
        ActionNotPerformed
    }

    /// <summary>
    /// How the printer is connected. An action for Unknown runs on any connection.
    /// </summary>
    public enum DeviceConnectionType
    {
        /// <summary>
        /// No particular connection.
        /// </summary>
        Unknown,

        /// <summary>
        /// A printer on a USB port.
        /// </summary>
        USB,

        /// <summary>
        /// A printer on the network.
        /// </summary>
        Network
    }

    /// <summary>
    /// The kind of feature that a PDU provides.
    /// </summary>
    public enum FeatureType
    {
    }

    /// <summary>
    /// The network port of a printer to install.
    /// </summary>
    public class Installer_NetworkPrinterPort
    {
    }

    /// <summary>
    /// A network printer to install.
    /// </summary>
    public class Installer_NetworkPrinter
    {
    }

    /// <summary>
    /// The data of a discovered, connected device.
    /// </summary>
    public class DeviceQueryData
    {
    }
}
