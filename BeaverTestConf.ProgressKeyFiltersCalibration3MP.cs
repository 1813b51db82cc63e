/*
 * Polls firmware-update progress and wires dome, shutter and filter controls on the form to text
 * commands sent to a connected driver. A timer tick reads the progress count from the driver and
 * shows it on a bar. When the count leaves its range, the tick stops the timer and re-enters the
 * firmware tab. Key-press filters limit text boxes to digits, or to digits and dots. Buttons send
 * fixed commands or commands built from text boxes, most through SendToShutter, and the handlers
 * that call the driver directly refresh the controls with SetUIState afterwards.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        private void timerProgressBar_Tick(object sender, EventArgs e)
        {
            if (driver != null && driver.Connected)
            {
                // A reply that is not a number leaves progress at 0, which falls to the else
                // branch and ends polling.
                int.TryParse(driver.CommandString("seletek fwupdateinprogress", false), out int progress);

                // Only a count strictly between 0 and NewFirmwareSize counts as in progress: with
                // a size of 1000, a reading of 400 fills the bar to 40%, while 0 or 1000 ends
                // polling.
                if (progress > 0 && progress < NewFirmwareSize)
                {
                    pBarUpdate.Visible = true;
                    // Maximum is set before Value because a ProgressBar throws
                    // ArgumentOutOfRangeException when Value exceeds Maximum.
                    pBarUpdate.Maximum = NewFirmwareSize;
                    pBarUpdate.Value = progress;
                }
                else
                {
                    // The bar is visible only if an in-range reading was shown earlier, so the
                    // fill-and-hold step runs once, at the end of an update that was actually
                    // tracked.
                    if (pBarUpdate.Visible)
                    {
                        pBarUpdate.Value = NewFirmwareSize;
                        System.Threading.Thread.Sleep(5000);
                        pBarUpdate.Visible = false;
                    }

                    // The timer is disabled before the tab's enter handler reruns, so no further
                    // ticks occur while the firmware page refreshes.
                    timerProgressBar.Enabled = false;
                    tabPageFirmware_Enter(sender, e);
                }
            }

            SetUIState();
        }

        private void txShutterBIP_KeyPress(object sender, KeyPressEventArgs e) { esIP(sender, e); }
        private void txShutterBPort_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txBIP_KeyPress(object sender, KeyPressEventArgs e) { esIP(sender, e); }
        private void txBNetmask_KeyPress(object sender, KeyPressEventArgs e) { esIP(sender, e); }
        private void txBGateway_KeyPress(object sender, KeyPressEventArgs e) { esIP(sender, e); }
        private void txBPort_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        
        private void txtStepsPerDegree_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtMinSpeedRot_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtMaxSpeedRot_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtAccelerationRot_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtHomeSensorSize_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtHomeSensorPos_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtMinSpeedShut_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtMaxSpeedShut_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtAccelerationShut_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        private void txtVoltageLimit_KeyPress(object sender, KeyPressEventArgs e) { esNumero(sender, e); }
        
        /// <summary>
        /// Setting Handled to true discards the key, so only digits and control keys such as
        /// Backspace reach the box; signs, spaces and decimal points are rejected.
        /// </summary>
        private static void esNumero(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar))
            {
                e.Handled = false;
                return;
            }

            if (char.IsControl(e.KeyChar))
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// This adds '.' to the keys esNumero accepts, without checking how many dots are typed or
        /// how many digits fall between them.
        /// </summary>
        private static void esIP(object sender, KeyPressEventArgs e)
        {
            if (char.IsDigit(e.KeyChar))
            {
                e.Handled = false;
                return;
            }

            if (char.IsControl(e.KeyChar))
            {
                e.Handled = false;
                return;
            }

            if (e.KeyChar == '.')
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        private void btnMeasureHome_Click(object sender, EventArgs e)
        {
            if (driver != null && driver.Connected)
            {
                // This differs from btnFindHome_Click only in the final argument, 1 versus 0, and
                // the label is set without reading the command's reply.
                driver.CommandString("dome autocalrot 1", false);
                lblShutterStatus.Text = "Calibrating";
            }

            SetUIState();
        }

        private void btnFindHome_Click(object sender, EventArgs e)
        {
            if (driver != null && driver.Connected)
            {
                driver.CommandString("dome autocalrot 0", false);
                lblShutterStatus.Text = "Calibrating";
            }

            SetUIState();
        }

        private void btnStopAll_Click(object sender, EventArgs e)
        {
            if (driver != null && driver.Connected)
            {
                driver.CommandString("dome abort", false);
                // After an abort, the label is re-read through getShutterStatus instead of being
                // set to a fixed text.
                lblShutterStatus.Text = getShutterStatus();
            }

            SetUIState();
        }

        private void btnApplyEncGoToPos_Click(object sender, EventArgs e)
        {
            // The box text is inserted unchecked between fixed arguments, so the text 500 gives
            // "lumi goto 0 500 1".
            SendToShutter("lumi goto 0 " + txtEncGoToPos.Text + " 1");
        }

        private void btnShutterCalibrate_Click(object sender, EventArgs e)
        {
            SendToShutter("shutter calibrate");
        }

        private void btnLumiCalibrate_Click(object sender, EventArgs e)
        {
            SendToShutter("lumi calibrate");
        }

        private void btnClearError_Click(object sender, EventArgs e)
        {
            SendToShutter("seletek clearfailure");
        }

        /// <summary>
        /// Maps a numeric string to its message. For example, "2" with three messages returns
        /// values[2], while "7" (out of range) or "abc" (parse throws and is caught) comes back
        /// unchanged.
        /// </summary>
        private string GetMessageByIndex(string value, string[] values)
        {
            try
            {
                short index = short.Parse(value);

                if (index < 0 || index >= values.Length)
                    return value;

                return values[index];
            }
            catch (Exception)
            {
                return value;
            }
        }
        
        private void btnApplyCfwMinSpeed_Click(object sender, EventArgs e)
        {
            // The box text is appended as typed, the same way as for the max-speed and
            // speed-current buttons.
            SendToShutter("shutter setminspeed " + txtCfwMinSpeed.Text);
        }
        
        private void btnApplyCfwMaxSpeed_Click(object sender, EventArgs e)
        {
            SendToShutter("shutter setmaxspeed " + txtCfwMaxSpeed.Text);
        }

        private void btnApply3MPSpeedCurrent_Click(object sender, EventArgs e)
        {
            SendToShutter("lumi setspeedusfs 0 " + txt3MPSpeedCurrent.Text);
        }

        private void btnSafetyOn_Click(object sender, EventArgs e)
        {
            // btnSafetyOn sends globalset 0 and btnNoSafety sends globalset 1.
            SendToShutter("safetyoverride globalset 0");
        }

        private void btnNoSafety_Click(object sender, EventArgs e)
        {
            SendToShutter("safetyoverride globalset 1");
        }
    }
}
