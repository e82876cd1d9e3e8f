/*
 * Loads two global hotkeys and per-screen settings from the executable's appSettings, registers
 * the hotkeys against this form's window, and passes every WM_HOTKEY message, together with the
 * shared screen dictionary, to Maximizer.ProcessHK. The constructor fills configuredMockScreens
 * and the key fields, Load registers the keys through Init, and ComputeScreens then merges the
 * attached screens into that dictionary and draws a scaled map with a horizontal and a vertical
 * toggle per screen. The toggles write straight into the MockScreen objects held by the
 * dictionary. saveSettings, run by Save or by closing, writes that dictionary back, registers the
 * keys again and hides the form. The form otherwise stays hidden behind a tray icon whose menu
 * shows it or quits.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Configuration;
using System.Drawing;
using System.Collections.Generic;

namespace VirtualScreenMaximizer
{
    /// <summary>
    /// Screen entries keyed by MockScreen.DeviceName, plus a flag that is saved and loaded with
    /// them and travels with the dictionary into ProcessHK.
    /// </summary>
    public class ConfiguredMockScreens : Dictionary<string, MockScreen> { 
        private bool useWorkingArea;
        public bool UseWorkingArea { get { return useWorkingArea; } set { useWorkingArea = value; } }
    }

    public partial class Form1 : Form
    {
        /// <summary>
        /// Win32 message a window receives when a registered hotkey is pressed; WndProc matches on
        /// this value.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Set from the stored settings by loadSettings and replaced by saveSettings; Init reads
        /// both fields to build the registrations.
        /// </summary>
        private Maximizer.ConfiguredKey maxKey;
        private Maximizer.ConfiguredKey resKey;
        private ConfiguredMockScreens configuredMockScreens;
        /// <summary>
        /// Opened once in loadSettings and kept, so saveSettings rewrites the same AppSettings
        /// section it was read from.
        /// </summary>
        private Configuration config;
        /// <summary>
        /// Created on the first help request by ShowHelp and reused after that.
        /// </summary>
        private BalloonCS.MessageBalloon mb;

        public Form1()
        {
            // Must come before loadSettings, which writes into the hotkey text boxes and the
            // working-area checkbox.
            InitializeComponent();
            loadSettings();
            
        }

        private void loadSettings()
        {
            // ConfigurationUserLevel.None opens the config file that sits beside the executable,
            // not a per-user file.
            config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            //Configurazione Hotkey
            if(config.AppSettings.Settings["maximize"] != null)
            {
                string maximize = config.AppSettings.Settings["maximize"].Value;
                string[] ksplit;
                if(maximize != null)
                {
                    // Stored format is three flag digits (Alt, Control, Shift), the key code, a
                    // space, then display text. For Control+A, "01065 Control A" splits into
                    // "01065" and "Control A", which gives Alt false, Control true, Shift false
                    // and key code 65; the count of 2 keeps display text that has spaces in one
                    // piece.
                    ksplit = maximize.Split(new char[] { ' ' }, 2);
                    if(ksplit.Length > 0)
                    {
                        // Needs at least two key-code digits after the three flags; a shorter
                        // value leaves maxKey unassigned here.
                        if(ksplit[0].Length >= 5)
                        {
                            maxKey = new Maximizer.ConfiguredKey(ksplit[0][0] == '1', ksplit[0][1] == '1', ksplit[0][2] == '1', Convert.ToInt32(ksplit[0].Substring(3)));
                        }
                        if(ksplit.Length > 1)
                        {
                            textBoxMaxHK.Text = ksplit[1];
                        }
                    }
                }
            }
            if(config.AppSettings.Settings["restore"] != null)
            {
                string restore = config.AppSettings.Settings["restore"].Value;
                string[] ksplit;
                if(restore != null)
                {
                    ksplit = restore.Split(new char[] { ' ' }, 2);
                    if (ksplit.Length > 0)
                    {
                        if (ksplit[0].Length >= 5)
                        {
                            // Same format and parsing as the maximize entry.
                            resKey = new Maximizer.ConfiguredKey(ksplit[0][0] == '1', ksplit[0][1] == '1', ksplit[0][2] == '1', Convert.ToInt32(ksplit[0].Substring(3)));
                        }
                        if (ksplit.Length > 1)
                        {
                            textBoxResHK.Text = ksplit[1];
                        }
                    }
                }
            }
            
            //Configurazione Screen
            configuredMockScreens = new ConfiguredMockScreens();
            
            // Screens are stored as ScreenDeviceName{i}, ScreenVertical{i} and ScreenHorizontal{i}
            // for i from 0 to count minus 1, as saveSettings writes them.
            if(config.AppSettings.Settings["NumberOfConfiguredScreens"] != null)
            {
                string numberOfScreens = config.AppSettings.Settings["NumberOfConfiguredScreens"].Value;
                if (numberOfScreens != null)
                {
                    int numOfScreen = Convert.ToInt32(numberOfScreens);
                    for (int i = 0; i < numOfScreen; i++)
                    {
                        MockScreen mockScreen;
                        mockScreen = new MockScreen(config.AppSettings.Settings["ScreenDeviceName" + i].Value);
                        // Only a case-insensitive "true" sets a flag; any other text reads as
                        // false.
                        mockScreen.Vertical = (config.AppSettings.Settings["ScreenVertical" + i].Value.ToLower() == "true");
                        mockScreen.Horizontal = (config.AppSettings.Settings["ScreenHorizontal" + i].Value.ToLower() == "true");
                        // Dictionary.Add throws ArgumentException if two stored entries share a
                        // device name.
                        configuredMockScreens.Add(mockScreen.DeviceName, mockScreen);
                        Console.WriteLine(mockScreen.Horizontal);

                    }
                }
            }

            if (config.AppSettings.Settings["UseWorkingArea"] != null)
            {
                bool useWorkingArea = false;
                // TryParse leaves false on text it cannot parse; the "True"/"False" that
                // saveSettings writes is parsed without regard to case.
                bool.TryParse(config.AppSettings.Settings["UseWorkingArea"].Value, out useWorkingArea);
                configuredMockScreens.UseWorkingArea = useWorkingArea;
                UseWorkingAreaCheckbox.Checked = configuredMockScreens.UseWorkingArea;
            }
        }

        // When we receive a Hotkey message we post it to the Maximizer.
        protected override void WndProc(ref Message m)
        {
            // Hotkey messages stop here; every other message goes to the base class so the window
            // behaves normally.
            if (m.Msg == WM_HOTKEY)
            {
                Maximizer.ProcessHK(m.WParam, configuredMockScreens);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Registration uses the form's window handle. The screen map is drawn after the
            // designer layout has sized the panel it scales to.
            Init();
            ComputeScreens();
        }

        /// <summary>
        /// The box is read-only, so a keypress does not change its text by itself. This handler
        /// writes readable text and keeps the whole KeyEventArgs in Tag for saveSettings.
        /// </summary>
        private void textBoxMaxHK_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers != 0)
            {
                // Modifiers print in flag-value order, so Control+Shift+F shows as "Shift, Control
                // F".
                textBoxMaxHK.Text = e.Modifiers + " " + e.KeyCode;
            }
            else
            {
                textBoxMaxHK.Text = e.KeyCode.ToString();
            }
            textBoxMaxHK.Tag = e;
        }

        private void textBoxResHK_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers != 0)
            {
                textBoxResHK.Text = e.Modifiers + " " + e.KeyCode;
            }
            else
            {
                textBoxResHK.Text = e.KeyCode.ToString();
            }
            textBoxResHK.Tag = e;
        }
       
        private void buttonSave_Click(object sender, EventArgs e)
        {
            saveSettings();
        }
        
        private void saveSettings()
        {
            // Clearing first means only the keys written below survive, so no ScreenDeviceName{i}
            // entries are left over from a larger earlier screen count.
            config.AppSettings.Settings.Clear();

            KeyEventArgs mKeyArg = (KeyEventArgs)textBoxMaxHK.Tag;
            // With no key pressed since the start, the hotkey in force is written back.
            if (mKeyArg == null)
                mKeyArg = new KeyEventArgs((Keys)maxKey.KeyCode | (maxKey.Alt ? Keys.Alt : 0) | (maxKey.Control ? Keys.Control : 0) | (maxKey.Shift ? Keys.Shift : 0));
            if (mKeyArg != null)
            {
                string hkS = "";
                // Builds the same format loadSettings parses: Alt+Shift+F5 gives "101116" followed
                // by " Shift, Alt F5".
                hkS += (mKeyArg.Alt) ? "1" : "0";
                hkS += (mKeyArg.Control) ? "1" : "0";
                hkS += (mKeyArg.Shift) ? "1" : "0";
                // The key code alone: under Mono, KeyValue keeps the modifier bits as well.
                hkS += (int)mKeyArg.KeyCode;
                hkS += " " + textBoxMaxHK.Text;
                config.AppSettings.Settings.Add("maximize", hkS);
                // Replaced so the Init call at the end registers the new combination.
                maxKey = new Maximizer.ConfiguredKey(mKeyArg.Alt, mKeyArg.Control, mKeyArg.Shift, (int)mKeyArg.KeyCode);
            }

            // Same steps as the maximize hotkey, for the restore hotkey.
            KeyEventArgs rKeyArg = (KeyEventArgs)textBoxResHK.Tag;
            if (rKeyArg == null)
                rKeyArg = new KeyEventArgs((Keys)resKey.KeyCode | (resKey.Alt ? Keys.Alt : 0) | (resKey.Control ? Keys.Control : 0) | (resKey.Shift ? Keys.Shift : 0));
            if (rKeyArg != null)
            {
                string hk = "";
                hk += (rKeyArg.Alt) ? "1" : "0";
                hk += (rKeyArg.Control) ? "1" : "0";
                hk += (rKeyArg.Shift) ? "1" : "0";
                hk += (int)rKeyArg.KeyCode;
                hk += " " + textBoxResHK.Text;
                config.AppSettings.Settings.Add("restore", hk);
                resKey = new Maximizer.ConfiguredKey(rKeyArg.Alt, rKeyArg.Control, rKeyArg.Shift, (int)rKeyArg.KeyCode);
            }

            //salvataggio screen
            config.AppSettings.Settings.Add("NumberOfConfiguredScreens", configuredMockScreens.Count.ToString());
            // Entries are numbered in the dictionary's enumeration order, 0 to Count minus 1,
            // which matches the count written just above and the loop in loadSettings.
            int screenIndex = 0;
            foreach (KeyValuePair<string, MockScreen> entry in configuredMockScreens)
            {
                MockScreen mockScreen = entry.Value;
                config.AppSettings.Settings.Add("ScreenDeviceName" + screenIndex, mockScreen.DeviceName);
                config.AppSettings.Settings.Add("ScreenVertical" + screenIndex, mockScreen.Vertical ? "true" : "false");
                config.AppSettings.Settings.Add("ScreenHorizontal" + screenIndex, mockScreen.Horizontal ? "true" : "false");
                screenIndex++;
            }

            // Checked.ToString writes "True" or "False", which loadSettings reads back with
            // bool.TryParse.
            config.AppSettings.Settings.Add("UseWorkingArea", UseWorkingAreaCheckbox.Checked.ToString());
            configuredMockScreens.UseWorkingArea = UseWorkingAreaCheckbox.Checked;
            
            // Passing true writes the file even when the section is not marked as changed.
            config.Save(ConfigurationSaveMode.Minimal, true);
            // Registers the hotkeys that were just saved, then the form goes back to the tray.
            Init();
            this.Hide();
        }


        private void configToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Brings the hidden settings form back into view.
            Show();
        }

        private void quitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray icon is taken away here, as its finalizer, left to do it after the loop has
            // ended, can hang the exit.
            notifyIcon1.Visible = false;
            Application.ExitThread();
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            // Runs right after the first showing, so the app starts with only the tray icon
            // visible; Load has already registered the hotkeys.
            Hide();
        }

        // This can be called to make sure that the configured Keys are registered and we can receive the hotkeys
        public void Init()
        {
            // Each key's Alt, Control and Shift flags become Maximizer's MOD_ bits. Both hotkeys
            // are registered on this window with the form's hash code and a name.
            Maximizer.RegisterHK(this.Handle, this.GetHashCode(), (Keys)maxKey.KeyCode, (uint)((maxKey.Alt ? Maximizer.MOD_ALT : 0) | (maxKey.Control ? Maximizer.MOD_CONTROL : 0) | (maxKey.Shift ? Maximizer.MOD_SHIFT : 0)) , "FullScreen");
            Maximizer.RegisterHK(this.Handle, this.GetHashCode(), (Keys)resKey.KeyCode, (uint)((resKey.Alt ? Maximizer.MOD_ALT : 0) | (resKey.Control ? Maximizer.MOD_CONTROL : 0) | (resKey.Shift ? Maximizer.MOD_SHIFT : 0)), "RestoreOriginal");
        }

        // ComputeScreens() is called after it is loaded or after a resize. It draws on the Main form a little screen
        // representing every screen attached to the system, scaled to the width of the panel, together with
        // toggle buttons to choose whether each screen takes part horizontally and vertically.
        private void ComputeScreens()
        {
            // With nothing loaded from settings, every attached screen is switched on both
            // horizontally and vertically.
            bool noConfig = (configuredMockScreens.Count == 0);

            foreach (Screen s in Screen.AllScreens) //get a list of screen
            {
                string key = Maximizer.neuterDeviceName(s.DeviceName);
                MockScreen configuredMockScreen = new MockScreen(s);
                if (configuredMockScreens.ContainsKey(key))
                {
                    // A live screen that is already known replaces the stored entry with fresh
                    // bounds while keeping its stored flags.
                    configuredMockScreen.Vertical = noConfig || configuredMockScreens[key].Vertical;
                    configuredMockScreen.Horizontal = noConfig || configuredMockScreens[key].Horizontal;
                    configuredMockScreens[key] = configuredMockScreen;
                }
                else
                {
                    configuredMockScreens.Add(configuredMockScreen.DeviceName, configuredMockScreen);
                    // An unknown screen is added; "|= noConfig" switches its flags on only when
                    // nothing was configured and otherwise leaves them as MockScreen built them.
                    configuredMockScreens[configuredMockScreen.DeviceName].Horizontal |= noConfig;
                    configuredMockScreens[configuredMockScreen.DeviceName].Vertical |= noConfig;
                }
            }

            // Names are gathered first and removed in a second loop, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<String> incompleteNames = new List<String>();
            foreach (KeyValuePair<String, MockScreen> entry in configuredMockScreens)
            {
                if (entry.Value.Incomplete)
                {
                    incompleteNames.Add(entry.Value.DeviceName);
                }
            }
            foreach (String deviceName in incompleteNames)
            {
                configuredMockScreens.Remove(deviceName);

            }
            // Rectangle.Union does not skip the empty starting rectangle, so the combined area
            // always includes the origin 0,0.
            Rectangle winBounds = Rectangle.Empty;
            foreach (KeyValuePair<string, MockScreen> entry in configuredMockScreens)
            {
                winBounds = Rectangle.Union(entry.Value.Bounds, winBounds);
            }

            // At least 5 pixels; a form 300 pixels wide gives 10. This is the thickness of the
            // toggle strips and the extra panel height.
            int SMSpacing = Math.Max(5, this.Width / 30);
            int screensPanelMargin = 5;
            // Desktop pixels per panel pixel. Two 1920x1080 screens side by side give 3840 / (268
            // - 10) ≈ 14.9, so each screen is drawn about 129x72.
            float ratio = (float)winBounds.Width / (screensPanel.Width - 2*screensPanelMargin);
            // Bottom is dropped from the anchor while the form height changes, so the panel does
            // not stretch with it. The panel is then sized exactly and the full anchor is put
            // back.
            screensPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // Form height is the space above the panel, plus the space below it, plus the new
            // panel height (scaled desktop height, margins and spacing).
            this.Height = screensPanel.Top + Height - screensPanel.Bottom + (int)(winBounds.Height / ratio) + 2 * screensPanelMargin + 2 * SMSpacing;
            screensPanel.Height = (int)(winBounds.Height / ratio) + 2 * screensPanelMargin + 2 * SMSpacing;
            screensPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The old labels and toggles are disposed, as removing them alone would keep their
            // window handles.
            while (screensPanel.Controls.Count > 0)
                screensPanel.Controls[0].Dispose();
            screensPanel.Controls.Clear();
            foreach (KeyValuePair<string, MockScreen> entry in configuredMockScreens)
            {
                //rescale
                MockScreen mockScreen = entry.Value;
                // Position relative to the desktop's top-left, scaled, plus the margin: a screen
                // at Left 1920 with ratio 14.9 lands at x = 5 + 129 = 134.
                Point location = new Point(screensPanelMargin + (int)(mockScreen.Bounds.Left / ratio - winBounds.Left / ratio), screensPanelMargin + (int)(mockScreen.Bounds.Top / ratio - winBounds.Top / ratio));
                //create and place elements
                Label label = new Label();
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.BorderStyle = BorderStyle.FixedSingle;
                label.BackColor = SystemColors.ControlLightLight;
                label.AutoSize = false;
                label.Size = new SizeF(mockScreen.Bounds.Width / ratio, mockScreen.Bounds.Height / ratio).ToSize();
                label.Location = location;
                label.Text = mockScreen.DeviceName + "\n" + mockScreen.Bounds.Width + "x" + mockScreen.Bounds.Height;
                label.Tag = mockScreen;
                // Every screen label shares this name, so they all use the same help text.
                label.Name = "ScreenLabel";

                CheckBox horizontalCheckbox = new CheckBox();
                horizontalCheckbox.Appearance = Appearance.Button;
                horizontalCheckbox.AutoSize = false;
                // Strip along the top edge of the screen, full scaled width and SMSpacing tall;
                // the vertical toggle is a strip of the same thickness down the left edge.
                horizontalCheckbox.Size = new SizeF(mockScreen.Bounds.Width / ratio, SMSpacing).ToSize();
                horizontalCheckbox.Location = location;
                horizontalCheckbox.Checked = mockScreen.Horizontal;
                horizontalCheckbox.Tag = mockScreen;
                horizontalCheckbox.Name = "HorizontalCheckbox";

                CheckBox verticalCheckbox = new CheckBox();
                verticalCheckbox.Appearance = Appearance.Button;
                verticalCheckbox.AutoSize = false;
                verticalCheckbox.Size = new SizeF(SMSpacing, mockScreen.Bounds.Height / ratio).ToSize();
                verticalCheckbox.Location = location;
                verticalCheckbox.Checked = mockScreen.Vertical;
                verticalCheckbox.Tag = mockScreen;
                verticalCheckbox.Name = "VerticalCheckbox";

                //add event handler
                horizontalCheckbox.CheckedChanged += horizontalCheckbox_CheckedChanged;
                verticalCheckbox.CheckedChanged += verticalCheckbox_CheckedChanged;
                //add to pane
                screensPanel.Controls.Add(verticalCheckbox);
                screensPanel.Controls.Add(horizontalCheckbox);
                screensPanel.Controls.Add(label);
            }

        }

        /// <summary>
        /// Tag holds the same MockScreen object that is in configuredMockScreens, so the dictionary
        /// changes at once and the next saveSettings writes the change.
        /// </summary>
        private void verticalCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            ((MockScreen)((CheckBox)sender).Tag).Vertical = ((CheckBox)sender).Checked;
        }

        private void horizontalCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            ((MockScreen)((CheckBox)sender).Tag).Horizontal = ((CheckBox)sender).Checked;
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // Redraws the map at the new panel width; ComputeScreens also sets the height to fit.
            ComputeScreens();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving also hides the form.
            saveSettings();
            // Closing by the user saves and hides the form instead of destroying it, so the tray
            // icon keeps working. Quit ends the app through ExitThread, and a session end closes it.
            e.Cancel = (e.CloseReason == CloseReason.UserClosing);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox about = new AboutBox();
            // Modal, with this form as owner.
            about.ShowDialog(this);
        }

        private void Form1_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // MousePos is in screen coordinates; it is converted to client coordinates before
            // hit-testing the children.
            Point pos = PointToClient(hlpevent.MousePos);
            Control helpC = GetChildAtPoint(pos);
            // With no child under the pointer, the form's own help is shown.
            if (helpC == null)
            {
                Console.WriteLine("");
                ShowHelp(this);
            }
            else
            {
                // Inside the screens panel, help goes to the label or toggle under the pointer;
                // empty panel space shows nothing.
                if (helpC == screensPanel)
                {
                    pos = screensPanel.PointToClient(hlpevent.MousePos);
                    helpC = screensPanel.GetChildAtPoint(pos);
                    if (helpC == null)
                        return;
                }
                ShowHelp(helpC);
            }
        }

        private void ShowHelp(Control helpC)
        {
            if (mb == null)
                mb = new BalloonCS.MessageBalloon(this);
            mb.Parent = helpC;
            mb.Align = BalloonCS.BalloonAlignment.CenterMiddle;
            Console.WriteLine(helpC.Name);
            // Looks up "help_" plus the control's Name, for example help_buttonSave. The text must
            // hold a title, a '|' and then the body, since both parts are read.
            if (Properties.Resources.ResourceManager.GetString("help_" + helpC.Name) == null)
                return;
            string[] res = Properties.Resources.ResourceManager.GetString("help_" + helpC.Name).Split(new char[] { '|' }, 2);
            mb.TitleIcon = BalloonCS.TooltipIcon.Info;
            mb.Title = res[0];
            mb.Text = res[1];
            mb.Show();
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the tray icon shows the form if it is hidden and hides it if it is
            // visible.
            if (Visible)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }
}
