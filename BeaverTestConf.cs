/*
 * A test form that drives an ASCOM dome driver through DriverAccess. Both buttons create the
 * driver on first use, then call SetUIState, which rebuilds the button text and status labels from
 * the IsConnected property.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    
    {
        private void SetUIState()
        {
            this.buttonConnect.Enabled = true;
            this.buttonSetup.Enabled = true;
            this.buttonConnect.Text = this.IsConnected ? "Disconnect" : "Connect";
            if (this.IsConnected)
            {
                
                // Sends the custom command as a boolean query with raw set to false; a true reply
                // labels the dome online.
                if (driver.CommandBool("isRotatorRole", false))
                {
                    this.lblDomeStatus.Text = "Dome online";
                    
                }
                else
                {
                    this.lblDomeStatus.Text = "-- no dome --";
                }
                
            }
            else
            {
                this.lblDomeStatus.Text = "Dome offline";
                // The shutter label is only reset here, on disconnect.
                this.lblShutterStatus.Text = "Shutter offline";
            }
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            // Lazy creation, repeated in the setup handler, so either button may come first.
            if (driver == null)
                driver = new ASCOM.DriverAccess.Dome("ASCOM.Beaver.Dome");
            // Toggles the connection by writing the opposite of the current state.
            driver.Connected = !IsConnected;
            SetUIState();
        }

        private void buttonSetup_Click(object sender, EventArgs e)
        {
            if (driver == null)
                driver = new ASCOM.DriverAccess.Dome("ASCOM.Beaver.Dome");
            driver.SetupDialog();
            SetUIState();
        }

        private bool IsConnected
        {
            get
            {
                try
                {
                    if (driver == null || !driver.Connected)
                    {
                        return false;

                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }

            }

        }



    }
}
