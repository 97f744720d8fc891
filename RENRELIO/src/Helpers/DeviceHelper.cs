using System;
using System.Management;
using RENRELIO.Business;

namespace RENRELIO.Helpers
{
    /// <summary>
    /// Presence of the PA640 control head on USB.
    /// </summary>
    public static class DeviceHelper
    {
        /// <summary>
        /// True when a plug-and-play device with the PA640 vendor and product ids
        /// (Constants.PA640VID / PA640PID) is present.
        /// </summary>
        public static bool IsDeviceConnected()
        {
            try
            {
                string deviceId = string.Format("VID_{0:X4}&PID_{1:X4}", Constants.PA640VID, Constants.PA640PID);
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE DeviceID LIKE '%" + deviceId + "%'"))
                using (ManagementObjectCollection devices = searcher.Get())
                {
                    return devices.Count > 0;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return false;
        }
    }
}
