using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VirtualScreenMaximizer.Tests
{
    public class SaveTests
    {
        private const string Maximize = "011122 Shift, Control F11";
        private const string Restore = "011120 Shift, Control F9";

        [Fact]
        public void SaveStoresAndRegistersThePressedHotkeysAndPutsTheWorkingAreaChoiceInForce()
        {
            Desktop.WriteSettings(Maximize, Restore);
            Form1 form = Desktop.Start();
            Desktop.Call(form, "notifyIcon1_DoubleClick", form, EventArgs.Empty);
            TextBox maxBox = (TextBox)Desktop.Field(form, "textBoxMaxHK");
            Desktop.Call(form, "textBoxMaxHK_KeyDown", maxBox, new KeyEventArgs(Keys.F5 | Keys.Alt));
            Desktop.Call(form, "textBoxResHK_KeyDown", Desktop.Field(form, "textBoxResHK"), new KeyEventArgs(Keys.F6 | Keys.Control));
            ((CheckBox)Desktop.Field(form, "UseWorkingAreaCheckbox")).Checked = true;
            Desktop.Call(form, "buttonSave_Click", form, EventArgs.Empty);
            string saved = File.ReadAllText(Desktop.ConfigPath);

            Assert.Equal("Alt F5", maxBox.Text);
            Assert.Contains("value=\"100116 Alt F5\"", saved);
            Assert.Contains("value=\"010117 Control F6\"", saved);
            Assert.Contains("key=\"UseWorkingArea\" value=\"True\"", saved);
            Assert.True(((ConfiguredMockScreens)Desktop.Field(form, "configuredMockScreens")).UseWorkingArea);
            Assert.Equal("Alt F5", ((TextBox)Desktop.Field(new Form1(), "textBoxMaxHK")).Text);

            IntPtr window;
            using (System.Diagnostics.Process xterm = Desktop.Xterm(out window))
            {
                Rectangle before = Desktop.Rect(window);
                Assert.Equal(new Rectangle(0, 0, 1824, 768), Desktop.PressAndWait("alt+F5", window));
                Assert.Equal(before, Desktop.PressAndWait("ctrl+F6", window));
                xterm.Kill();
            }
            form.Dispose();
        }

        [Fact]
        public void SaveWithNoKeyPressedKeepsTheLoadedHotkeys()
        {
            Desktop.WriteSettings("100116 Alt F5", "010117 Control F6");
            Form1 form = Desktop.Start();
            Desktop.Call(form, "buttonSave_Click", form, EventArgs.Empty);
            string saved = File.ReadAllText(Desktop.ConfigPath);

            Assert.Contains("value=\"100116 Alt F5\"", saved);
            Assert.Contains("value=\"010117 Control F6\"", saved);
            Assert.Equal(116, ((Maximizer.ConfiguredKey)Desktop.Field(form, "maxKey")).KeyCode);
            form.Dispose();
        }
    }
}
