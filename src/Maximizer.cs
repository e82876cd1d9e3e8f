using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VirtualScreenMaximizer
{
    /// <summary>
    /// Registers the two global hotkeys and, when one is pressed, stretches the foreground window
    /// over the chosen screens or puts it back where it was.
    /// </summary>
    public static class Maximizer
    {
        /// <summary>
        /// A hotkey as stored in the settings. Left unset, it has no key and registers nothing.
        /// </summary>
        public struct ConfiguredKey
        {
            private bool alt;
            private bool control;
            private bool shift;
            private int keyCode;

            public ConfiguredKey(bool alt, bool control, bool shift, int keyCode)
            {
                this.alt = alt;
                this.control = control;
                this.shift = shift;
                this.keyCode = keyCode;
            }

            public bool Alt { get { return alt; } }
            public bool Control { get { return control; } }
            public bool Shift { get { return shift; } }
            public int KeyCode { get { return keyCode; } }
        }

        public const int MOD_ALT = 0x0001;
        public const int MOD_CONTROL = 0x0002;
        public const int MOD_SHIFT = 0x0004;

        private const uint SWP_SHOWWINDOW = 0x0040;

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        // Each hotkey name keeps the id and the window it was registered with, so registering the
        // name again can unregister the old combination first.
        private static Dictionary<string, int> hotkeyIds = new Dictionary<string, int>();
        private static Dictionary<string, IntPtr> hotkeyWindows = new Dictionary<string, IntPtr>();
        // The rectangle of each window before its first stretch.
        private static Dictionary<IntPtr, RECT> originalRects = new Dictionary<IntPtr, RECT>();

        // Windows can hand back a device name with NULs and garbage after it, so the name is cut
        // at its first control character.
        public static string neuterDeviceName(string name)
        {
            int i = 0;
            while (i < name.Length && !Char.IsControl(name[i]))
            {
                i++;
            }
            return name.Substring(0, i);
        }

        public static void RegisterHK(IntPtr hWnd, int id, Keys key, uint modifiers, string name)
        {
            if (hotkeyIds.ContainsKey(name))
            {
                UnregisterHotKey(hotkeyWindows[name], hotkeyIds[name]);
            }
            else
            {
                // Both names arrive with the same id, so each new name takes the next one, kept
                // within the application range 0x0000-0xBFFF.
                hotkeyIds[name] = (id + hotkeyIds.Count) & 0xBFFF;
            }
            hotkeyWindows[name] = hWnd;
            RegisterHotKey(hWnd, hotkeyIds[name], modifiers, (uint)key);
        }

        public static void ProcessHK(IntPtr wParam, ConfiguredMockScreens screens)
        {
            int id = wParam.ToInt32();
            IntPtr hWnd = GetForegroundWindow();
            RECT rect;
            if (hotkeyIds.ContainsKey("FullScreen") && hotkeyIds["FullScreen"] == id)
            {
                int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
                foreach (MockScreen mockScreen in screens.Values)
                {
                    Rectangle area = screens.UseWorkingArea ? mockScreen.WorkingArea : mockScreen.Bounds;
                    if (mockScreen.Horizontal)
                    {
                        left = Math.Min(left, area.Left);
                        right = Math.Max(right, area.Right);
                    }
                    if (mockScreen.Vertical)
                    {
                        top = Math.Min(top, area.Top);
                        bottom = Math.Max(bottom, area.Bottom);
                    }
                }
                // With no screen on in a direction there is nothing to stretch over.
                if (left > right || top > bottom || !GetWindowRect(hWnd, out rect))
                    return;
                if (!originalRects.ContainsKey(hWnd))
                {
                    originalRects[hWnd] = rect;
                }
                SetWindowPos(hWnd, IntPtr.Zero, left, top, right - left, bottom - top, SWP_SHOWWINDOW);
            }
            else if (hotkeyIds.ContainsKey("RestoreOriginal") && hotkeyIds["RestoreOriginal"] == id)
            {
                // A window that was never stretched is left alone.
                if (!originalRects.TryGetValue(hWnd, out rect))
                    return;
                originalRects.Remove(hWnd);
                SetWindowPos(hWnd, IntPtr.Zero, rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top, SWP_SHOWWINDOW);
            }
        }
    }
}
