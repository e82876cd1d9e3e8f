/*
 * Tests of buttonSave_Click, which writes the captured or loaded hotkeys and the working-area
 * choice to the config file and puts them in force in the running form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace VirtualScreenMaximizer.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SaveStoresAndRegistersThePressedHotkeysAndPutsTheWorkingAreaChoiceInForce()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            Desktop.Call(form, "notifyIcon1_DoubleClick", form, EventArgs.Empty);
            TextBox maxBox = (TextBox)Desktop.Field(form, "textBoxMaxHK");
            // The handlers take the pressed combination from the KeyEventArgs and show it as text
            // such as Alt F5.
            Desktop.Call(form, "textBoxMaxHK_KeyDown", maxBox, new KeyEventArgs(Keys.F5 | Keys.Alt));
            Desktop.Call(form, "textBoxResHK_KeyDown", Desktop.Field(form, "textBoxResHK"), new KeyEventArgs(Keys.F6 | Keys.Control));
            ((CheckBox)Desktop.Field(form, "UseWorkingAreaCheckbox")).Checked = true;
            Desktop.Call(form, "buttonSave_Click", form, EventArgs.Empty);
            string saved = File.ReadAllText(Desktop.ConfigPath);

            Assert.Equal("Alt F5", maxBox.Text);
            // Stored as three 0/1 flags in alt, control, shift order, then the key code (Keys.F5
            // is 116) and the display text.
            Assert.Contains("value=\"100116 Alt F5\"", saved);
            Assert.Contains("value=\"010117 Control F6\"", saved);
            Assert.Contains("key=\"UseWorkingArea\" value=\"True\"", saved);
            Assert.True(((ConfiguredMockScreens)Desktop.Field(form, "configuredMockScreens")).UseWorkingArea);
            // A fresh Form1 reads the file just written.
            Assert.Equal("Alt F5", ((TextBox)Desktop.Field(new Form1(), "textBoxMaxHK")).Text);

            // Real key presses must now hit the newly registered combinations.
            Desktop.AssertHotkeysStretchAndRestore("alt+F5", "ctrl+F6");
            form.Dispose();
        }

        [Fact]
        public void SaveWithNoKeyPressedKeepsTheLoadedHotkeys()
        {
            Desktop.WriteSettings("100116 Alt F5", "010117 Control F6");
            Form1 form = Desktop.Start();
            // With no key captured, the saved values are the loaded ones unchanged.
            Desktop.Call(form, "buttonSave_Click", form, EventArgs.Empty);
            string saved = File.ReadAllText(Desktop.ConfigPath);

            Assert.Contains("value=\"100116 Alt F5\"", saved);
            Assert.Contains("value=\"010117 Control F6\"", saved);
            Assert.Equal(116, ((Maximizer.ConfiguredKey)Desktop.Field(form, "maxKey")).KeyCode);
            form.Dispose();
        }
    }
}
