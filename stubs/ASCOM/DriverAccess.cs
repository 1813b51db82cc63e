// Stand-in for the ASCOM Platform's ASCOM.DriverAccess.Dome client, the dome driver behind it and the
// controller (rotator and shutter) behind that. It keeps the controller's state in memory for the life
// of the instance and answers from it; SetupDialog chooses the simulated controller.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ASCOM.DeviceInterface;

namespace ASCOM.DriverAccess
{
    public class Dome
    {
        private const string FirmwareVersion = "123";

        // The controller's settings, "<unit> <name>", as "<unit> get<name>" answers them.
        private readonly Dictionary<string, string> settings = new Dictionary<string, string>
        {
            { "wifi staact", "0" }, { "wifi stassid", "" }, { "wifi stapass", "" }, { "wifi apact", "1" }, { "wifi apssid", "Beaver" },
            { "seletek dhcp", "1" }, { "seletek tip", "0.0.0.0" }, { "seletek tnm", "0.0.0.0" }, { "seletek tgw", "0.0.0.0" },
            { "seletek udplis", "10000" }, { "seletek failuremsg", "" },
            { "dome shutterip", "0.0.0.0" }, { "dome shutterport", "10000" },
            { "domerot stepsperdegree", "100" }, { "domerot acceleration", "1000" }, { "domerot maxspeed", "2000" },
            { "domerot minspeed", "100" }, { "domerot home", "0" }, { "domerot homesenssizedeg", "2" },
            { "shutter acceleration", "1000" }, { "shutter maxspeed", "2000" }, { "shutter minspeed", "100" }, { "shutter safevoltage", "11" },
            { "shutter calibrationstatus", "0" }, { "lumi calibrationstatus", "0" },
            { "lumi pos", "0" }, { "lumi posreq", "0" }, { "encoder pos", "0" }, { "encoder reverse", "0" },
            { "lumi speed", "0" }, { "lumi minspeed", "100" }, { "lumi maxspeed", "2000" },
            { "cfw300 speed", "0" }, { "cfw300 minspeed", "100" }, { "cfw300 maxspeed", "2000" },
            { "safetyoverride global", "0" }
        };

        private bool rotatorRole = true;
        private string model = "2.2m";
        private double parkAzimuth;
        private int firmwareReceived;

        /// <summary>
        /// The progId is ignored here, whereas the ASCOM client creates and holds the driver
        /// registered under that ProgID.
        /// </summary>
        public Dome(string progId)
        {
        }

        /// <summary>
        /// This is a plain flag here, whereas setting Connected on the ASCOM client connects or
        /// disconnects the driver.
        /// </summary>
        public bool Connected { get; set; }

        public double Azimuth { get; private set; }

        public ShutterState ShutterStatus { get; private set; } = ShutterState.shutterClosed;

        /// <summary>
        /// The azimuth changes at once here, whereas an ASCOM dome slews asynchronously and reports
        /// Slewing until it arrives.
        /// </summary>
        public void SlewToAzimuth(double azimuth)
        {
            Azimuth = azimuth;
        }

        public void SetPark()
        {
            parkAzimuth = Azimuth;
        }

        public void Park()
        {
            SlewToAzimuth(parkAzimuth);
        }

        public void FindHome()
        {
            SlewToAzimuth(double.Parse(settings["domerot home"], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// This jumps straight to shutterOpen, whereas an ASCOM dome passes through shutterOpening
        /// first; CloseShutter likewise skips shutterClosing.
        /// </summary>
        public void OpenShutter()
        {
            ShutterStatus = ShutterState.shutterOpen;
        }

        public void CloseShutter()
        {
            ShutterStatus = ShutterState.shutterClosed;
        }

        public bool CommandBool(string command, bool raw = false)
        {
            switch (command)
            {
                case "isConnected": return Connected;
                case "isRotatorRole": return rotatorRole;
                case "isBeaver3mp": return model == "3MP";
                case "isBeaver2.2m": return model == "2.2m";
                default: throw new NotSupportedException(command);
            }
        }

        /// <summary>
        /// The ASCOM client passes the text to the driver, but this stub answers it itself from the
        /// settings and the fields above.
        /// </summary>
        public string CommandString(string command, bool raw = false)
        {
            string[] words = command.Split(new[] { ' ' }, 3);
            string verb = words.Length > 1 ? words[1] : "";
            string value = words.Length > 2 ? words[2] : "";
            switch (words[0] + " " + verb)
            {
                case "seletek version":
                    return "version " + FirmwareVersion;
                case "seletek reboot":
                    Connected = false;
                    return "0";
                case "seletek savefs":
                case "seletek applynetc":
                case "dome autocalrot":
                case "dome autocalshutter":
                case "dome abort":
                    return "0";
                case "dome sendtoshutter":
                    return CommandString(value.Trim('"'));
                case "shutter status":
                case "flap status":
                    return ((int)ShutterStatus).ToString();
                case "shutter substatus":
                    // At the destination sensor when open, both at the origin sensor otherwise.
                    return ShutterStatus == ShutterState.shutterOpen ? "8" : "2";
                case "shutter calibrate":
                case "lumi calibrate":
                    settings[words[0] + " calibrationstatus"] = "2";
                    return "0";
                case "lumi goto":
                    settings["lumi posreq"] = settings["lumi pos"] = settings["encoder pos"] = value.Split(' ')[1];
                    return "0";
                case "lumi setspeedusfs":
                    settings["lumi speed"] = value.Split(' ')[1];
                    return "0";
                case "seletek clearfailure":
                    settings["seletek failuremsg"] = "";
                    return "0";
                case "safetyoverride globalget":
                    return settings["safetyoverride global"];
                case "safetyoverride globalset":
                    settings["safetyoverride global"] = value;
                    return "0";
                case "seletek httpotaupdate":
                    return StartFirmwareUpdate(value);
                case "seletek fwupdateinprogress":
                    return firmwareReceived.ToString();
            }
            string key = words[0] + " " + (verb.Length > 3 ? verb.Substring(3) : "");
            if (verb.StartsWith("set"))
            {
                settings[key] = value;
                return "0";
            }
            if (verb.StartsWith("get") && settings.TryGetValue(key, out string answer))
                return answer;
            return settings["seletek failuremsg"] = "Error: unknown command " + command;
        }

        // Fetches the image as the controller would, slowly enough for a person to watch the progress.
        private string StartFirmwareUpdate(string url)
        {
            if (url == "")
            {
                if (model == "2.2m")
                    url = "http://firmware.example/beaver/current/beaver.bin";
                else if (model == "3MP")
                    url = "http://firmware.example/beaver3mp/current/beaver3mp.bin";
                else
                    return "Error: model unknown";
            }
            firmwareReceived = 0;
            new Thread(() =>
            {
                try
                {
                    using (var response = WebRequest.Create(url).GetResponse())
                    using (var image = response.GetResponseStream())
                    {
                        var buffer = new byte[4096];
                        int read;
                        while ((read = image.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            firmwareReceived += read;
                            Thread.Sleep(200);
                        }
                    }
                }
                catch (Exception)
                {
                    // A failed download ends the update as a finished one does.
                }
                firmwareReceived = 0;
            }) { IsBackground = true }.Start();
            return "0";
        }

        /// <summary>
        /// This shows the stub's own role and model choice rather than the driver's setup dialog.
        /// </summary>
        public void SetupDialog()
        {
            var rotator = new CheckBox { Text = "Rotator role", Checked = rotatorRole, AutoSize = true };
            var models = new[] { "2.2m", "3MP", "None" }
                .Select(name => new RadioButton { Text = name, Checked = name == model, AutoSize = true }).ToArray();
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.Add(rotator);
            panel.Controls.AddRange(models);
            panel.Controls.Add(ok);
            using (var dialog = new Form { Text = "Dome stand-in setup", AcceptButton = ok, Width = 240, Height = 220 })
            {
                dialog.Controls.Add(panel);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                rotatorRole = rotator.Checked;
                model = models.First(m => m.Checked).Text;
            }
        }
    }
}
