/*
 * Fills the form's station Wi-Fi and network fields by sending query commands to the driver, then
 * refreshes the controls through SetUIState.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        private void cmdGetSTAConfig_Click(object sender, EventArgs e)
        {
            if (driver != null) // The configuration is read only from a connected driver.
            {
                if (driver.Connected)
                {
                    // The flag is on only when the reply is exactly "1"; any other reply clears
                    // it, and DHCP below follows the same rule.
                    chkSTAAct.Checked = (driver.CommandString("wifi getstaact", false) == "1");
                    txBSSID.Text = driver.CommandString("wifi getstassid", false);
                    txBPass.Text = driver.CommandString("wifi getstapass", false);

                    txBIP.Text = driver.CommandString("seletek gettip", false);
                    txBGateway.Text = driver.CommandString("seletek gettgw", false);
                    txBNetmask.Text = driver.CommandString("seletek gettnm", false);
                    txBPort.Text = driver.CommandString("seletek getudplis", false);

                    bool DHCP = (driver.CommandString("seletek getdhcp", false) == "1");
                    rdDHCP.Checked = DHCP;
                    // Both radio buttons are set from one value, so exactly one ends up checked.
                    rdStaticIP.Checked = !DHCP;
                }
            }

            // Runs even with no connected driver, so the controls are refreshed either way.
            SetUIState();
        }
    }
}
