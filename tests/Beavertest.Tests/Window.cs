using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Beaver.test;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Beavertest.Tests
{
    /// <summary>
    /// Drives BeaverTestConf as a user does: made and shown by its own constructor, connected with its
    /// own Connect button, its controls reached by their field names.
    /// </summary>
    internal sealed class Window : IDisposable
    {
        public readonly BeaverTestConf Form = new BeaverTestConf(true, new SharedResources.SharedResources(), null);

        /// <summary>A window connected to a controller chosen in the driver's setup dialog.</summary>
        public static Window Connected(bool rotator = true, string model = "2.2m")
        {
            var window = new Window();
            window.Setup(rotator, model);
            window.Click("buttonConnect");
            return window;
        }

        public T Get<T>(string field)
        {
            return (T)typeof(BeaverTestConf).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public string Text(string control) => Get<Control>(control).Text;

        public ASCOM.DriverAccess.Dome Driver => Get<ASCOM.DriverAccess.Dome>("driver");

        /// <summary>Asks the controller directly, as the test's own look at its state.</summary>
        public string Ask(string command) => Driver.CommandString(command, false);

        /// <summary>Brings the control's tab to the front as a click on the tab does, entering the page.</summary>
        public T Show<T>(string control) where T : Control
        {
            var found = Get<T>(control);
            var page = found as TabPage ?? found.Parent.Parent as TabPage;
            var tabs = Get<TabControl>("tabControl");
            if (page != null && tabs.SelectedTab != page)
            {
                tabs.Focus();
                tabs.SelectedTab = page;
            }
            Application.DoEvents();
            return found;
        }

        public void Type(string box, string text) => Show<TextBox>(box).Text = text;

        /// <summary>Clicks the button; a message box that the click shows is answered, and its text returned.</summary>
        public string Click(string button, DialogResult answer = DialogResult.OK)
        {
            string message = null;
            Answering(form => form.GetType().Name == "MessageBoxForm", box =>
            {
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                box.DialogResult = answer;
            }, () => Show<Button>(button).PerformClick());
            return message;
        }

        /// <summary>Setup, answering the driver's dialog with the role and model given.</summary>
        public void Setup(bool rotator, string model)
        {
            Answering(form => form.Text == "Dome stand-in setup", dialog =>
            {
                var controls = dialog.Controls[0].Controls.Cast<Control>();
                ((CheckBox)controls.First(c => c.Text == "Rotator role")).Checked = rotator;
                ((RadioButton)controls.First(c => c.Text == model)).Checked = true;
                dialog.DialogResult = DialogResult.OK;
            }, () => Show<Button>("buttonSetup").PerformClick());
        }

        /// <summary>Runs act while a timer waits for the modal form that it may open and answers it.</summary>
        public static void Answering(Func<Form, bool> wanted, Action<Form> answer, Action act)
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && wanted(f));
                    if (form == null)
                        return;
                    timer.Stop();
                    answer(form);
                };
                timer.Start();
                act();
            }
        }

        /// <summary>Lets the window's timers run until done holds.</summary>
        public static void WaitFor(Func<bool> done, int seconds = 20)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }
}
