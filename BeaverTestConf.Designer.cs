using System;
using System.Windows.Forms;

namespace Beaver.test
{
    partial class BeaverTestConf
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the window: the connection row above the tabs, one tab per job, each box and value
        /// label with its caption beside it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerStatus = new System.Windows.Forms.Timer(this.components) { Enabled = true, Interval = 1000 };
            this.timerStatus.Tick += this.timerStatus_Tick;
            this.timerProgressBar = new System.Windows.Forms.Timer(this.components) { Interval = 500 };
            this.timerProgressBar.Tick += this.timerProgressBar_Tick;

            this.buttonConnect = NewButton("Connect", this.buttonConnect_Click);
            this.buttonSetup = NewButton("Setup", this.buttonSetup_Click);
            this.lblDomeStatus = NewLabel("Dome offline");
            this.lblShutterStatus = NewLabel("Shutter offline");

            this.btnHome = NewButton("Home", this.btnHome_Click);
            this.btnPark = NewButton("Park", this.btnPark_Click);
            this.btnSetPark = NewButton("Set park", this.btnSetPark_Click);
            this.btnRotate = NewButton("Rotate", this.btnRotate_Click);
            this.btnMoveCW = NewButton("CW", this.btnMoveCW_Click);
            this.btnMoveCCW = NewButton("CCW", this.btnMoveCCW_Click);
            this.btnOpen = NewButton("Open", this.btnOpen_Click);
            this.btnClose = NewButton("Close", this.btnClose_Click);
            this.btnCalibrateShutter = NewButton("Calibrate shutter", this.btnCalibrateShutter_Click);
            this.btnCalibrateRotation = NewButton("Calibrate rotation", this.btnCalibrateRotation_Click);
            this.btnMeasureHome = NewButton("Measure home", this.btnMeasureHome_Click);
            this.btnFindHome = NewButton("Find home", this.btnFindHome_Click);
            this.btnStopAll = NewButton("Stop all", this.btnStopAll_Click);
            this.tabPageDome = NewPage("Dome", null, this.btnHome, this.btnPark, this.btnSetPark, this.btnRotate, this.btnMoveCW, this.btnMoveCCW,
                this.btnOpen, this.btnClose, this.btnCalibrateShutter, this.btnCalibrateRotation, this.btnMeasureHome, this.btnFindHome, this.btnStopAll);

            this.chkSTAAct = new CheckBox { Text = "Active", AutoSize = true };
            this.chkSTAAct.CheckedChanged += this.chkSTAAct_CheckedChanged;
            this.txBSSID = NewBox(null);
            this.txBPass = NewBox(null);
            this.rdDHCP = new RadioButton { Text = "DHCP", AutoSize = true, Checked = true };
            this.rdDHCP.CheckedChanged += this.rdDHCP_CheckedChanged;
            this.rdStaticIP = new RadioButton { Text = "Static IP", AutoSize = true };
            this.rdStaticIP.CheckedChanged += this.rdStaticIP_CheckedChanged;
            this.txBIP = NewBox(this.txBIP_KeyPress);
            this.txBNetmask = NewBox(this.txBNetmask_KeyPress);
            this.txBGateway = NewBox(this.txBGateway_KeyPress);
            this.txBPort = NewBox(this.txBPort_KeyPress);
            this.cmdGetSTAConfig = NewButton("Reload", this.cmdGetSTAConfig_Click);
            this.cmdApplySTAConfig = NewButton("Apply", this.ApplySTAConfig_Click);
            this.tabPageConfigure = NewPage("Station", this.tabPageConfigure_Enter, NewLabel("Station mode"), this.chkSTAAct,
                NewLabel("SSID"), this.txBSSID, NewLabel("Password"), this.txBPass, this.rdDHCP, this.rdStaticIP,
                NewLabel("IP address"), this.txBIP, NewLabel("Netmask"), this.txBNetmask, NewLabel("Gateway"), this.txBGateway,
                NewLabel("UDP port"), this.txBPort, this.cmdGetSTAConfig, this.cmdApplySTAConfig);

            this.chkAPActive = new CheckBox { Text = "Active", AutoSize = true };
            this.chkAPActive.CheckedChanged += this.chkAPActive_CheckedChanged;
            this.txtAPSSID = NewBox(null);
            this.cmdGetAPConfig = NewButton("Reload", this.cmdGetAPConfig_Click);
            this.cmdApplyAPConfig = NewButton("Apply", this.ApplyAPConfig_Click);
            this.tabPageConfigureAP = NewPage("Access point", this.tabPageConfigureAP_Enter, NewLabel("Access point"), this.chkAPActive,
                NewLabel("SSID"), this.txtAPSSID, this.cmdGetAPConfig, this.cmdApplyAPConfig);

            this.txShutterBIP = NewBox(this.txShutterBIP_KeyPress);
            this.txShutterBPort = NewBox(this.txShutterBPort_KeyPress);
            this.cmdGetShutterConfig = NewButton("Reload", this.cmdGetShutterConfig_Click);
            this.cmdApplyShutterConfig = NewButton("Apply", this.cmdApplyShutterConfig_Click);
            this.tabPageConfigureROT = NewPage("Rotator", this.tabPageConfigureROT_Enter, NewLabel("Shutter IP address"), this.txShutterBIP,
                NewLabel("Shutter port"), this.txShutterBPort, this.cmdGetShutterConfig, this.cmdApplyShutterConfig);

            this.txtStepsPerDegree = NewBox(this.txtStepsPerDegree_KeyPress);
            this.txtAccelerationRot = NewBox(this.txtAccelerationRot_KeyPress);
            this.txtMaxSpeedRot = NewBox(this.txtMaxSpeedRot_KeyPress);
            this.txtMinSpeedRot = NewBox(this.txtMinSpeedRot_KeyPress);
            this.txtHomeSensorPos = NewBox(this.txtHomeSensorPos_KeyPress);
            this.txtHomeSensorSize = NewBox(this.txtHomeSensorSize_KeyPress);
            this.cmdReloadMotorRot = NewButton("Reload", this.cmdReloadMotorRot_Click);
            this.cmdApplyMotorRot = NewButton("Apply", this.cmdApplyMotorRot_Click);
            this.tabPageMotorDetailsRot = NewPage("Rotator motor", this.tabPageMotorDetailsRot_Enter,
                NewLabel("Steps per degree"), this.txtStepsPerDegree, NewLabel("Acceleration"), this.txtAccelerationRot,
                NewLabel("Max speed"), this.txtMaxSpeedRot, NewLabel("Min speed"), this.txtMinSpeedRot,
                NewLabel("Home sensor position"), this.txtHomeSensorPos, NewLabel("Home sensor size (deg)"), this.txtHomeSensorSize,
                this.cmdReloadMotorRot, this.cmdApplyMotorRot);

            this.txtAccelerationShut = NewBox(this.txtAccelerationShut_KeyPress);
            this.txtMaxSpeedShut = NewBox(this.txtMaxSpeedShut_KeyPress);
            this.txtMinSpeedShut = NewBox(this.txtMinSpeedShut_KeyPress);
            this.txtVoltageLimit = NewBox(this.txtVoltageLimit_KeyPress);
            this.cmdReloadMotorShutter = NewButton("Reload", this.cmdReloadMotorShutter_Click);
            this.cmdApplyMotorShutter = NewButton("Apply", this.cmdApplyMotorShutter_Click);
            this.tabPageMotorDetailsShutter = NewPage("Shutter motor", this.tabPageMotorDetailsShutter_Enter,
                NewLabel("Acceleration"), this.txtAccelerationShut, NewLabel("Max speed"), this.txtMaxSpeedShut,
                NewLabel("Min speed"), this.txtMinSpeedShut, NewLabel("Voltage limit"), this.txtVoltageLimit,
                this.cmdReloadMotorShutter, this.cmdApplyMotorShutter);

            this.lblVersionFirmware = NewLabel("");
            this.lblVersionSoftware = NewLabel("");
            this.lblVersionNewFirmware = NewLabel("");
            this.pBarUpdate = new ProgressBar { Visible = false };
            this.cmdUpgrade = NewButton("Upgrade", this.cmdUpgrade_Click);
            this.cmdUpgradeAlt = NewButton("Upgrade (alternate)", this.cmdUpgradeAlt_Click);
            this.tabPageFirmware = NewPage("Firmware", this.tabPageFirmware_Enter, NewLabel("Controller firmware"), this.lblVersionFirmware,
                NewLabel("This program"), this.lblVersionSoftware, NewLabel("Newest firmware"), this.lblVersionNewFirmware,
                NewLabel("Progress"), this.pBarUpdate, this.cmdUpgrade, this.cmdUpgradeAlt);

            this.textCommand = NewBox(null);
            this.textCommand.KeyDown += this.textCommand_KeyDown;
            this.cmdSendCommand = NewButton("Send", this.cmdSendCommand_Click);
            this.textLog = new TextBox { Multiline = true, Width = 300, Height = 120 };
            this.tabPageCommand = NewPage("Command", null, this.textCommand, this.cmdSendCommand, NewLabel("Answer"), this.textLog);

            this.lbl3MPStatusValue = NewLabel("");
            this.lbl3MPFailureValue = NewLabel("");
            this.lbl3MPCalibStatusValue = NewLabel("");
            this.lbl3MPPosValue = NewLabel("");
            this.lbl3MPTargetPosValue = NewLabel("");
            this.lbl3MPSpeedMinValue = NewLabel("");
            this.lbl3MPSpeedMaxValue = NewLabel("");
            this.lbl3MPSpeedCurrentValue = NewLabel("");
            this.lbl3MPReverseValue = NewLabel("");
            this.txtEncGoToPos = NewBox(null);
            this.btnApplyEncGoToPos = NewButton("Go to position", this.btnApplyEncGoToPos_Click);
            this.btnShutterCalibrate = NewButton("Calibrate shutter", this.btnShutterCalibrate_Click);
            this.btnLumiCalibrate = NewButton("Calibrate lumi", this.btnLumiCalibrate_Click);
            this.btnClearError = NewButton("Clear error", this.btnClearError_Click);
            this.txtCfwMinSpeed = NewBox(null);
            this.btnApplyCfwMinSpeed = NewButton("Set min speed", this.btnApplyCfwMinSpeed_Click);
            this.txtCfwMaxSpeed = NewBox(null);
            this.btnApplyCfwMaxSpeed = NewButton("Set max speed", this.btnApplyCfwMaxSpeed_Click);
            this.txt3MPSpeedCurrent = NewBox(null);
            this.btnApply3MPSpeedCurrent = NewButton("Set speed", this.btnApply3MPSpeedCurrent_Click);
            this.btnSafetyOn = NewButton("Safety on", this.btnSafetyOn_Click);
            this.btnNoSafety = NewButton("No safety", this.btnNoSafety_Click);
            this.tabPage3MP = NewPage("3MP", null, NewLabel("Status"), this.lbl3MPStatusValue, NewLabel("Failure"), this.lbl3MPFailureValue,
                NewLabel("Calibration"), this.lbl3MPCalibStatusValue, NewLabel("Position"), this.lbl3MPPosValue,
                NewLabel("Target position"), this.lbl3MPTargetPosValue, NewLabel("Min speed"), this.lbl3MPSpeedMinValue,
                NewLabel("Max speed"), this.lbl3MPSpeedMaxValue, NewLabel("Speed"), this.lbl3MPSpeedCurrentValue,
                NewLabel("Reverse"), this.lbl3MPReverseValue, this.txtEncGoToPos, this.btnApplyEncGoToPos,
                this.txtCfwMinSpeed, this.btnApplyCfwMinSpeed, this.txtCfwMaxSpeed, this.btnApplyCfwMaxSpeed,
                this.txt3MPSpeedCurrent, this.btnApply3MPSpeedCurrent, this.btnShutterCalibrate, this.btnLumiCalibrate,
                this.btnClearError, this.btnSafetyOn, this.btnNoSafety);

            this.tabControl = new TabControl { Dock = DockStyle.Fill };
            this.tabControl.TabPages.AddRange(new[] { this.tabPageDome, this.tabPageConfigure, this.tabPageConfigureAP, this.tabPageConfigureROT,
                this.tabPageMotorDetailsRot, this.tabPageMotorDetailsShutter, this.tabPageFirmware, this.tabPageCommand, this.tabPage3MP });
            var panelConnection = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            panelConnection.Controls.AddRange(new Control[] { this.buttonConnect, this.buttonSetup, this.lblDomeStatus, this.lblShutterStatus });

            this.ClientSize = new System.Drawing.Size(700, 480);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(panelConnection);
            this.Text = "Beaver test";
        }

        private static Button NewButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static TextBox NewBox(KeyPressEventHandler keyPress)
        {
            var box = new TextBox { Width = 150 };
            box.KeyPress += keyPress;
            return box;
        }

        private static Label NewLabel(string text)
        {
            return new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left };
        }

        /// <summary>
        /// A tab page whose controls fill a two-column table row by row, so a caption stands beside its control.
        /// </summary>
        private static TabPage NewPage(string text, EventHandler enter, params Control[] controls)
        {
            var table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoScroll = true };
            table.Controls.AddRange(controls);
            var page = new TabPage(text);
            page.Controls.Add(table);
            page.Enter += enter;
            return page;
        }

        #endregion

        private System.Windows.Forms.Timer timerStatus, timerProgressBar;
        private Button buttonConnect, buttonSetup;
        private Label lblDomeStatus, lblShutterStatus;
        private TabControl tabControl;
        private TabPage tabPageDome, tabPageConfigure, tabPageConfigureAP, tabPageConfigureROT, tabPageMotorDetailsRot,
            tabPageMotorDetailsShutter, tabPageFirmware, tabPageCommand, tabPage3MP;
        private Button btnHome, btnPark, btnSetPark, btnRotate, btnMoveCW, btnMoveCCW, btnOpen, btnClose,
            btnCalibrateShutter, btnCalibrateRotation, btnMeasureHome, btnFindHome, btnStopAll;
        private CheckBox chkSTAAct, chkAPActive;
        private RadioButton rdDHCP, rdStaticIP;
        private TextBox txBSSID, txBPass, txBIP, txBNetmask, txBGateway, txBPort, txtAPSSID, txShutterBIP, txShutterBPort;
        private Button cmdGetSTAConfig, cmdApplySTAConfig, cmdGetAPConfig, cmdApplyAPConfig, cmdGetShutterConfig, cmdApplyShutterConfig;
        private TextBox txtStepsPerDegree, txtAccelerationRot, txtMaxSpeedRot, txtMinSpeedRot, txtHomeSensorPos, txtHomeSensorSize,
            txtAccelerationShut, txtMaxSpeedShut, txtMinSpeedShut, txtVoltageLimit;
        private Button cmdReloadMotorRot, cmdApplyMotorRot, cmdReloadMotorShutter, cmdApplyMotorShutter;
        private Label lblVersionFirmware, lblVersionSoftware, lblVersionNewFirmware;
        private ProgressBar pBarUpdate;
        private Button cmdUpgrade, cmdUpgradeAlt;
        private TextBox textCommand, textLog;
        private Button cmdSendCommand;
        private Label lbl3MPStatusValue, lbl3MPFailureValue, lbl3MPCalibStatusValue, lbl3MPPosValue, lbl3MPTargetPosValue,
            lbl3MPSpeedMinValue, lbl3MPSpeedMaxValue, lbl3MPSpeedCurrentValue, lbl3MPReverseValue;
        private TextBox txtEncGoToPos, txtCfwMinSpeed, txtCfwMaxSpeed, txt3MPSpeedCurrent;
        private Button btnApplyEncGoToPos, btnShutterCalibrate, btnLumiCalibrate, btnClearError, btnApplyCfwMinSpeed,
            btnApplyCfwMaxSpeed, btnApply3MPSpeedCurrent, btnSafetyOn, btnNoSafety;
    }
}
