/*
 * Drives the station, access point, shutter link, motor and command tabs of the test window
 * against the in-memory Dome. Each test opens a connected Window and seeds controller values with
 * Ask. It then shows a tab, checks that the seeded values reached its boxes, types new ones and
 * clicks Apply, Reload or Send, and reads the controller back with Ask. Click gives null when the
 * form accepts the input and a message text when it refuses it. Refused input is checked by that
 * text and by the controller value staying as it was.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Beavertest.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void StationNetwork()
        {
            using (var window = Window.Connected())
            {
                // The Dome splits this into unit "wifi", verb "setstassid" and value
                // "Observatory", and stores the value under the key "wifi stassid".
                window.Ask("wifi setstassid Observatory");
                // Static addressing is seeded so the tab must load rdStaticIP checked instead of
                // rdDHCP, which is checked when the window is built.
                window.Ask("seletek setdhcp 0");
                // The boxes are read only after the page is shown, because the designer hooks
                // tabPageConfigure_Enter to this page's Enter event.
                window.Show<TabPage>("tabPageConfigure");
                Assert.Equal("Observatory", window.Text("txBSSID"));
                Assert.True(window.Get<RadioButton>("rdStaticIP").Checked);

                window.Get<CheckBox>("chkSTAAct").Checked = true;
                window.Type("txBIP", "127.0.0.5");
                window.Type("txBNetmask", "255.0.0.0");
                window.Type("txBGateway", "127.0.0.1");
                window.Type("txBPort", "10001");
                // Null means Apply showed no message. The three Asks then confirm that the station
                // flag, the static IP and the UDP port were stored.
                Assert.Null(window.Click("cmdApplySTAConfig"));
                Assert.Equal("1", window.Ask("wifi getstaact"));
                Assert.Equal("127.0.0.5", window.Ask("seletek gettip"));
                Assert.Equal("10001", window.Ask("seletek getudplis"));

                // Switching to DHCP and applying again must store seletek dhcp as 1 along with the
                // new SSID.
                window.Get<RadioButton>("rdDHCP").Checked = true;
                window.Type("txBSSID", "Dome");
                Assert.Null(window.Click("cmdApplySTAConfig"));
                Assert.Equal("Dome", window.Ask("wifi getstassid"));
                Assert.Equal("1", window.Ask("seletek getdhcp"));

                // An SSID made of one space is refused.
                window.Type("txBSSID", " ");
                Assert.Equal("SSID is necessary to connect to Wifi.", window.Click("cmdApplySTAConfig"));
                window.Type("txBSSID", "Roof");
                window.Get<RadioButton>("rdStaticIP").Checked = true;
                // The last octet 300 is out of range, so Apply stops on the gateway check. Seletek
                // dhcp still reading 1 shows that nothing from this attempt was written.
                window.Type("txBGateway", "127.0.0.300");
                Assert.Equal("Gateway not valid, please check (###.###.###.###)", window.Click("cmdApplySTAConfig"));
                Assert.Equal("1", window.Ask("seletek getdhcp"));
            }
        }

        [Fact]
        public void AccessPoint()
        {
            using (var window = Window.Connected())
            {
                window.Ask("wifi setapssid Cupola");
                window.Show<TabPage>("tabPageConfigureAP");
                Assert.Equal("Cupola", window.Text("txtAPSSID"));
                Assert.True(window.Get<CheckBox>("chkAPActive").Checked);

                window.Type("txtAPSSID", "Beaver-AP");
                // The second argument answers the warning dialog. Cancel must leave both the
                // stored SSID and the connection untouched.
                Assert.StartsWith("Changing the access point", window.Click("cmdApplyAPConfig", DialogResult.Cancel));
                Assert.Equal("Cupola", window.Ask("wifi getapssid"));
                Assert.True(window.Driver.Connected);

                // OK accepts the warning, so the new SSID is stored. The Dome's seletek reboot
                // case sets Connected to false, which the connect button's caption then follows.
                window.Click("cmdApplyAPConfig", DialogResult.OK);
                Assert.Equal("Beaver-AP", window.Ask("wifi getapssid"));
                // The controller reboots and drops the connection.
                Assert.False(window.Driver.Connected);
                Assert.Equal("Connect", window.Text("buttonConnect"));
            }
        }

        [Fact]
        public void ShutterLink()
        {
            using (var window = Window.Connected())
            {
                // Port 9999 differs from the Dome's starting value of 10000, so the loaded box
                // proves the tab read the controller.
                window.Ask("dome setshutterport 9999");
                window.Show<TabPage>("tabPageConfigureROT");
                Assert.Equal("9999", window.Text("txShutterBPort"));

                window.Type("txShutterBIP", "127.0.0.7");
                window.Type("txShutterBPort", "10002");
                Assert.Null(window.Click("cmdApplyShutterConfig"));
                Assert.Equal("127.0.0.7", window.Ask("dome getshutterip"));
                Assert.Equal("10002", window.Ask("dome getshutterport"));

                window.Type("txShutterBIP", "127.0.0.");
                Assert.Equal("Ip address not valid, please check (###.###.###.###).", window.Click("cmdApplyShutterConfig"));
                Assert.Equal("127.0.0.7", window.Ask("dome getshutterip"));
            }
        }

        [Fact]
        public void RotatorAndShutterMotors()
        {
            using (var window = Window.Connected())
            {
                // Both seeds differ from the Dome's starting values of 2000 and 11, so each tab is
                // seen reading the controller.
                window.Ask("domerot setmaxspeed 1500");
                window.Ask("shutter setsafevoltage 12");
                window.Show<TabPage>("tabPageMotorDetailsRot");
                Assert.Equal("1500", window.Text("txtMaxSpeedRot"));
                window.Show<TabPage>("tabPageMotorDetailsShutter");
                Assert.Equal("12", window.Text("txtVoltageLimit"));

                window.Type("txtHomeSensorPos", "45");
                // Max speed must still read 1500 after Apply, so the loaded value is written back
                // rather than blanked.
                window.Click("cmdApplyMotorRot");
                Assert.Equal("45", window.Ask("domerot gethome"));
                Assert.Equal("1500", window.Ask("domerot getmaxspeed"));
                window.Type("txtMinSpeedShut", "250");
                window.Click("cmdApplyMotorShutter");
                Assert.Equal("250", window.Ask("shutter getminspeed"));

                // These values change behind the form, and no tab is shown again, so they reach
                // the boxes only through the two Reload buttons.
                window.Ask("domerot setstepsperdegree 80");
                window.Ask("shutter setacceleration 700");
                window.Click("cmdReloadMotorRot");
                window.Click("cmdReloadMotorShutter");
                Assert.Equal("80", window.Text("txtStepsPerDegree"));
                Assert.Equal("700", window.Text("txtAccelerationShut"));
            }
        }

        [Fact]
        public void CommandBox()
        {
            using (var window = Window.Connected())
            {
                // Each sent command is appended to textLog as the command, a colon, a space and
                // the answer, ending in CRLF.
                window.Type("textCommand", "wifi getapssid");
                window.Click("cmdSendCommand");
                Assert.Equal("wifi getapssid: Beaver\r\n", window.Text("textLog"));

                window.Type("textCommand", "domerot gethome");
                // The protected OnKeyDown is called by reflection so that Return reaches
                // textCommand_KeyDown, which must send the command and clear the box.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(window.Get<TextBox>("textCommand"), new object[] { new KeyEventArgs(Keys.Return) });
                Assert.Equal("wifi getapssid: Beaver\r\ndomerot gethome: 0\r\n", window.Text("textLog"));
                Assert.Equal("", window.Text("textCommand"));

                // The previous send emptied the box, so clicking Send now gives the prompt instead
                // of sending anything.
                Assert.Equal("Please insert command", window.Click("cmdSendCommand"));
            }
        }
    }
}
