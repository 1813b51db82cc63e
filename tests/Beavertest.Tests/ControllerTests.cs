/*
 * Checks the firmware tab, the two upgrade buttons and the 3MP tab against the in-memory Dome,
 * with the model chosen through Window.Connected. The version test also needs a server giving
 * newest-firmware files from the folder named by FIRMWARE_DIR. It moves one of those files away
 * for a moment and restores it afterwards. The upgrade tests wait for a background download in the
 * Dome and watch the progress bar and its timer. The 3MP tests seed controller values, then wait
 * for the polled labels or send button commands. They read results back with Ask and from the
 * trace written to Console.Error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Beavertest.Tests
{
    public class ControllerTests
    {
        [Fact]
        public void FirmwareVersions()
        {
            // Each pair gives the model for the Dome and the newest-firmware text expected. With
            // model None, the tab must show Error.
            foreach (var (model, newest) in new[] { ("2.2m", "1.3.0"), ("3MP", "1.3.1"), ("None", "Error") })
            {
                using (var window = Window.Connected(true, model))
                {
                    window.Show<TabPage>("tabPageFirmware");
                    // The Dome answers seletek version with "version 123", and the tab must show
                    // that as 1.2.3.
                    Assert.Equal("1.2.3", window.Text("lblVersionFirmware"));
                    Assert.Equal("1.0.0", window.Text("lblVersionSoftware"));
                    Assert.Equal(newest, window.Text("lblVersionNewFirmware"));
                }
            }
            // Without a current .dat the server answers 404, and the tab shows the error.
            var dat = Path.Combine(Environment.GetEnvironmentVariable("FIRMWARE_DIR") ?? "/tmp/beaver-firmware", "beaver/current/beaver.dat");
            // The file is moved aside rather than deleted, and the finally block moves it back so
            // that later tests still find it.
            File.Move(dat, dat + ".away");
            try
            {
                using (var window = Window.Connected())
                {
                    window.Show<TabPage>("tabPageFirmware");
                    Assert.Equal("Error", window.Text("lblVersionNewFirmware"));
                }
            }
            finally
            {
                File.Move(dat + ".away", dat);
            }
        }

        [Fact]
        public void UpgradeFillsTheBarThenHidesIt()
        {
            using (var window = Window.Connected())
            {
                // Both buttons are tried in turn on one connection, so the second run also proves
                // the first left no update running.
                foreach (var button in new[] { "cmdUpgrade", "cmdUpgradeAlt" })
                {
                    var bar = window.Get<ProgressBar>("pBarUpdate");
                    // The Dome's httpotaupdate starts a background download and answers 0 at once.
                    // Fwupdateinprogress then gives the bytes received so far and returns to 0
                    // when that thread ends, whether the download finished or failed.
                    Assert.Null(window.Click(button));
                    // The bar must first appear, then timerProgressBar must stop, and by that
                    // point the bar is hidden again.
                    Window.WaitFor(() => bar.Visible);
                    Window.WaitFor(() => !window.Get<Timer>("timerProgressBar").Enabled);
                    Assert.False(bar.Visible);
                    Assert.Equal(65536, bar.Maximum);
                    // Value equal to Maximum means the bar was left full when it was hidden.
                    Assert.Equal(bar.Maximum, bar.Value);
                }
            }
        }

        [Fact]
        public void UpgradeWithoutModelIsRefused()
        {
            using (var window = Window.Connected(true, "None"))
            {
                // With model None, the Dome answers an httpotaupdate that has no URL with "Error:
                // model unknown". The plain button refuses, the alternate one reports a failed
                // start, and neither may start the progress timer.
                Assert.Equal("Cannot determine the model. Please use the 'alternate' button", window.Click("cmdUpgrade"));
                Assert.Equal("Error starting the update", window.Click("cmdUpgradeAlt"));
                Assert.False(window.Get<Timer>("timerProgressBar").Enabled);
            }
        }

        [Fact]
        public void ThreeMPPollingGroupsInTurn()
        {
            using (var window = Window.Connected(true, "3MP"))
            {
                // After opening, the Dome answers shutter status and flap status with 0 and
                // substatus with 8, which the label must show as Shutter open/At destination
                // sensor/Flaps open.
                window.Click("btnOpen");
                // These seeds differ from the Dome's starting values, so the labels are seen
                // reading the controller.
                window.Ask("shutter setcalibrationstatus 7");
                window.Ask("cfw300 setmaxspeed 900");
                // An unknown command makes the Dome store "Error: unknown command wrong command"
                // as seletek failuremsg, which the failure label shows.
                window.Ask("wrong command");
                window.Show<TabPage>("tabPage3MP");
                // The labels fill over several polling ticks, so each group is awaited in turn.
                // The assert after each wait relies on a label that fills with the awaited one.
                Window.WaitFor(() => window.Text("lbl3MPStatusValue") == "Shutter open/At destination sensor/Flaps open");
                Assert.Equal("Error: unknown command wrong command", window.Text("lbl3MPFailureValue"));
                Window.WaitFor(() => window.Text("lbl3MPCalibStatusValue") == "7/None");
                Window.WaitFor(() => window.Text("lbl3MPTargetPosValue") == "0");
                Assert.Equal("0/0", window.Text("lbl3MPPosValue"));
                // The seeded cfw300 value of 900 comes last, after two starting values of 2000.
                Window.WaitFor(() => window.Text("lbl3MPSpeedMaxValue") == "2000/2000/900");
                Assert.Equal("100/100/100", window.Text("lbl3MPSpeedMinValue"));
                Window.WaitFor(() => window.Text("lbl3MPReverseValue") == "0");
                Assert.Equal("0/0", window.Text("lbl3MPSpeedCurrentValue"));
                // The safety override starts at 0 in the Dome, so only No safety may be enabled.
                Assert.True(window.Get<Button>("btnNoSafety").Enabled);
                Assert.False(window.Get<Button>("btnSafetyOn").Enabled);
            }
        }

        [Fact]
        public void ThreeMPButtonsGoThroughTheRotator()
        {
            using (var window = Window.Connected(true, "3MP"))
            {
                // Console.Error is swapped because the TraceLogger writes there, which lets the
                // test read the sent command and its answer. The finally block restores the stream
                // for other tests.
                var log = new StringWriter();
                var error = Console.Error;
                Console.SetError(log);
                try
                {
                    window.Type("txtEncGoToPos", "1234");
                    window.Click("btnApplyEncGoToPos");
                    window.Type("txtCfwMinSpeed", "150");
                    window.Click("btnApplyCfwMinSpeed");
                    window.Type("txtCfwMaxSpeed", "1800");
                    window.Click("btnApplyCfwMaxSpeed");
                    window.Type("txt3MPSpeedCurrent", "55");
                    window.Click("btnApply3MPSpeedCurrent");
                    window.Click("btnShutterCalibrate");
                    window.Click("btnLumiCalibrate");
                    window.Ask("wrong command");
                    window.Click("btnClearError");
                }
                finally
                {
                    Console.SetError(error);
                }
                // The Dome strips the quotes from the sendtoshutter value and runs lumi goto with
                // value "0 1234 1". It stores the second word, 1234, as pos, posreq and encoder
                // pos.
                Assert.Contains("dome sendtoshutter \"lumi goto 0 1234 1\"-->0", log.ToString());
                Assert.Equal("1234", window.Ask("lumi getposreq"));
                // The Cfw speed buttons are checked against shutter minspeed and maxspeed, not the
                // cfw300 keys.
                Assert.Equal("150", window.Ask("shutter getminspeed"));
                Assert.Equal("1800", window.Ask("shutter getmaxspeed"));
                Assert.Equal("55", window.Ask("lumi getspeed"));
                // Either calibrate command makes the Dome set that unit's calibrationstatus to 2.
                Assert.Equal("2", window.Ask("shutter getcalibrationstatus"));
                Assert.Equal("2", window.Ask("lumi getcalibrationstatus"));
                // Clear error must empty the message that the unknown command stored just before.
                Assert.Equal("", window.Ask("seletek getfailuremsg"));

                // The override is read back at once, but the buttons' enabled state is awaited,
                // since it changes later than the setting.
                window.Click("btnNoSafety");
                Assert.Equal("1", window.Ask("safetyoverride globalget"));
                Window.WaitFor(() => !window.Get<Button>("btnNoSafety").Enabled);
                Assert.True(window.Get<Button>("btnSafetyOn").Enabled);
                window.Click("btnSafetyOn");
                Assert.Equal("0", window.Ask("safetyoverride globalget"));
                Window.WaitFor(() => !window.Get<Button>("btnSafetyOn").Enabled);
                Assert.True(window.Get<Button>("btnNoSafety").Enabled);
            }
        }
    }
}
