/*
 * Names, downloads and flashes one firmware image. The file name comes from the selected role and
 * board, the folder from the version. Download saves the hex under that folder, and Program hands
 * this object to AVRdude, which flashes fullFileName.
 */
using System;
using System.Linq;
using ULRS_config.Properties;
using System.IO;

namespace ULRS_config
{
    public class Firmware
    {
        public FirmwareParameters firmwareParameters;
        AVRdude avr = new AVRdude();

        public string fullFileName
        {
            // The path is relative, so the file lands in a version folder under the working
            // directory.
            get { return Path.Combine(firmwareParameters.Version, FileName); }
        }
        string hex = "";

        public Firmware(FirmwareParameters f)
        {
            firmwareParameters = f;
        }

        public string FileName
        {
            // For example RX on HK_Flytron_100mW gives "ULRS_RX_100MW.hex", and TX on
            // HK_Flytron_1W gives "ULRS_TX.hex".
            get { return "ULRS_"+(firmwareParameters.selectedType == Enums.RXorTX.RX ? "RX":"TX")+(firmwareParameters.selectedBoard == Enums.Board.HK_Flytron_100mW ? "_100MW" : "")+ ".hex"; }
        }

        public string Hex
        {
            get { return hex; }
        }

        public void Download()
        {
            // Version is read only after this call, and it feeds both the URL and the local
            // folder.
            firmwareParameters.GetVersion();
            Uri url = new Uri("http://www.releases.example/ulrs/releases/" + firmwareParameters.Version + "/" + FileName);

            if (!Directory.Exists(firmwareParameters.Version))
            {
                Directory.CreateDirectory(firmwareParameters.Version);
            }
            
            hex = HTTPhelper.DownloadFile(url);
            // Any earlier copy of the same file is removed, so the saved file always holds the
            // latest download.
            File.Delete(fullFileName);
            File.WriteAllText(fullFileName, hex);
            Log.WriteLine("Downloaded ULRS " + firmwareParameters.Version + " (" + (firmwareParameters.selectedType == Enums.RXorTX.RX ? "RX" : "TX") + ") from " + url + " : " + hex.Length.ToString() + " bytes");

        }

        public void Program()
        {
            avr.CallAVRdude(this);
        }
    }




}
