/*
 * Exercises the BeaverTestConf dome window through the Window helper, which builds the form,
 * answers the driver's setup dialog and clicks controls by their field names. Most tests connect
 * through the window's own buttons, then check both the labels the form shows and the state the
 * driver reports, so the two must stay in step. Startup is tested by invoking the non-public
 * Program.Main by reflection and closing the form once it is visible. The static mutex field that
 * Main leaves set is released and disposed before the loop invokes Main again.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ASCOM.DeviceInterface;
using Beaver.test;
using Xunit;

namespace Beavertest.Tests
{
    public class DomeTests
    {
        [Fact]
        public void StartOpensTheWindowOnTopOnlyWithTop()
        {
            var program = typeof(BeaverTestConf).Assembly.GetType("Beaver.test.Program");
            var main = program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // The match on "top" is case-sensitive: "TOP" and no arguments both expect a window
            // that is not topmost.
            foreach (var (args, onTop) in new[] { (new[] { "top" }, true), (new[] { "TOP" }, false), (new string[0], false) })
            {
                BeaverTestConf shown = null;
                // Starting from the opposite of the expected value makes the assertion fail if the
                // form never appears and the callback never runs.
                bool topMost = !onTop;
                Window.Answering(form => form is BeaverTestConf, form =>
                {
                    shown = (BeaverTestConf)form;
                    topMost = form.TopMost;
                    form.Close();
                }, () => main.Invoke(null, new object[] { args }));
                // The instance's mutex goes as its process would end.
                var mutex = (System.Threading.Mutex)program.GetField("mutex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                mutex.ReleaseMutex();
                mutex.Dispose();
                Assert.NotNull(shown);
                Assert.Equal(onTop, topMost);
            }
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            // Connected has already clicked Connect once, so the button reads "Disconnect" and a
            // second click disconnects.
            using (var window = Window.Connected())
            {
                Assert.Equal("Disconnect", window.Text("buttonConnect"));
                Assert.Equal("Dome online", window.Text("lblDomeStatus"));
                window.Click("buttonConnect");
                Assert.Equal("Connect", window.Text("buttonConnect"));
                Assert.Equal("Dome offline", window.Text("lblDomeStatus"));
                Assert.Equal("Shutter offline", window.Text("lblShutterStatus"));
                Assert.False(window.Driver.Connected);
            }
            // Without the rotator role the window shows no dome.
            using (var window = Window.Connected(rotator: false))
                Assert.Equal("-- no dome --", window.Text("lblDomeStatus"));
        }

        [Fact]
        public void SetupShowsTheDriversDialog()
        {
            using (var window = new Window())
            {
                // Setup only answers the dialog and does not connect, so the button still reads
                // "Connect".
                window.Setup(false, "3MP");
                Assert.True(window.Driver.CommandBool("isBeaver3mp"));
                Assert.False(window.Driver.CommandBool("isRotatorRole"));
                Assert.Equal("Connect", window.Text("buttonConnect"));
            }
        }

        [Fact]
        public void DomeMotion()
        {
            using (var window = Window.Connected())
            {
                // The home position is set on the controller directly, so btnHome must bring the
                // dome to exactly 90.5.
                window.Ask("domerot sethome 90.5");
                window.Click("btnHome");
                Assert.Equal(90.5, window.Driver.Azimuth);
                // Park is saved while the dome is at 90.5, so returning to 90.5 after Rotate
                // proves the park position was stored.
                window.Click("btnSetPark");
                window.Click("btnRotate");
                // Rotate asks for a whole degree, so it always leaves 90.5.
                Assert.Contains(window.Driver.Azimuth, Enumerable.Range(0, 360).Select(degree => (double)degree));
                window.Click("btnPark");
                Assert.Equal(90.5, window.Driver.Azimuth);

                window.Driver.SlewToAzimuth(357);
                // A step wraps past north: 357 plus 5 is 362, reported as 2, and CCW takes 2 minus
                // 5, which is -3, back to 357.
                window.Click("btnMoveCW");
                Assert.Equal(2, window.Driver.Azimuth);
                window.Click("btnMoveCCW");
                Assert.Equal(357, window.Driver.Azimuth);
            }
        }

        [Fact]
        public void ShutterOpenCloseAndStatusText()
        {
            using (var window = Window.Connected())
            {
                window.Click("btnOpen");
                Assert.Equal(ShutterState.shutterOpen, window.Driver.ShutterStatus);
                // The driver's state changes at once, but the label follows later from the
                // window's timers, so the test waits for it.
                Window.WaitFor(() => window.Text("lblShutterStatus") == "Shutter Open");
                window.Click("btnClose");
                Assert.Equal(ShutterState.shutterClosed, window.Driver.ShutterStatus);
                Window.WaitFor(() => window.Text("lblShutterStatus") == "Shutter Closed");
            }
            using (var window = Window.Connected(rotator: false))
                Window.WaitFor(() => window.Text("lblShutterStatus") == "Shutter connected directly");
        }

        [Fact]
        public void CalibrationButtonsAndStopAll()
        {
            using (var window = Window.Connected())
            {
                foreach (var button in new[] { "btnCalibrateShutter", "btnCalibrateRotation", "btnMeasureHome", "btnFindHome", "btnStopAll" })
                {
                    // Clearing the label first means the assertion sees only text that this
                    // button's click set.
                    window.Get<Label>("lblShutterStatus").Text = "";
                    window.Click(button);
                    Assert.Equal(button == "btnStopAll" ? "Shutter Closed" : "Calibrating", window.Text("lblShutterStatus"));
                }
                // The controller keeps a failure message for a command that it does not know.
                Assert.Equal("", window.Ask("seletek getfailuremsg"));
            }
        }

        [Fact]
        public void KeyFiltersLetOnlyNumbersAndAddressesThrough()
        {
            // OnKeyPress is protected, so it is invoked by reflection to run the box's KeyPress
            // handlers as a real key would.
            var onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            var addresses = new[] { "txShutterBIP", "txBIP", "txBNetmask", "txBGateway" };
            var numbers = new[] { "txShutterBPort", "txBPort", "txtStepsPerDegree", "txtMinSpeedRot", "txtMaxSpeedRot", "txtAccelerationRot",
                "txtHomeSensorSize", "txtHomeSensorPos", "txtMinSpeedShut", "txtMaxSpeedShut", "txtAccelerationShut", "txtVoltageLimit" };
            using (var window = new Window())
            {
                foreach (var box in addresses.Concat(numbers))
                {
                    foreach (var key in new[] { '7', '\b', '.', 'a' })
                    {
                        var press = new KeyPressEventArgs(key);
                        onKeyPress.Invoke(window.Get<TextBox>(box), new object[] { press });
                        // Digits and backspace pass in every box, a dot passes only in the address
                        // boxes, and a letter passes nowhere.
                        bool passes = char.IsDigit(key) || key == '\b' || (key == '.' && addresses.Contains(box));
                        // Handled set to true means the key was refused, so it must be the
                        // opposite of passes.
                        Assert.True(passes != press.Handled, box + " " + key);
                    }
                }
            }
        }
    }
}
