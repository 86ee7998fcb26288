/*
 * Reads the number from a port name such as "COM7", giving 7.
 */
using System.Windows.Forms;
using ULRS_config.Properties;

namespace  ULRS_config
{
    public class SerialManager
    {
    }

    public static class SerialHelper
    {
        public static int GetPortNumber(string portName)
        {
            // int.Parse throws if anything but digits follows the first three characters.
            return int.Parse(portName.Substring(3));
        }
    }
}
