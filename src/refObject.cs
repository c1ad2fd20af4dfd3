using System.Configuration;
using com.gtek.modbus.util;

namespace LMView
{
    /// <summary>
    /// The objects that every device class shares: the link to the logger, the batch
    /// configuration read from it and the main window.
    /// </summary>
    public class refObject
    {
        public static modbus objModbus;
        public static BatchConfiguration objBatchConfiguration;
        public static LMView lmView;

        /// <summary>
        /// Makes a new link to the logger named by LOGGER_HOST and LOGGER_PORT in App.config. Nothing
        /// is sent yet, so this never fails when no logger answers.
        /// </summary>
        public void setObject()
        {
            if (objModbus != null)
                objModbus.closeCommPort();
            objModbus = new modbus(ConfigurationManager.AppSettings["LOGGER_HOST"] ?? "127.0.0.1",
                int.Parse(ConfigurationManager.AppSettings["LOGGER_PORT"] ?? "5020"), Constants.MODBUS_DEVICE_ADDRESS,
                int.Parse(ConfigurationManager.AppSettings["LOGGER_TIMEOUT"] ?? "2000"));
            objBatchConfiguration = new BatchConfiguration();
        }
    }
}
