/*
 * Pushes station-mode Wi-Fi settings from the form to a connected device as a fixed order of text
 * commands through driver.CommandString, then refreshes the form with SetUIState. The SSID is
 * checked first; for a static IP, the three address fields are checked with ValidaIP before any IP
 * command is sent.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{

    public partial class BeaverTestConf : Form {

        private void ApplySTAConfig_Click(object sender, EventArgs e) 
        {
            // A blank or whitespace-only SSID stops everything, even when station mode is being
            // turned off. The SSID sent later is the untrimmed text.
            if (txBSSID.Text.Trim() == "")
            {
                MessageBox.Show(this, "SSID is necessary to connect to Wifi.");
                return;
            }
            if (driver != null)
            {
                if (driver.Connected)
                {
                    if (chkSTAAct.Checked)
                    {
                        driver.CommandString("wifi setstaact 1", false);
                        driver.CommandString("wifi setstassid " + txBSSID.Text, false);
                        driver.CommandString("wifi setstapass " + txBPass.Text, false);
                        // The activation, SSID and password commands have already gone out here. A
                        // failed address check returns without sending applynetc and without
                        // calling SetUIState.
                        if (rdStaticIP.Checked)
                        {
                            if (!ValidaIP(txBIP.Text))
                            {
                                MessageBox.Show(this, "IP address not valid, please check (###.###.###.###)", "Format error");
                                return;
                            }
                            if (!ValidaIP(txBNetmask.Text))
                            {
                                MessageBox.Show(this, "Netmask not valid, please check  (###.###.###.###)", "Format error");
                                return;
                            }
                            if (!ValidaIP(txBGateway.Text))
                            {
                                MessageBox.Show(this, "Gateway not valid, please check (###.###.###.###)", "Format error");
                                return;
                            }
                            driver.CommandString("seletek setdhcp 0", false);
                            driver.CommandString("seletek settip " + txBIP.Text, false);
                            driver.CommandString("seletek settnm " + txBNetmask.Text, false);
                            driver.CommandString("seletek settgw " + txBGateway.Text, false);
                        }
                        else
                        {
                            driver.CommandString("seletek setdhcp 1", false);
                        }
                        // The port text is sent as typed, without validation, in both the DHCP and
                        // static branches.
                        driver.CommandString("seletek setudplis " + txBPort.Text, false);
                    }
                    else
                    {
                        driver.CommandString("wifi setstaact 0", false);
                    }
                    // applynetc is sent last in both branches, after every setting command.
                    driver.CommandString("seletek applynetc", false);
                }
            }
            // This also runs when driver is null or not connected. It is skipped only by the early
            // returns above.
            SetUIState();
        }
    }
}
