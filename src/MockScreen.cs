using System;
using System.Drawing;
using System.Windows.Forms;

namespace VirtualScreenMaximizer
{
    /// <summary>
    /// One screen as the config window and the Maximizer see it: its neutered device name, its
    /// bounds and working area, and whether it takes part horizontally and vertically.
    /// </summary>
    public class MockScreen
    {
        private string deviceName;
        private Rectangle bounds;
        private Rectangle workingArea;
        private bool horizontal;
        private bool vertical;
        private bool incomplete;

        // A screen read back from the settings has only its name, and stays Incomplete until a
        // live screen of that name replaces it.
        public MockScreen(string deviceName)
        {
            this.deviceName = deviceName;
            incomplete = true;
        }

        public MockScreen(Screen s)
        {
            deviceName = Maximizer.neuterDeviceName(s.DeviceName);
            bounds = s.Bounds;
            workingArea = s.WorkingArea;
        }

        public string DeviceName { get { return deviceName; } }
        public Rectangle Bounds { get { return bounds; } }
        public Rectangle WorkingArea { get { return workingArea; } }
        public bool Incomplete { get { return incomplete; } }
        public bool Horizontal { get { return horizontal; } set { horizontal = value; } }
        public bool Vertical { get { return vertical; } set { vertical = value; } }
    }
}
