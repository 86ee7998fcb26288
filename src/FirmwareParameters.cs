/*
 * Holds one firmware choice (board, RX or TX, stable or beta, serial port) and resolves the served
 * version number for that choice.
 */
namespace ULRS_config
{
    public class FirmwareParameters
    {
        public Enums.Board selectedBoard;
        public Enums.RXorTX selectedType;
        public Enums.StableOrBeta selectedVersion;
        public int selectedPort;
        public string Version;

        public void GetVersion()
        {
            string stableVersion, betaVersion;
            ConnectionManager.GetVersion(out stableVersion, out betaVersion);
            // Every choice other than Stable takes the beta version.
            Version = selectedVersion == Enums.StableOrBeta.Stable ? stableVersion : betaVersion;
        }
    }
}
