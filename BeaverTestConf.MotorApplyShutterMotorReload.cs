/*
 * Sends dome-rotation and shutter motor settings from the form's text boxes to the driver as text
 * commands, and reads the shutter settings back into the same boxes, so a reload followed by an
 * apply writes back the values just read.
 */
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
        private void cmdApplyMotorRot_Click(object sender, EventArgs e)
        {
            // Each command is the setting name, a space, then the box text as typed; 400 in the
            // steps box yields "domerot setstepsperdegree 400".
            driver.CommandString("domerot setstepsperdegree " + txtStepsPerDegree.Text, false);
            driver.CommandString("domerot setacceleration " + txtAccelerationRot.Text, false);
            driver.CommandString("domerot setmaxspeed " + txtMaxSpeedRot.Text, false);
            driver.CommandString("domerot setminspeed " + txtMinSpeedRot.Text, false);
            driver.CommandString("domerot sethome " + txtHomeSensorPos.Text, false);
            driver.CommandString("domerot sethomesenssizedeg " + txtHomeSensorSize.Text, false);
        }

        private void cmdReloadMotorShutter_Click(object sender, EventArgs e)
        {
            // Without a driver or a connection the boxes keep their current text, but SetUIState
            // still runs below.
            if (driver != null)
            {
                if (driver.Connected)
                {
                    // Each reply string replaces the box text directly.
                    txtAccelerationShut.Text = driver.CommandString("shutter getacceleration", false);
                    txtMaxSpeedShut.Text = driver.CommandString("shutter getmaxspeed", false);
                    txtMinSpeedShut.Text = driver.CommandString("shutter getminspeed", false);
                    txtVoltageLimit.Text = driver.CommandString("shutter getsafevoltage", false);
                }
            }
            SetUIState();
        }

        private void cmdApplyMotorShutter_Click(object sender, EventArgs e)
        {
            // Same pattern as the rotation apply: these four boxes are the ones the reload handler
            // fills.
            driver.CommandString("shutter setacceleration " + txtAccelerationShut.Text, false);
            driver.CommandString("shutter setmaxspeed " + txtMaxSpeedShut.Text, false);
            driver.CommandString("shutter setminspeed " + txtMinSpeedShut.Text, false);
            driver.CommandString("shutter setsafevoltage " + txtVoltageLimit.Text, false);
        }
    }
}
