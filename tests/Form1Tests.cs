/*
 * Tests drive Form1 directly, without clicking, against a helper program started from
 * stubs/mainprogram. Commands go in through textBox1 and MySendCommand, and QueryCoboldPC reads
 * back state, parameters and event data. Other tests click button1 and read the message box that
 * follows through a timer, time a query that no program answers, toggle the admin buttons and
 * check AllocHGlobal. Tests run one at a time, so the last entry of Application.OpenForms is the
 * current test's message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CoboldCmdGui;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CoboldPCSetup.Tests
{
    public class Form1Tests
    {
        // The stand-in from stubs/ (make), run as the main program that Form1 talks to.
        static Process StartMainProgram()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // TrimEnd('/') makes GetDirectoryName drop a whole path component rather than only a
            // trailing slash, so each pass climbs one level.
            while (!File.Exists(Path.Combine(dir, "stubs", "mainprogram")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            var info = new ProcessStartInfo(Path.Combine(dir, "stubs", "mainprogram"));
            info.UseShellExecute = false;
            // Redirected so the test can read, after the kill, what the program printed.
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        static void Send(Form1 form, string command)
        {
            // Filling the box and then calling MySendCommand takes the same path as typed input.
            form.textBox1.Text = command;
            form.MySendCommand();
        }

        [Fact]
        public void CommandsSentChangeWhatTheQueriesAnswer()
        {
            using (Process main = StartMainProgram())
            using (Form1 form = new Form1())
            {
                form.bSilentQuery = true;
                try
                {
                    // Before any command is sent, the program must report stopped and an unknown
                    // command-running state.
                    Assert.Equal(Form1.CoboldMessages.COB_DAQ_STATE_STOPED, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_DAQ_STATE));
                    Assert.Equal(Form1.CoboldMessages.COB_COMMANDRUNNING_UNKNOWN, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_COMMANDRUNNING));

                    Send(form, "start");
                    Send(form, "parameter 7,123");
                    Send(form, "weighparameter 2,-5");
                    Send(form, "eventdata 0,99");

                    // These expectations follow from the four commands above, for example
                    // parameter 7 set to 123.
                    Assert.Equal(Form1.CoboldMessages.COB_DAQ_STATE_RUNNING, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_DAQ_STATE));
                    Assert.Equal(Form1.CoboldMessages.COB_DAQ_MODE_HARDWARE, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_DAQ_MODE));
                    Assert.Equal(Form1.CoboldMessages.COB_COMMANDRUNNING_NO, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_COMMANDRUNNING));
                    Assert.Equal(123, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_PARAMETER, 7));
                    // Parameter 8 was never set, and it answers -1.
                    Assert.Equal(-1, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_PARAMETER, 8));
                    Assert.Equal(-5, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_WEIGHPARAMETER, 2));
                    Assert.Equal(99, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_EVENTDATA, 0));
                }
                finally
                {
                    // Killing in finally keeps the program from outliving a failed assertion.
                    main.Kill();
                }
                // Only the first output line is checked, and it must echo the first command sent.
                Assert.Equal("start", main.StandardOutput.ReadLine());
            }
        }

        // Clicks Send && Clear with text in the box and returns the text of the message box that
        // follows, closing it (msgbox_text is where Mono's message box keeps it).
        static string Click(Form1 form, string text)
        {
            string shown = null;
            // A Windows Forms timer ticks on the UI thread, so it keeps running inside the message
            // box's modal loop while PerformClick blocks until the box is closed.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms[Application.OpenForms.Count - 1];
                    // The box is not open yet, so the handler waits for the next tick.
                    if (box == form)
                        return;
                    // Reads the private msgbox_text field by reflection, and closing the box lets
                    // PerformClick return.
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                timer.Start();
                form.textBox1.Text = text;
                ((Button)form.Controls["button1"]).PerformClick();
            }
            // Stays null if no box appeared.
            return shown;
        }

        [Fact]
        public void AnIndexThatIsNoNumberGetsTheNoInformationText()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                // The expected text keeps only the part before the index that is not a number, for
                // example '-GetParameter' for 'x'.
                Assert.Equal("No information on command '-GetParameter'", Click(form, "-GetParameter x"));
                Assert.Equal("No information on command '-GetWeighParameter '", Click(form, "-GetWeighParameter -1"));
                Assert.Equal("No information on command '-GetEventData '", Click(form, "-GetEventData "));
                // The command box is empty after each click.
                Assert.Equal("", form.textBox1.Text);
            }
        }

        [Fact]
        public void SilentQueryGivesUpWhenNoMainProgramAnswers()
        {
            using (Form1 form = new Form1())
            {
                form.bSilentQuery = true;
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Equal(Form1.CoboldMessages.COB_QUERY_RESULTUNKNOWN, form.QueryCoboldPC(Form1.CoboldMessages.COB_MESSAGE_QUERY_DAQ_STATE));
                // No answer must lead to RESULTUNKNOWN after 4 to 15 seconds, not at once and not
                // never.
                Assert.InRange(watch.ElapsedMilliseconds, 4000, 15000);
            }
        }

        [Fact]
        public void AdminModeShowsSendAndTheArgumentLandsInTheCommandBox()
        {
            using (Form1 form = new Form1("-DAqMode"))
            {
                form.Show();
                // With bAdminMode false, button2 is hidden and button1 stays visible.
                form.SetAdminButtons();
                Assert.False(form.Controls["button2"].Visible);
                Assert.True(form.Controls["button1"].Visible);
                form.bAdminMode = true;
                form.SetAdminButtons();
                Assert.True(form.Controls["button2"].Visible);
                // The constructor argument lands in the command box unchanged.
                Assert.Equal("-DAqMode", form.textBox1.Text);
            }
        }

        [Fact]
        public void AllocHGlobalGivesZeroedMemory()
        {
            using (Form1 form = new Form1())
            {
                IntPtr p = form.AllocHGlobal(16);
                Assert.NotEqual(IntPtr.Zero, p);
                // Offset 8 checks the second half of the 16 bytes, and FreeHGlobal below releases
                // the block.
                Assert.Equal(0L, Marshal.ReadInt64(p, 8));
                form.FreeHGlobal(p);
            }
        }
    }
}
