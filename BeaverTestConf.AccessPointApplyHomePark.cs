/*
 * Handles the test form's access point, home and park buttons. Each handler sends commands to the
 * shared driver only when it exists and is connected, then calls SetUIState. The access point
 * handler first asks for confirmation, then sends a fixed command sequence that ends in a
 * controller reboot.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : System.Windows.Forms.Form
	{
		private void ApplyAPConfig_Click(Object sender, EventArgs e)
		{
			// Choosing Cancel skips everything, including the SetUIState refresh.
			if (MessageBox.Show(this, "Changing the access point configuration will reboot the controller.\nPlease reconnect after 5 seconds.",
                "Please note", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
			{
                if (driver != null && driver.Connected)
				{
                    if (chkAPActive.Checked)
                    {
                        // The SSID is sent exactly as typed, and the save command runs before the
                        // reboot.
                        driver.CommandString("wifi setapact 1", false);
                        driver.CommandString("wifi setapssid " + txtAPSSID.Text, false);
                        driver.CommandString("wifi setapautoshutdown 0", false);
                        driver.CommandString("seletek savefs", false);
                        driver.CommandString("seletek reboot", false);
                    }
                    else
                    {
                        // When disabling, applynetc takes the place of savefs before the reboot.
                        driver.CommandString("wifi setapact 0", false);
                        driver.CommandString("seletek applynetc", false);
                        driver.CommandString("seletek reboot", false);
                    }
				}
				// This runs after OK even when no driver is connected.
				SetUIState();
			}
		}

		private void btnHome_Click(Object sender, EventArgs e)
		{
			if(driver != null && driver.Connected)
				driver.FindHome();
			SetUIState();
		}

		private void btnPark_Click(Object sender, EventArgs e)
		{
			if(driver != null && driver.Connected)
				driver.Park();
			SetUIState();
		}
    }
}
