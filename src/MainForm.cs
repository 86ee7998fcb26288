/*
 * Builds the configurator window: drop-downs for board, RX or TX, stable or beta and serial port,
 * two buttons, and a read-only log box. Every button action, and the server check at startup, runs
 * through Try, so an exception becomes a log line instead of closing the form. Download builds and
 * keeps a Firmware object, and ProgramBoard needs that object with its Hex filled, so downloading
 * must come first. A 100 ms timer copies new entries from the shared Log.output list into the log
 * box in their colours.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace ULRS_config
{
    public class MainForm : Form
    {
        ComboBox boardBox = new ComboBox();
        ComboBox typeBox = new ComboBox();
        ComboBox versionBox = new ComboBox();
        ComboBox portBox = new ComboBox();
        Button downloadButton = new Button();
        Button programButton = new Button();
        RichTextBox logBox = new RichTextBox();
        Timer logTimer = new Timer();
        Firmware firmware;
        /// <summary>
        /// Count of Log.output entries already copied to the log box; it only grows, so each entry
        /// is appended exactly once.
        /// </summary>
        int shownEvents = 0;

        public MainForm()
        {
            Text = "ULRS Configurator";
            ClientSize = new Size(620, 400);
            AddChoice(boardBox, Enum.GetValues(typeof(Enums.Board)), 10, 150);
            AddChoice(typeBox, Enum.GetValues(typeof(Enums.RXorTX)), 170, 80);
            AddChoice(versionBox, Enum.GetValues(typeof(Enums.StableOrBeta)), 260, 80);
            // Port names are read once, at construction; a port plugged in later is not listed.
            AddChoice(portBox, SerialPort.GetPortNames(), 350, 80);
            // Set after AddChoice so the port can also be typed by hand, unlike the other three
            // lists.
            portBox.DropDownStyle = ComboBoxStyle.DropDown;

            downloadButton.Text = "Download";
            downloadButton.SetBounds(440, 10, 80, 23);
            downloadButton.Click += delegate { Try(Download); };
            programButton.Text = "Program";
            programButton.SetBounds(530, 10, 80, 23);
            programButton.Click += delegate { Try(ProgramBoard); };

            logBox.ReadOnly = true;
            logBox.SetBounds(10, 45, 600, 345);
            Controls.AddRange(new Control[] { downloadButton, programButton, logBox });

            logTimer.Interval = 100;
            logTimer.Tick += delegate { ShowLog(); };
            logTimer.Start();

            // Runs while the form is built, so any failure of the check is logged before the
            // window appears.
            Try(CheckServer);
        }

        void AddChoice(ComboBox box, Array values, int left, int width)
        {
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (object value in values)
            {
                box.Items.Add(value);
            }
            if (box.Items.Count > 0)
            {
                box.SelectedIndex = 0;
            }
            box.SetBounds(left, 10, width, 23);
            Controls.Add(box);
        }

        /// <summary>
        /// Only the exception message is kept; the stack trace is not logged.
        /// </summary>
        void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log.WriteLine(e.Message);
            }
        }

        void CheckServer()
        {
            if (ConnectionManager.InternetAvailable())
            {
                string stableVersion, betaVersion;
                ConnectionManager.GetVersion(out stableVersion, out betaVersion);
            }
            else
            {
                Log.WriteLine("The release server can't be reached");
            }
        }

        void Download()
        {
            FirmwareParameters parameters = new FirmwareParameters();
            // AddChoice selected the first enum value, so these casts always have a value to
            // unbox.
            parameters.selectedBoard = (Enums.Board)boardBox.SelectedItem;
            parameters.selectedType = (Enums.RXorTX)typeBox.SelectedItem;
            parameters.selectedVersion = (Enums.StableOrBeta)versionBox.SelectedItem;
            // Replaces any earlier download, so Program always uses the most recent choice.
            firmware = new Firmware(parameters);
            firmware.Download();
        }

        void ProgramBoard()
        {
            // Blocks programming until a download has produced hex text; a failed download that
            // left Hex empty is caught here too.
            if (firmware == null || firmware.Hex == "")
            {
                Log.WriteLine("Nothing downloaded yet: download a firmware before programming");
                return;
            }
            // The port comes from the typed or chosen text; a name such as "COMx" throws
            // FormatException, which Try turns into a log line.
            firmware.firmwareParameters.selectedPort = SerialHelper.GetPortNumber(portBox.Text);
            firmware.Program();
        }

        void ShowLog()
        {
            // Copies only entries added since the last tick; for example, with 5 shown and 8 in
            // the list, entries 5, 6 and 7 are appended.
            while (shownEvents < Log.output.Count)
            {
                LogEvent logEvent = Log.output[shownEvents++];
                logBox.AppendText(logEvent.text.ToString(), logEvent.color);
            }
        }
    }
}
