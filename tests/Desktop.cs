using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtualScreenMaximizer.Tests
{
    /// <summary>
    /// Test helpers: the settings file that Form1 reads, the message pump, reflection on Form1's
    /// private members, and an xterm as another program's window on the X display.
    /// </summary>
    static class Desktop
    {
        public const string Maximize = "011122 Shift, Control F11";
        public const string Restore = "011120 Shift, Control F9";

        public static string ConfigPath
        {
            get { return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath; }
        }

        public static void WriteSettings(string maximize, string restore, string more = "")
        {
            File.WriteAllText(ConfigPath, "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n<configuration><appSettings>" +
                "<add key=\"maximize\" value=\"" + maximize + "\" /><add key=\"restore\" value=\"" + restore + "\" />" + more +
                "</appSettings></configuration>");
        }

        // Starts Form1 as Program does: shown once, then hidden by its Shown handler.
        public static Form1 Start()
        {
            Form1 form = new Form1();
            form.Show();
            Pump(300);
            return form;
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static string Run(string file, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        // An xterm at 100,100 that holds the input focus, and its X window id.
        public static Process Xterm(out IntPtr window)
        {
            Process xterm = Process.Start("xterm", "-geometry 40x10+100+100");
            window = new IntPtr(long.Parse(Run("xdotool", "search --sync --pid " + xterm.Id).Trim().Split('\n')[0]));
            Run("xdotool", "windowfocus --sync " + window);
            return xterm;
        }

        // The window's outer rectangle on the root, its border included.
        public static Rectangle Rect(IntPtr window)
        {
            string info = Run("xwininfo", "-id " + window);
            Func<string, int> value = label => int.Parse(Regex.Match(info, label + @":\s+(-?\d+)").Groups[1].Value);
            int border = value("Border width");
            return new Rectangle(value("Absolute upper-left X"), value("Absolute upper-left Y"), value("Width") + 2 * border, value("Height") + 2 * border);
        }

        // Presses keys with xdotool and pumps until the window's rectangle changes or time runs out.
        private static Rectangle PressAndWait(string keys, IntPtr window)
        {
            Rectangle before = Rect(window);
            Run("xdotool", "key --clearmodifiers " + keys);
            for (int i = 0; i < 40 && Rect(window) == before; i++)
            {
                Pump(50);
            }
            Pump(100);
            return Rect(window);
        }

        // The maximize keys stretch a focused xterm over both screens; the restore keys put it back.
        public static void AssertHotkeysStretchAndRestore(string maximizeKeys, string restoreKeys)
        {
            IntPtr window;
            using (Process xterm = Xterm(out window))
            {
                Rectangle before = Rect(window);
                Assert.Equal(new Rectangle(0, 0, 1824, 768), PressAndWait(maximizeKeys, window));
                Assert.Equal(before, PressAndWait(restoreKeys, window));
                xterm.Kill();
            }
        }
    }
}
