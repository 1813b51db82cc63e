/*
 * Runs the form's raw command console, keeps the network-setting fields enabled to match their
 * checkboxes, and drives the firmware tab. Entering the firmware tab asks the connected device for
 * its version and shows the last three characters as a dotted version. It then downloads a
 * model-specific descriptor over HTTPS to show the newest version and its size. The upgrade button
 * gives the device a model-specific HTTP image URL and starts the progress timer if the device
 * accepts. Both URLs come from two boolean model queries, and an unknown model gives null.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace Beaver.test
{
	public partial class BeaverTestConf : System.Windows.Forms.Form
	{
        private void cmdSendCommand_Click(object sender, System.EventArgs e)
        {
            // A blank or whitespace-only command is rejected before the driver is touched.
            if (textCommand.Text.Trim() == "")
            {
                MessageBox.Show(this, "Please insert command", "Error");
                return;
            }
            // The command is sent only when a driver exists and is connected. Otherwise nothing is
            // logged, but the UI state is still refreshed.
            if (driver != null)
                if (driver.Connected)
                    textLog.Text += textCommand.Text + ": " + driver.CommandString(textCommand.Text, false) + "\r\n";
            SetUIState();
        }
        #region handle things together
        private void rdDHCP_CheckedChanged(object sender, System.EventArgs e)
        {
            enableDisableSTAControls();
        }

        private void rdStaticIP_CheckedChanged(object sender, System.EventArgs e)
        {
            enableDisableSTAControls();
        }

        /// <summary>
        /// Station fields follow the station checkbox, and the address fields also need static IP.
        /// For example, station on with DHCP leaves IP, gateway and netmask disabled.
        /// </summary>
        private void enableDisableSTAControls()
        {
            txBSSID.Enabled = chkSTAAct.Checked;
            txBPass.Enabled = chkSTAAct.Checked;
            rdStaticIP.Enabled = chkSTAAct.Checked;
            rdDHCP.Enabled = chkSTAAct.Checked;
            txBIP.Enabled = chkSTAAct.Checked && rdStaticIP.Checked;
            txBGateway.Enabled = chkSTAAct.Checked && rdStaticIP.Checked;
            txBNetmask.Enabled = chkSTAAct.Checked && rdStaticIP.Checked;
        }

        private void chkSTAAct_CheckedChanged(object sender, System.EventArgs e)
        {
            enableDisableSTAControls();
        }

        private void chkAPActive_CheckedChanged(object sender, System.EventArgs e)
        {
            txtAPSSID.Enabled = chkAPActive.Checked;
        }

        private void textCommand_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter sends the command and then clears the box, even when the send was rejected or
            // skipped.
            if (e.KeyCode == Keys.Return)
            {
                cmdSendCommand_Click(sender, e);
                textCommand.Text = "";
            }
        }
        #endregion

        private void tabPageFirmware_Enter(object sender, System.EventArgs e)
        {
            if (this.driver != null)
            {
                if (this.driver.Connected)
                {
                    string version = this.driver.CommandString("seletek version", false);
                    if (version == null)
                    {
                        version = "";
                    }
                    // A null reply was turned into an empty string, so it also ends here, because
                    // fewer than three characters cannot give three version parts.
                    if (version.Length < 3)
                    {
                        lblVersionFirmware.Text = "Error!";
                    }
                    else
                    {
                        // Each of the last three characters becomes one part, so the reply "v123"
                        // shows as "1.2.3".
                        int startpoint = version.Length - 3;
                        this.lblVersionFirmware.Text = version.Substring(startpoint, 1) + "." + version.Substring(startpoint + 1, 1) + "." + version.Substring(startpoint + 2, 1);
                    }
                    this.lblVersionSoftware.Text = Application.ProductVersion;
                    displayNewFirmwareInformation();
                }
            }
            this.SetUIState();
        }

        /// <summary>
        /// The 2.2m query is tried first. If neither query is true, null is returned, and callers
        /// treat that as an unknown model.
        /// </summary>
        private string getFirmwareUrl(string protocol, string extension)
        {
            string url = null;
            if (this.driver.CommandBool("isBeaver2.2m"))
            {
                url = protocol + "://firmware.example/beaver/current/beaver." + extension;
            }
            else if (this.driver.CommandBool("isBeaver3mp"))
            {
                url = protocol + "://firmware.example/beaver3mp/current/beaver3mp." + extension;
            }
            return url;
        }

        private string getbeaverdat()
        {
            string url = getFirmwareUrl("https", "dat");
            if (url == null)
            {
                return null;
            }
            string ret = "";
            // Sets TLS 1.2 for the whole process before the request is made.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            try
            {
                using (var webResponse = WebRequest.Create(url).GetResponse())
                using (var content = webResponse.GetResponseStream())
                {
                    if (content == null)
                    {
                        return null;
                    }
                    using (var reader = new StreamReader(content))
                    {
                        ret = reader.ReadToEnd();
                    }
                }
            }
            catch (WebException)
            {
                // A web failure gives the same null as an unknown model, so the caller shows
                // "Error".
                return null;
            }
            return ret;
        }

        private void displayNewFirmwareInformation()
        {
            string dat = getbeaverdat();
            if (dat == null)
            {
                lblVersionNewFirmware.Text = "Error";
                // A size of -1 marks that no valid firmware information is available.
                NewFirmwareSize = -1;
                return;
            }
            try
            {
                // Each value is the text between its key and the next newline, so
                // "version:1.4\nsize:2048\n" gives "1.4" and 2048. A missing key or newline, or a
                // size that is not a number, throws and is caught below.
                lblVersionNewFirmware.Text = dat.Substring(dat.IndexOf("version:") + 8, dat.IndexOf("\n", dat.IndexOf("version:")) - (dat.IndexOf("version:") + 8));
                NewFirmwareSize = Convert.ToInt32(dat.Substring(dat.IndexOf("size:") + 5, dat.IndexOf("\n", dat.IndexOf("size:")) - (dat.IndexOf("size:") + 5)));
            }
            catch (Exception)
            {
                lblVersionNewFirmware.Text = "Error";
                NewFirmwareSize = -1;
            }
        }

        private void cmdUpgrade_Click(object sender, System.EventArgs e)
        {
            // Returns without any message when there is no connection.
            if (!IsConnected)
            {
                return;
            }
            // The device fetches the image itself over HTTP, from the same model-dependent path
            // ending in "bin".
            string url = this.getFirmwareUrl("http", "bin");
            if (url == null)
            {
                MessageBox.Show(this, "Cannot determine the model. Please use the 'alternate' button", "Warning");
                return;
            }
            // The progress timer runs only if the device replies exactly "0". Any other reply,
            // null included, leaves the timer off and shows an error.
            timerProgressBar.Enabled = (driver.CommandString("seletek httpotaupdate " + url, false) == "0");
            if (!timerProgressBar.Enabled)
            {
                MessageBox.Show(this, "Error starting the update", "Please note!");
            }
            SetUIState();
        }
        private void tabPageConfigure_Enter(object sender, System.EventArgs e)
        {
            // Each tab-enter handler reloads its tab by calling the matching click handler with
            // null sender and event arguments.
            cmdGetSTAConfig_Click(null, null);
        }

        private void tabPageConfigureAP_Enter(object sender, System.EventArgs e)
        {
            cmdGetAPConfig_Click(null, null);
        }

        private void tabPageMotorDetailsRot_Enter(object sender, System.EventArgs e)
        {
            cmdReloadMotorRot_Click(null, null);
        }

        private void tabPageMotorDetailsShutter_Enter(object sender, System.EventArgs e)
        {
            cmdReloadMotorShutter_Click(null, null);
        }

    }
}
