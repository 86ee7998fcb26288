/*
 * Flashes a firmware hex file onto an ATmega328P board by running avrdude.exe as a hidden child
 * process and copying every non-empty line it prints, on either stream, into the shared Log. The
 * command line uses the Arduino protocol at 57600 baud on the selected COM port, skips chip erase
 * (-D) and writes fullFileName to flash as Intel hex, with quotes stripped so the quoted path
 * stays intact.
 */
using System;
using System.Text;
using System.Diagnostics;
using ULRS_config.Properties;

namespace ULRS_config
{
    public class AVRdude
    {
        public StringBuilder Output = new StringBuilder();
        Process exeProcess;

        public void CallAVRdude(Firmware firmware)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo();
            oInfo.CreateNoWindow = true;
            oInfo.UseShellExecute = false;
            oInfo.FileName = "avrdude.exe"; //set path

            //set command-line arguments
            oInfo.Arguments = "-Cavrdude.conf -patmega328p -carduino -P\\\\.\\COM" + firmware.firmwareParameters.selectedPort.ToString() + " -b57600 -D -Uflash:w:\"" + firmware.fullFileName.Replace("\"", "") + "\":i";

            //set process
            using (exeProcess = new Process())
            {
                //set process-object
                exeProcess.StartInfo = oInfo;

                // Both streams must be redirected before Start, or the BeginOutputReadLine and
                // BeginErrorReadLine calls below throw.
                exeProcess.StartInfo.RedirectStandardError = true;
                exeProcess.StartInfo.RedirectStandardOutput = true;
                exeProcess.OutputDataReceived += new DataReceivedEventHandler(OutputHandler);
                exeProcess.ErrorDataReceived += new DataReceivedEventHandler(ErrorHandler);

                //start process
                exeProcess.Start();
                exeProcess.BeginOutputReadLine();
                exeProcess.BeginErrorReadLine();
                // This blocks the caller until avrdude exits, so the using block cannot dispose
                // the process while it is still running.
                exeProcess.WaitForExit();

            }
        }

        private void OutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            //collect data
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                Log.WriteLine(outLine.Data);
            }

        }

        /// <summary>
        /// Error lines are logged exactly like output lines, so Log's colouring is what marks
        /// failures.
        /// </summary>
        private void ErrorHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                Log.WriteLine(outLine.Data);
            }

        }
    }

}
