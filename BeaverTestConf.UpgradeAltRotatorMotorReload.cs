/*
 * Two button handlers send text commands through the connected driver: one starts an over-the-air
 * update and enables a progress timer, the other loads rotator motor settings into text boxes.
 * Both skip the driver when it is null or disconnected.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        private void cmdUpgradeAlt_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    // The update counts as started only when the reply is exactly "0"; any other
                    // reply shows an error and leaves the timer off.
                    if (driver.CommandString("seletek httpotaupdate", false) == "0")
                    {
                        timerProgressBar.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show(this, "Error starting the update", "Please note!");
                    }
                }
            }
            // This runs even when no command was sent.
            SetUIState();
        }

        private void cmdReloadMotorRot_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    // Each box receives the raw reply string unparsed.
                    txtStepsPerDegree.Text = driver.CommandString("domerot getstepsperdegree", false);
                    txtAccelerationRot.Text = driver.CommandString("domerot getacceleration", false);
                    txtMaxSpeedRot.Text = driver.CommandString("domerot getmaxspeed", false);
                    txtMinSpeedRot.Text = driver.CommandString("domerot getminspeed", false);
                    txtHomeSensorPos.Text = driver.CommandString("domerot gethome", false);
                    txtHomeSensorSize.Text = driver.CommandString("domerot gethomesenssizedeg", false);
                }
            }
            SetUIState();
        }
    }
}
