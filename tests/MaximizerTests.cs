/*
 * Tests of Maximizer on the live X display. After Form1 registers the hotkeys, they either call
 * ProcessHK directly with the registered ids or press keys with xdotool, then measure an xterm
 * with xwininfo. The left screen is 1024x768 at the origin and the right one is 800x600 beside it,
 * so the full span is 1824 wide.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace VirtualScreenMaximizer.Tests
{
    public class MaximizerTests
    {
        private static IntPtr HotkeyId(string name)
        {
            // Reads the private static id map. Ids exist only once Form1 has registered both
            // names, and ProcessHK takes them as the WPARAM.
            var ids = (Dictionary<string, int>)typeof(Maximizer).GetField("hotkeyIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            return new IntPtr(ids[name]);
        }

        [Fact]
        public void MaximizeHotkeyStretchesTheForegroundWindowAndRestoreHotkeyPutsItBack()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            Desktop.AssertHotkeysStretchAndRestore("ctrl+shift+F11", "ctrl+shift+F9");
            form.Dispose();
        }

        [Fact]
        public void StretchSpansTheChosenAreasAndNeedsAScreenInEachDirection()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            ConfiguredMockScreens screens = (ConfiguredMockScreens)Desktop.Field(form, "configuredMockScreens");
            MockScreen left = screens.Values.OrderBy(s => s.Bounds.Left).First();
            MockScreen right = screens.Values.OrderBy(s => s.Bounds.Left).Last();
            // The left screen's working area leaves a panel 28 pixels high at its bottom.
            Desktop.SetField(left, "workingArea", new Rectangle(0, 0, 1024, 740));
            right.Vertical = false;
            IntPtr window;
            using (Process xterm = Desktop.Xterm(out window))
            {
                // With both screens on horizontally the span runs from 0 to 1024+800=1824; with
                // only the left one on vertically it runs from 0 to 768.
                Maximizer.ProcessHK(HotkeyId("FullScreen"), screens);
                Assert.Equal(new Rectangle(0, 0, 1824, 768), Desktop.Rect(window));

                screens.UseWorkingArea = true;
                // With working areas the left screen's bottom becomes 740, and the right screen's
                // working area is expected to still reach 1824.
                Maximizer.ProcessHK(HotkeyId("FullScreen"), screens);
                Assert.Equal(new Rectangle(0, 0, 1824, 740), Desktop.Rect(window));

                // Only the right screen vertically: it spans that screen's height.
                left.Vertical = false;
                right.Vertical = true;
                Maximizer.ProcessHK(HotkeyId("FullScreen"), screens);
                // The right screen's top of 0 and bottom of 600 set the height.
                Assert.Equal(new Rectangle(0, 0, 1824, 600), Desktop.Rect(window));

                // No screen on vertically: nothing happens.
                right.Vertical = false;
                // top stays int.MaxValue above bottom at int.MinValue, so ProcessHK returns before
                // moving anything.
                Maximizer.ProcessHK(HotkeyId("FullScreen"), screens);
                Assert.Equal(new Rectangle(0, 0, 1824, 600), Desktop.Rect(window));

                // Restore goes back to the rectangle from before the first stretch.
                Maximizer.ProcessHK(HotkeyId("RestoreOriginal"), screens);
                // Three stretches later, the stored rectangle is still the one from before the
                // first, at the xterm's start position.
                Assert.Equal(new Point(100, 100), Desktop.Rect(window).Location);
                xterm.Kill();
            }
            form.Dispose();
        }

        [Fact]
        public void RestoreLeavesAWindowAloneThatIsNotStretched()
        {
            Desktop.WriteSettings(Desktop.Maximize, Desktop.Restore);
            Form1 form = Desktop.Start();
            ConfiguredMockScreens screens = (ConfiguredMockScreens)Desktop.Field(form, "configuredMockScreens");
            IntPtr window;
            using (Process xterm = Desktop.Xterm(out window))
            {
                Rectangle before = Desktop.Rect(window);
                // No rectangle is stored for this window, so ProcessHK returns without moving it.
                Maximizer.ProcessHK(HotkeyId("RestoreOriginal"), screens);
                Assert.Equal(before, Desktop.Rect(window));

                // Once restored, the window is forgotten: moved by the user, it stays where it is.
                Maximizer.ProcessHK(HotkeyId("FullScreen"), screens);
                // Restoring removes the stored rectangle, so the later restore finds none and the
                // move to 300,200 survives.
                Maximizer.ProcessHK(HotkeyId("RestoreOriginal"), screens);
                Desktop.Run("xdotool", "windowmove --sync " + window + " 300 200");
                Rectangle moved = Desktop.Rect(window);
                Maximizer.ProcessHK(HotkeyId("RestoreOriginal"), screens);
                Assert.Equal(moved, Desktop.Rect(window));
                xterm.Kill();
            }
            form.Dispose();
        }

        [Fact]
        public void NeuterDeviceNameCutsAtTheFirstControlCharacter()
        {
            // Cut at the NUL, so everything after it is dropped.
            Assert.Equal(@"\\.\DISPLAY1", Maximizer.neuterDeviceName("\\\\.\\DISPLAY1\0\u0001garbage"));
            Assert.Equal("Display 0", Maximizer.neuterDeviceName("Display 0"));
            // Cutting twice gives the same result as cutting once.
            Assert.Equal(@"\\.\DISPLAY1", Maximizer.neuterDeviceName(Maximizer.neuterDeviceName("\\\\.\\DISPLAY1\0x")));
        }
    }
}
