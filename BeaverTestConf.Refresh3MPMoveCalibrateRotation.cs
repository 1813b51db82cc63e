/*
 * Polls a shutter controller through SendToShutter to fill the 3MP tab's status labels, and
 * handles buttons that nudge the dome azimuth by five degrees or start a rotation calibration.
 * Refresh3MPTab spreads its queries over six successive calls using timerCount, so each call sends
 * the failure query plus one group, with Refresh3MPStatus as one group. Each button handler acts
 * only when the driver exists and is connected, then calls SetUIState either way.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        private void Refresh3MPStatus()
        {
            // Each raw reply is turned into text by GetMessageByIndex with its own lookup table,
            // and the three results are joined with slashes.
            this.lbl3MPStatusValue.Text = GetMessageByIndex(SendToShutter("shutter status"), ShutterStatus)
                + "/" + GetMessageByIndex(SendToShutter("shutter substatus"), ShutterSubStatus)
                + "/" + GetMessageByIndex(SendToShutter("flap status"), FlapsStatus);
        }

        private void Refresh3MPTab()
        {
            // The remainder is taken before the increment, so sections cycle 0 to 5; for example
            // timerCount 13 gives section 1, and each group refreshes once every six calls.
            var section = this.timerCount % 6;
            this.timerCount++;

            // Unlike the rotating groups, the failure message is queried on every call.
            this.lbl3MPFailureValue.Text = SendToShutter("seletek getfailuremsg");

            switch (section)
            {
                case 0:
                    this.Refresh3MPStatus();
                    break;
                case 1:
                    this.lbl3MPCalibStatusValue.Text = GetMessageByIndex(SendToShutter("shutter getcalibrationstatus"), CalibrationStatus)
                        + "/" + GetMessageByIndex(SendToShutter("lumi getcalibrationstatus"), CalibrationStatus);
                    break;
                case 2:
                    this.lbl3MPPosValue.Text = SendToShutter("lumi getpos") + "/" + SendToShutter("encoder getpos");
                    this.lbl3MPTargetPosValue.Text = SendToShutter("lumi getposreq");
                    break;
                case 3:
                    this.lbl3MPSpeedMinValue.Text = SendToShutter("shutter getminspeed") + "/" + SendToShutter("lumi getminspeed") + "/" + SendToShutter("cfw300 getminspeed");
                    this.lbl3MPSpeedMaxValue.Text = SendToShutter("shutter getmaxspeed") + "/" + SendToShutter("lumi getmaxspeed") + "/" + SendToShutter("cfw300 getmaxspeed");
                    break;
                case 4:
                    // A reply of "0" enables only the no-safety button at normal color; any other
                    // reply, including unexpected text, enables safety-on and paints no-safety
                    // red.
                    if (SendToShutter("safetyoverride globalget") == "0")
                    {
                        this.btnSafetyOn.Enabled = false;
                        this.btnNoSafety.Enabled = true;
                        this.btnNoSafety.BackColor = this.btnSafetyOn.BackColor;
                    }
                    else
                    {
                        this.btnSafetyOn.Enabled = true;
                        this.btnNoSafety.Enabled = false;
                        this.btnNoSafety.BackColor = System.Drawing.Color.Red;
                    }
                    break;
                case 5:
                    this.lbl3MPSpeedCurrentValue.Text = SendToShutter("lumi getspeed") + "/" + SendToShutter("cfw300 getspeed");
                    this.lbl3MPReverseValue.Text = SendToShutter("encoder getreverse");
                    break;
            }
        }

        private void btnMoveCW_Click(object sender, EventArgs e)
        {
            if (this.driver != null && driver.Connected)
            {
                double azimuth = driver.Azimuth;
                azimuth += 5.0;
                // Keeps the target in 0 to 360, for example 357 + 5 = 362 becomes 2.
                if (azimuth >= 360.0)
                {
                    azimuth -= 360.0;
                }
                driver.SlewToAzimuth(azimuth);
            }
            this.SetUIState();
        }

        private void btnMoveCCW_Click(object sender, EventArgs e)
        {
            if (this.driver != null && driver.Connected)
            {
                double azimuth = driver.Azimuth;
                azimuth -= 5.0;
                // Wraps below zero, for example 3 - 5 = -2 becomes 358.
                if (azimuth < 0.0)
                {
                    azimuth += 360.0;
                }
                driver.SlewToAzimuth(azimuth);
            }
            this.SetUIState();

        }

        private void btnCalibrateRotation_Click(object sender, EventArgs e)
        {
            if (this.driver != null && driver.Connected)
            {
                driver.CommandString("dome autocalrot 2", false);
                // The label is set locally after sending the command rather than read back from
                // the device.
                this.lblShutterStatus.Text = "Calibrating";
            }
            this.SetUIState();
        }
    }
}
