/*
 * Handles the park and shutter-calibration buttons, a periodic status refresh, and the routing of
 * commands to the shutter through the driver. Both button handlers act only while a driver exists
 * and is connected, and both then call SetUIState. The timer tick fills the dome and shutter
 * labels and refreshes the 3MP tab when the driver reports it. SendToShutter wraps commands for
 * the rotator role and logs each exchange through LogWrite.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        // ======================= Park =======================
        private void btnSetPark_Click(object sender, EventArgs e)
        {
            if (driver != null && driver.Connected)
            {
                driver.SetPark();
            }
            // Runs even when the park command was skipped.
            SetUIState();
        }

        // ======================= Calibrar shutter =======================
        private void btnCalibrateShutter_Click(object sender, EventArgs e)
        {
            if (driver != null && driver.Connected)
            {
                driver.CommandString("dome autocalshutter", false);
                // The next connected timer tick replaces this text with getShutterStatus().
                lblShutterStatus.Text = "Calibrating";
            }
            SetUIState();
        }

        // ======================= Status timer =======================
        private void timerStatus_Tick(object sender, EventArgs e)
        {
            // When disconnected, the labels are reset to offline text and no driver queries are
            // made.
            if (!IsConnected)
            {
                lblShutterStatus.Text = "Shutter status";
                lblDomeStatus.Text = "Dome offline";
                return;
            }

            if (driver != null && driver.Connected)
            {
                // Outside the rotator role the dome label keeps whatever text it already had.
                if (driver.CommandBool("isRotatorRole", false)) lblDomeStatus.Text = "Dome online";
                lblShutterStatus.Text = getShutterStatus();
                if (driver.CommandBool("isBeaver3mp", false)) Refresh3MPTab();
            }
        }

        // ======================= Shutter bridge =======================
        private string SendToShutter(string command)
        {
            // A disconnect is only logged, and the command is still sent.
            if (!driver.CommandBool("isConnected"))
                LogWrite("Se desconecto!");
            if (driver.CommandBool("isRotatorRole"))
                command = $"dome sendtoshutter \"{command}\"";
            string response = driver.CommandString(command);
            // Logs the wrapped form of the command, not the caller's original string.
            LogWrite(command + "-->" + response);
            return response;
        }

        private void LogWrite(string message)
        {
            traceLogger.LogMessage("BeaverTestConf", message);
        }
    }
}
