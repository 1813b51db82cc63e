/*
 * Test-form button handlers that drive the shared driver: slew to a random azimuth, open or close
 * the shutter, and read access-point settings through text commands. Each acts only when driver
 * exists and is connected, then always calls SetUIState, even if nothing was sent.
 */
using System;

namespace Beaver.test
{
    public partial class BeaverTestConf
    {
        private void btnRotate_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    // Next(360) returns 0 through 359, so the target never equals 360.
                    driver.SlewToAzimuth(new Random().Next(360));
                }
            }
            SetUIState();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    driver.OpenShutter();
                }
            }
            SetUIState();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    driver.CloseShutter();
                }
            }
            SetUIState();
        }

        private void cmdGetAPConfig_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    // Only a reply of exactly "1" ticks the box; any other reply, empty included,
                    // clears it.
                    chkAPActive.Checked = driver.CommandString("wifi getapact", false) == "1";
                    txtAPSSID.Text = driver.CommandString("wifi getapssid", false);
                }
            }
            SetUIState();
        }
    }
}
