/*
 * Lists the board, RX/TX role and release channel choices the configurator works with.
 */
using System.Windows.Forms;

namespace ULRS_config
{
    public class Enums
    {
        public enum Board
        {
            HK_Flytron_1W,
            HK_Flytron_100mW
        }
        public enum RXorTX
        {
            RX,
            TX
        }
        public enum StableOrBeta
        {
            Stable,
            Beta
        }
    }
}
