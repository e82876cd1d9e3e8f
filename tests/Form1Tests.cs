/*
 * Tests that drive Form1 through the Desktop helpers. Each one writes the settings file before
 * creating the form, reaches private handlers and fields by reflection, and checks controls, the
 * screen model or the rewritten file. The tests expect a display with a 1024x768 screen and an
 * 800x600 screen. They run one at a time, since all share one config file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace VirtualScreenMaximizer.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void StartsHiddenWithTheStoredHotkeysAndQuitEndsIt()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = new Form1();
            bool visible = true;
            // The tick fires inside the loop that Application.Run starts, after the form has had
            // 500 ms to hide itself. The quit handler it calls has to end that loop, or
            // Application.Run never returns.
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += delegate
            {
                // Stopped first so a second tick cannot run while the handler quits.
                timer.Stop();
                visible = form.Visible;
                Desktop.Call(form, "quitToolStripMenuItem_Click", form, EventArgs.Empty);
            };
            timer.Start();
            Application.Run(form);

            Assert.False(visible);
            Assert.False(((NotifyIcon)Desktop.Field(form, "notifyIcon1")).Visible);
            // Each box shows what follows the first space of its stored value.
            Assert.Equal("Shift, Control F11", ((TextBox)Desktop.Field(form, "textBoxMaxHK")).Text);
            Assert.Equal("Shift, Control F9", ((TextBox)Desktop.Field(form, "textBoxResHK")).Text);
        }

        [Fact]
        public void ConfigWindowDrawsEachScreenToScaleAndTogglesItsFlags()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            // Double-clicking the tray icon opens the config window, which fills screensPanel with
            // a label for each screen.
            Desktop.Call(form, "notifyIcon1_DoubleClick", form, EventArgs.Empty);
            Desktop.Pump(200);
            Panel panel = (Panel)Desktop.Field(form, "screensPanel");
            // Sorted by Left so index 0 is the leftmost screen.
            List<Label> labels = panel.Controls.OfType<Label>().OrderBy(l => l.Left).ToList();

            Assert.True(form.Visible);
            Assert.Equal(2, labels.Count);
            Assert.EndsWith("\n1024x768", labels[0].Text);
            Assert.EndsWith("\n800x600", labels[1].Text);
            // The two screens touch, so their labels must meet within a pixel of rounding.
            Assert.InRange(labels[1].Left - labels[0].Right, -1, 1);
            // Scaled back to 1024, the right label's width must come to about 800. A left label
            // 256 pixels wide needs a right one between 197.5 and 202.5.
            Assert.InRange(labels[1].Width * 1024.0 / labels[0].Width, 790, 810);
            // With no screens stored, the first start switches every screen on.
            CheckBox horizontal = panel.Controls.OfType<CheckBox>().Single(c => c.Name == "HorizontalCheckbox" && c.Tag == labels[1].Tag);
            CheckBox vertical = panel.Controls.OfType<CheckBox>().Single(c => c.Name == "VerticalCheckbox" && c.Tag == labels[1].Tag);
            Assert.True(horizontal.Checked && vertical.Checked);
            // The checkboxes and the label share the MockScreen in Tag, so unchecking writes
            // straight into the model and leaves Vertical alone.
            horizontal.Checked = false;
            Assert.False(((MockScreen)labels[1].Tag).Horizontal);
            Assert.True(((MockScreen)labels[1].Tag).Vertical);
            form.Dispose();
        }

        [Fact]
        public void StoredScreensKeepTheirFlagsNewOnesStartOffAndDetachedOnesAreDropped()
        {
            // Stored names are neutered so they can match the keys of the live screens.
            string first = Maximizer.neuterDeviceName(Screen.AllScreens[0].DeviceName);
            // Two stored screens: the first live one, set vertical only, and a name that no
            // display carries.
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore, "<add key=\"NumberOfConfiguredScreens\" value=\"2\" />" +
                "<add key=\"ScreenDeviceName0\" value=\"" + first + "\" /><add key=\"ScreenVertical0\" value=\"true\" /><add key=\"ScreenHorizontal0\" value=\"false\" />" +
                "<add key=\"ScreenDeviceName1\" value=\"Detached\" /><add key=\"ScreenVertical1\" value=\"true\" /><add key=\"ScreenHorizontal1\" value=\"true\" />");
            Form1 form = Desktop.Start();
            ConfiguredMockScreens screens = (ConfiguredMockScreens)Desktop.Field(form, "configuredMockScreens");

            // Two means the live screens only: the stored Detached entry is dropped and the second
            // live screen is added.
            Assert.Equal(2, screens.Count);
            Assert.False(screens.ContainsKey("Detached"));
            Assert.True(screens[first].Vertical && !screens[first].Horizontal);
            MockScreen added = screens.Values.Single(s => s.DeviceName != first);
            // Unlike a first start with nothing stored, a screen missing from stored settings
            // comes in with both flags off. Because it is built from a live Screen, it is not
            // Incomplete.
            Assert.False(added.Vertical || added.Horizontal || added.Incomplete);
            form.Dispose();
        }

        [Fact]
        public void HelpShowsTheBalloonOfTheControlUnderTheMouse()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            Desktop.Call(form, "notifyIcon1_DoubleClick", form, EventArgs.Empty);
            Desktop.Pump(200);
            TextBox box = (TextBox)Desktop.Field(form, "textBoxMaxHK");
            Label screen = ((Panel)Desktop.Field(form, "screensPanel")).Controls.OfType<Label>().First();

            // HelpEventArgs carries the mouse position in screen coordinates, hence PointToScreen
            // on the box's centre.
            Desktop.Call(form, "OnHelpRequested", new HelpEventArgs(box.PointToScreen(new Point(box.Width / 2, box.Height / 2))));
            // The same balloon field is read after each request, which repoints its Parent and
            // texts.
            BalloonCS.MessageBalloon balloon = (BalloonCS.MessageBalloon)Desktop.Field(form, "mb");
            Assert.Same(box, balloon.Parent);
            Assert.Equal("Maximize hotkey", balloon.Title);
            Assert.Contains("stretches the foreground window", balloon.Text);

            // Inside the panel, the screen under the mouse; away from its toggle strips.
            Desktop.Call(form, "OnHelpRequested", new HelpEventArgs(screen.PointToScreen(new Point(screen.Width * 3 / 4, screen.Height * 3 / 4))));
            Assert.Same(screen, balloon.Parent);
            Assert.Equal("Screen", balloon.Title);

            // The bare form.
            Desktop.Call(form, "OnHelpRequested", new HelpEventArgs(form.PointToScreen(new Point(2, form.ClientSize.Height - 2))));
            // Two pixels in from the client area's bottom-left corner, where no child control is
            // expected.
            Assert.Same(form, balloon.Parent);
            Assert.Equal("VirtualScreenMaximizer", balloon.Title);
            form.Dispose();
        }

        [Fact]
        public void ClosingTheWindowSavesAndHidesItButASessionEndLetsItClose()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            Desktop.Call(form, "notifyIcon1_DoubleClick", form, EventArgs.Empty);
            ((CheckBox)Desktop.Field(form, "UseWorkingAreaCheckbox")).Checked = true;
            // The handler cancels a user close, saves the settings and hides the form.
            form.Close();
            Desktop.Pump(200);

            Assert.False(form.Visible || form.IsDisposed);
            Assert.Contains("key=\"UseWorkingArea\" value=\"True\"", File.ReadAllText(Desktop.ConfigPath));
            // For a session end the handler has to leave Cancel false so the form can close.
            FormClosingEventArgs sessionEnd = new FormClosingEventArgs(CloseReason.WindowsShutDown, false);
            Desktop.Call(form, "Form1_FormClosing", form, sessionEnd);
            Assert.False(sessionEnd.Cancel);
            form.Dispose();
        }

        [Fact]
        public void AboutShowsTheNameAndVersionAndOkClosesIt()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            string shown = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The dialog is modal, so the Call below blocks. The timer runs inside its loop,
                // waits until the dialog is visible, reads every control's text and presses OK so
                // that Call returns.
                AboutBox about = Application.OpenForms.OfType<AboutBox>().FirstOrDefault();
                if (about == null || !about.Visible)
                    return;
                timer.Stop();
                shown = string.Join(" ", about.Controls.Cast<Control>().Select(c => c.Text));
                ((Button)about.AcceptButton).PerformClick();
            };
            timer.Start();
            Desktop.Call(form, "aboutToolStripMenuItem_Click", form, EventArgs.Empty);

            Assert.Contains("VirtualScreenMaximizer", shown);
            Assert.Contains(typeof(Form1).Assembly.GetName().Version.ToString(), shown);
            form.Dispose();
        }

        [Fact]
        public void AStoredHotkeyUnderFiveCharactersIsLeftUnsetAndTheProgramStillStarts()
        {
            // The part before the space is four characters, too short to parse, so maxKey stays
            // the default with KeyCode 0. The restore value still parses to 120, which is Keys.F9.
            Desktop.WriteSettings("0111 F11", Desktop.Restore);
            Form1 form = Desktop.Start();

            Assert.False(form.Visible);
            Assert.Equal(0, ((Maximizer.ConfiguredKey)Desktop.Field(form, "maxKey")).KeyCode);
            Assert.Equal(120, ((Maximizer.ConfiguredKey)Desktop.Field(form, "resKey")).KeyCode);
            form.Dispose();
        }
    }
}
