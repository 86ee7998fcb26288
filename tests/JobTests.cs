/*
 * xUnit tests that drive the real classes: the version check, a download to disk and into
 * Firmware.Hex, programming and its log lines, log colouring, file naming and port parsing.
 * Log.output is one shared static list, so tests record its count before acting or look only at
 * its last entry. The form test pumps the message loop until the startup check's line reaches the
 * log box, and only then reads the colours.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ULRS_config
{
    // Runs through stubs/run, with the release server's and avrdude's stand-ins.
    public class JobTests
    {
        /// <summary>
        /// Tries up to 100 times, 100 ms apart (about 10 seconds), pumping Windows messages so the
        /// form's log timer can fire; it returns the final check instead of throwing.
        /// </summary>
        static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            return done();
        }

        static Firmware Download()
        {
            FirmwareParameters parameters = new FirmwareParameters();
            parameters.selectedBoard = Enums.Board.HK_Flytron_100mW;
            parameters.selectedType = Enums.RXorTX.TX;
            parameters.selectedVersion = Enums.StableOrBeta.Beta;
            // Port 3 is why the programming test expects "on COM3" in the log.
            parameters.selectedPort = 3;
            Firmware firmware = new Firmware(parameters);
            firmware.Download();
            return firmware;
        }

        [Fact]
        public void VersionCheckGivesServedVersions()
        {
            string stableVersion, betaVersion;
            Assert.True(ConnectionManager.InternetAvailable());
            ConnectionManager.GetVersion(out stableVersion, out betaVersion);
            Assert.Equal("1.2", stableVersion);
            Assert.Equal("1.3", betaVersion);
        }

        [Fact]
        public void DownloadWritesServedFile()
        {
            Firmware firmware = Download();
            // Climbs four directories from the test binary folder to reach the served file for
            // beta 1.3.
            string served = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/releases/1.3/ULRS_TX_100MW.hex"));
            // Download writes the file under a folder named by the version, relative to the
            // working directory.
            Assert.Equal(served, File.ReadAllText("1.3/ULRS_TX_100MW.hex"));
            Assert.Equal(served, firmware.Hex);
        }

        [Fact]
        public void ProgramLogsStandInLinesEndingInGreenDone()
        {
            Firmware firmware = Download();
            // Lines logged by earlier tests are skipped from this count onward.
            int before = Log.output.Count;
            firmware.Program();
            LogEvent[] lines = Log.output.ToArray().Skip(before).ToArray();
            Assert.Contains(lines, e => e.text.ToString().Contains("on COM3"));
            Assert.Contains(lines, e => e.text.ToString().Contains(" 32 bytes of flash written"));
            // Only the final line, the completion message, has to be green.
            Assert.Contains("avrdude.exe done.", lines.Last().text.ToString());
            Assert.Equal(Color.Green, lines.Last().color);
        }

        [Fact]
        public void MainFormShowsLogInColours()
        {
            // Written before the form exists, so the form's first timer tick shows it together
            // with the startup line.
            Log.WriteLine("avrdude.exe done.  Thank you.");
            using (MainForm form = new MainForm())
            {
                form.Show();
                RichTextBox logBox = form.Controls.OfType<RichTextBox>().Single();
                Assert.True(WaitFor(() => logBox.Text.Contains("Checked online : last stable version = 1.2")));
                // Selecting five characters lets SelectionColor report the colour that text was
                // appended in.
                logBox.Select(logBox.Text.IndexOf("avrdude.exe done."), 5);
                Assert.Equal(Color.Green.ToArgb(), logBox.SelectionColor.ToArgb());
                logBox.Select(logBox.Text.IndexOf("Checked online"), 5);
                Assert.Equal(Color.Gray.ToArgb(), logBox.SelectionColor.ToArgb());
            }
        }

        [Theory]
        [InlineData("avrdude.exe done.  Thank you.", "Green")]
        [InlineData("avrdude.exe: stk500_getsync(): not in sync: resp=0x00", "Red")]
        [InlineData("avrdude.exe: something unexpected happened", "Red")]
        [InlineData("avrdude.exe: writing flash (32 bytes):", "Gray")]
        public void LogColour(string line, string colour)
        {
            Log.WriteLine(line);
            // Comparing ARGB values ignores whether a Color was made by name or is a known colour.
            Assert.Equal(Color.FromName(colour).ToArgb(), Log.output.Last().color.ToArgb());
        }

        [Theory]
        [InlineData(Enums.Board.HK_Flytron_1W, Enums.RXorTX.RX, "ULRS_RX.hex")]
        [InlineData(Enums.Board.HK_Flytron_1W, Enums.RXorTX.TX, "ULRS_TX.hex")]
        [InlineData(Enums.Board.HK_Flytron_100mW, Enums.RXorTX.RX, "ULRS_RX_100MW.hex")]
        [InlineData(Enums.Board.HK_Flytron_100mW, Enums.RXorTX.TX, "ULRS_TX_100MW.hex")]
        public void FileNameForBoardAndType(Enums.Board board, Enums.RXorTX type, string fileName)
        {
            FirmwareParameters parameters = new FirmwareParameters();
            parameters.selectedBoard = board;
            parameters.selectedType = type;
            // The name depends only on board and type: 1W boards get no size suffix, 100mW boards
            // get _100MW.
            Assert.Equal(fileName, new Firmware(parameters).FileName);
        }

        [Theory]
        [InlineData("COM12", 12)]
        [InlineData("COMx", -1)]
        public void PortNumber(string portName, int number)
        {
            // A negative expected number marks a name that must fail to parse.
            if (number < 0)
            {
                Assert.Throws<FormatException>(() => SerialHelper.GetPortNumber(portName));
            }
            else
            {
                Assert.Equal(number, SerialHelper.GetPortNumber(portName));
            }
        }
    }
}
