/*
 * A fixed dialog that titles itself and fills its two labels from the running assembly's name and
 * version, and closes through its OK button.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace VirtualScreenMaximizer
{
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            // Creates the labels, so it must run before their Text is set.
            InitializeComponent();
            // The name and version are read from the assembly.
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            this.Text = "About " + assemblyName.Name;
            labelProductName.Text = assemblyName.Name;
            labelVersion.Text = "Version " + assemblyName.Version;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
