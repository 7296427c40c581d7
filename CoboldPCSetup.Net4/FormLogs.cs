/*
 * Shows setup progress as a growing text log with one button below it. Callers append lines with
 * Add2Log, label the button for installing or uninstalling, and enable it as "Next", which closes
 * the form. Enabling or disabling also starts the shared blink timer. CorrectScaling lays the
 * controls out again from the form's outer size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoboldPCSetup.Net4
{
    public partial class FormLogs : Form
    {
        public FormLogs()
        {
            InitializeComponent();
        }

        public void Add2Log(String line)
        {
            // Each call rebuilds the whole Text, then moves the caret to the end and scrolls to it
            // so the newest line stays visible.
            textBoxLogs.Text += line + "\r\n";
            textBoxLogs.Focus();
            textBoxLogs.SelectionStart = textBoxLogs.TextLength;
            textBoxLogs.ScrollToCaret();
        }
        public void SetButtonInformationInstalling(bool flag)
        {
            if (flag)
                button1.Text = "Installing";
            else
                button1.Text = "Uninstalling";
        }
        public void SetFinishButtonEnabled(bool flag)
        {
            button1.Enabled = flag;
            // Disabling resets the caption to "Installing", even if
            // SetButtonInformationInstalling(false) had set "Uninstalling".
            if (flag)
                button1.Text = "Next";
            else
                button1.Text = "Installing";

            SetFinishButtonBlinking();
        }
        private void Button1_Click(Object sender, EventArgs e)

        {
            this.Close();
        }
        private Timer timer1;
        /// <summary>
        /// Toggles button1 between Control and ControlDark every 500 ms, which is one blink cycle
        /// per second. Every call uses the same timer, which is released with the form.
        /// </summary>
        public void SetFinishButtonBlinking()
        {
            if (timer1 == null)
            {
                timer1 = new Timer();

                timer1.Interval = 500;

                timer1.Tick += new EventHandler(timer1_Tick);
                Disposed += delegate { timer1.Dispose(); };
            }
            timer1.Start();
        }

        private void timer1_Tick(Object sender, EventArgs e)
        {
            if(button1.BackColor == System.Drawing.SystemColors.Control)
                button1.BackColor = System.Drawing.SystemColors.ControlDark;
            else
                button1.BackColor = System.Drawing.SystemColors.Control;
        }
        public void CorrectScaling()
        {
            textBoxLogs.Width = this.Width - 41;
            textBoxLogs.Height = this.Height - 93;

            // Places the button 8 pixels left of center: a form 1500 wide with the 163-wide button
            // gives 750 - 81 - 8 = 661.
            button1.Left = this.Width / 2 - (button1.Width) / 2 - 8;
            button1.Top = this.Height - button1.Height * 3 - 4;
        }
    }
}
