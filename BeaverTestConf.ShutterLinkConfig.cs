/*
 * Windows Forms handlers that read and write the shutter link's IP address and port through the
 * driver's text commands, and turn the shutter state into a status label. The read handler fills
 * the two text boxes from the driver, and the rotator tab reuses it. The apply handler checks the
 * IP text before it sends anything.
 */
using System;
using System.Windows.Forms;
using ASCOM.DeviceInterface;
using System.Net;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        #region Shutter

        /// <summary>
        /// Fills the IP and port boxes only when a driver exists and is connected; otherwise the
        /// boxes keep their text. SetUIState runs in both cases.
        /// </summary>
        private void cmdGetShutterConfig_Click(object sender, EventArgs e)
        {
            if (driver != null)
            {
                if (driver.Connected)
                {
                    txShutterBIP.Text = driver.CommandString("dome getshutterip", false);
                    txShutterBPort.Text = driver.CommandString("dome getshutterport", false);
                }
            }

            SetUIState();
        }

        private void cmdApplyShutterConfig_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None keeps the form open, so the user can correct the
            // address.
            if (!ValidaIP(txShutterBIP.Text))
            {
                MessageBox.Show(this, "Ip address not valid, please check (###.###.###.###).", "Format error");
                DialogResult = DialogResult.None;
                return;
            }
            if (driver != null)
            {
                if (driver.Connected)
                {
                    driver.CommandString("dome setshutterip " + txShutterBIP.Text, false);
                    driver.CommandString("dome setshutterport " + txShutterBPort.Text, false);
                    // Sent only after both setters.
                    driver.CommandString("seletek savefs", false);
                }
            }

            SetUIState();
        }

        /// <summary>
        /// IPAddress.Parse throws on null or badly formed text, and either exception becomes false.
        /// IPv6 text also passes.
        /// </summary>
        static bool ValidaIP(string sIP)
        {
            try
            {
                IPAddress.Parse(sIP);
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion


        #region ROTATOR

        /// <summary>
        /// Entering the rotator tab refreshes the shutter IP and port boxes.
        /// </summary>
        private void tabPageConfigureROT_Enter(object sender, EventArgs e)
        {
            cmdGetShutterConfig_Click(sender, e);
        }

        #endregion

        /// <summary>
        /// Asks the driver whether it has the rotator role. If it does, ShutterStatus maps to a
        /// label, and any state not listed falls to "Shutter Error".
        /// </summary>
        private string getShutterStatus()
        {
            if (driver.CommandBool("isRotatorRole", false))
            {
                switch (driver.ShutterStatus)
                {
                    case ShutterState.shutterOpen:
                        return "Shutter Open";
                    case ShutterState.shutterClosed:
                        return "Shutter Closed";
                    case ShutterState.shutterOpening:
                        return "Shutter Opening";
                    case ShutterState.shutterClosing:
                        return "Shutter Closing";
                    default:
                        return "Shutter Error";
                }
            }
            return "Shutter connected directly";
        }


    }
}
