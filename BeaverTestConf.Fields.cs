#pragma warning disable
using System;
using System.Windows.Forms;

namespace Beaver.test
{
    public partial class BeaverTestConf : Form
    {
		#region Variables
		static Scheduler scheduler;

        private static readonly string[] CalibrationStatus = { "None", "In progress", "Success", "Failed"};
        private static readonly string[] ShutterStatus = { "Shutter open", "Shutter Closed", "Shutter Opening", "Shutter Closing", "Shutter Error", "Unknown error" };
        private static readonly string[] ShutterSubStatus = { "Only Shutter at origin sensor", "Only Shutter moving", "Both at origin sensor", "Both Pre-Flag", "Both Post-Flap", "Horizon at origin sensor", "Horizon Pre-Flap", "Horizon Post-Flap", "At destination sensor", "Error"  };
        private static readonly string[] FlapsStatus = { "Flaps open", "Flaps Closed", "Flaps Opening", "Flaps Closing", "Flaps Error", "Flaps Undefined" };
        /// <summary>
        /// Declared dynamic, so member calls on it are bound at run time, and a missing or mistyped
        /// member fails only when that call runs.
        /// </summary>
        static dynamic baseDriver;
        static Action<int, int> driverMessage;
        static SharedResources.SharedResources sharedResources;
        /// <summary>
        /// Built during type initialization with Enabled set, so tracing is on from the first use
        /// of the class.
        /// </summary>
        static readonly ASCOM.Utilities.TraceLogger traceLogger = new ASCOM.Utilities.TraceLogger("", "BeaverTest") { Enabled = true };
        private ASCOM.DriverAccess.Dome driver;
        private int timerCount;
        private int NewFirmwareSize;
		#endregion

		/// <summary>
		/// The static fields are overwritten by each new form, so every instance uses the resources
		/// and callback passed most recently.
		/// </summary>
		public BeaverTestConf(bool visible, SharedResources.SharedResources sharedResources, Action<int,int> driverMessage)
        {
            // Must run before Show so the controls exist when the form is displayed.
            InitializeComponent();
            BeaverTestConf.sharedResources = sharedResources;
            BeaverTestConf.driverMessage = driverMessage;
            // When visible is false the shared fields are still set, but the form stays hidden.
            if (visible)
                Show();
        }
    }
}
