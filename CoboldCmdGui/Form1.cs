/*
 * Provides a small window where a user types either a plain command or a query for a separate
 * program, and exchanges window messages with that program. It registers a named window message,
 * then broadcasts a request for the other program's main window handle. It pumps messages in a
 * polling loop until WndProc stores the handle from the reply, or until the timeout prompt sets
 * keepRunning to false. Once the handle is known, a query is sent as the registered message with
 * the function code in wParam and the argument in lParam, and the answer's lParam lands in
 * QueryReturnValue. A plain command is sent as an ANSI string through WM_COPYDATA. The fields
 * CoboldMainWindow, QueryReturnValue and keepRunning link the wait loops with WndProc and the two
 * timer handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

// CoboldCmd Gui
// Simple GUI for CoboldPC Cmd tools

namespace CoboldCmdGui
{
    public class Form1 : Form
    {
        /// <summary>
        /// These constants are used as wParam values of the registered message. Request and reply
        /// codes come in pairs, and request N is answered by N+1; for example, DAQ_STATE 1027 is
        /// answered with DAQ_RSTATE 1028. The result enumerations all start at 1.
        /// </summary>
        public struct CoboldMessages
        {
            public const int COB_MESSAGE_QUERY_WINDOWHANDLE = 1025;
            public const int COB_MESSAGE_QUERY_RWINDOWHANDLE = 1026;

            public const int COB_MESSAGE_QUERY_DAQ_STATE = 1027;
            public const int COB_MESSAGE_QUERY_DAQ_RSTATE = 1028;

            public const int COB_MESSAGE_QUERY_DAQ_MODE = 1029;
            public const int COB_MESSAGE_QUERY_DAQ_RMODE = 1030;

            public const int COB_MESSAGE_QUERY_COMMANDRUNNING = 1031;
            public const int COB_MESSAGE_QUERY_RCOMMANDRUNNING = 1032;

            public const int COB_MESSAGE_EXECUTECOMMAND = 1033;

            public const int COB_MESSAGE_QUERY_PARAMETER = 1034;
            public const int COB_MESSAGE_QUERY_RPARAMETER = 1035;

            public const int COB_MESSAGE_QUERY_WEIGHPARAMETER = 1036;
            public const int COB_MESSAGE_QUERY_RWEIGHPARAMETER = 1037;

            public const int COB_MESSAGE_QUERY_EVENTDATA = 1038;
            public const int COB_MESSAGE_QUERY_REVENTDATA = 1039;

            public const int COB_QUERY_WINDOWHANDLE = 1;
            /// <summary>
            /// This equals the sentinel that QueryCoboldPC uses both for "no answer yet" and for
            /// giving up, although that method writes Int32.MaxValue directly.
            /// </summary>
            public const int COB_QUERY_RESULTUNKNOWN = Int32.MaxValue;

            public const int COB_COMMAND_NOCOMMAND = 1;
            public const int COB_COMMAND_INPROGRESS = 2;
            public const int COB_COMMAND_FINISHED = 3;

            public const int COB_DAQ_STATE_STOPED = 1;
            public const int COB_DAQ_STATE_PAUSED = 2;
            public const int COB_DAQ_STATE_RUNNING = 3;

            public const int COB_DAQ_MODE_UNKNOWN = 1;
            public const int COB_DAQ_MODE_HARDWARE = 2;
            public const int COB_DAQ_MODE_FILE = 3;

            public const int COB_COMMANDRUNNING_UNKNOWN = 1;
            public const int COB_COMMANDRUNNING_YES = 2;
            public const int COB_COMMANDRUNNING_NO = 3;

            /// <summary>
            /// This is the interval of FindCoboldTimer: after each 5000 ms without an answer,
            /// TimerWaitForQueryAnswer runs.
            /// </summary>
            public const int COB_MESSAGE_TIMEOUT = 5000;// 5000=5s,

        }  // struct CoboldMessages
        public struct WinAPI
        {
            public const int WM_COPYDATA = 74;
            public const int WM_USER = 1024;
            // hWnd for SendMessage
            public const int HWND_BROADCAST = 0xffff;
            // fu falg to LocalAlloc local-heap functions
            public const uint LMEM_FIXED = 0;
            public const uint LMEM_ZEROINIT = 0x0040;
            /// <summary>
            /// LPTR asks LocalAlloc for a fixed block filled with zeros, so the returned value is a
            /// pointer that can be used directly.
            /// </summary>
            public const uint LPTR = (LMEM_FIXED | LMEM_ZEROINIT);
            // PeekMessage functions
            public const int PM_NOREMOVE = 0;
            public const int PM_REMOVE = 1;
            public const int PM_NOYIELD = 2;
        } // struct WinAPI
        /// <summary>
        /// This mirrors the native COPYDATASTRUCT. The field order and types must match the native
        /// layout because the struct is passed by ref as lParam of WM_COPYDATA.
        /// </summary>
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public uint cbData;
            public IntPtr lpData;
        } // struct CopyDataStruct

        // PostMessage returns bool not int
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessageTimeout(IntPtr hWnd, IntPtr Msg, IntPtr wParam, IntPtr lParam, int fuFlags, int uTimeout, out int lpdwResult);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalAlloc(uint flag, uint size);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LocalFree(IntPtr p);

        [DllImport("user32.dll")]
        public static extern int SendMessageW(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Every process that registers the same string in a session gets the same ID, which is how
        /// both programs agree on CoboldMessageID.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string lpString);

        /// <summary>
        /// Passing the struct by ref makes lParam a pointer to the marshaled copy. The call returns
        /// only after the receiver has handled WM_COPYDATA.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr SendMessage(IntPtr hWnd, [MarshalAs(UnmanagedType.I4)] int Msg, IntPtr wParam, ref CopyDataStruct lParam);


        // make silent query "timeout" when no CPC running
        // so CTest does not prompt
        public bool bSilentQuery = false;        

        /// <summary>
        /// WndProc compares incoming messages against this ID; any message that does not match goes
        /// to the base class.
        /// </summary>
        public int CoboldMessageID;
        public bool bAdminMode;
        /// <summary>
        /// IntPtr.Zero means the handle is not known yet. It is reset before each broadcast and set
        /// by WndProc when a handle reply arrives.
        /// </summary>
        public IntPtr CoboldMainWindow;
        public bool Broadcast;

        private System.Windows.Forms.Timer FindCoboldTimer;
        private System.Windows.Forms.Timer ResendCoboldQueryMessageTimer;

        /// <summary>
        /// This is set true at the start of each wait. Only TimerWaitForQueryAnswer sets it false,
        /// when the answer is No, and that ends the wait loops.
        /// </summary>
        private bool keepRunning;
        public bool QuietMode;

        /// <summary>
        /// Int32.MaxValue means no answer has arrived; WndProc overwrites it with the lParam of a
        /// reply.
        /// </summary>
        public int QueryReturnValue;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;

        public Form1()
        {
            InitializeComponent();
            FindCoboldTimer = new System.Windows.Forms.Timer();
            ResendCoboldQueryMessageTimer = new System.Windows.Forms.Timer();
            QuietMode = false;

            bSilentQuery = false;

            // The ID must be registered before any broadcast, because both the outgoing requests
            // and the WndProc filter depend on it.
            CoboldMessageID = RegisterWindowMessage("CoboldPC Message");

            // need handl for postmessage to work in Download
            this.CreateHandle();
        }

        /// <summary>
        /// This only fills the text box. Nothing is sent until a button is clicked, or Enter is
        /// pressed, since AcceptButton is button1.
        /// </summary>
        public Form1(string sCommand) : this()
        {
            textBox1.Text = sCommand;
        }

        // Send is only for experienced users; Send && Clear always shows
        public void SetAdminButtons()
        {
            // Callers set bAdminMode before calling this; button1 stays visible in every case.
            button2.Visible = bAdminMode;
        }

        /// <summary>
        /// This runs the whole query or command path first. Because button2_Click blocks until its
        /// result box is closed, the text is cleared only after that.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            button2_Click(sender, e);

            textBox1.Text = "";
        }

        public int QueryCoboldPC( int fn )
        {
            return QueryCoboldPC(fn, 0);
        }

        /// <summary>
        /// The method works in two phases: first it finds the target window, then it sends the
        /// query and waits for the answer. It returns Int32.MaxValue if the user gives up in either
        /// phase. Both buttons are disabled here and re-enabled at the end of button2_Click.
        /// </summary>
        public int QueryCoboldPC( int fn, uint uival )
        {
            button1.Enabled = false;
            button2.Enabled = false;

            Broadcast = false;
            CoboldMainWindow = IntPtr.Zero;

            QueryReturnValue = Int32.MaxValue;

            // The unsigned argument, such as a parameter index, travels as lParam of the query.
            IntPtr ip = (IntPtr)uival;

            keepRunning = true;

            FindCoboldTimer.Interval = CoboldMessages.COB_MESSAGE_TIMEOUT; //5000
            FindCoboldTimer.Enabled = true;
            // The handlers are attached on each call and detached on every exit path. Removing
            // them with a new delegate works because delegates compare equal by target and method,
            // so repeated calls do not stack handlers.
            FindCoboldTimer.Tick += new EventHandler(TimerWaitForQueryAnswer);

            ResendCoboldQueryMessageTimer.Interval = 100; //ms
            // Repeating the broadcast every 100 ms lets a target that starts later, or missed the
            // first request, still answer.
            ResendCoboldQueryMessageTimer.Enabled = true;
            ResendCoboldQueryMessageTimer.Tick += new EventHandler(TimerResendQueryMessage);

            // A broadcast reaches top-level windows. The answer arrives as the registered message
            // with COB_MESSAGE_QUERY_RWINDOWHANDLE in wParam and is handled in WndProc.
            PostMessage((IntPtr)WinAPI.HWND_BROADCAST, CoboldMessageID, (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_WINDOWHANDLE, IntPtr.Zero);

            // Application.DoEvents lets WndProc and the timer Tick handlers run on this same
            // thread; without it neither field watched here could change. Thread.Sleep(10) keeps
            // the loop from spinning at full CPU.
            while (true)
            {
                if( !CoboldMainWindow.Equals( IntPtr.Zero) )
                {
                    break; // received reply, CoboldMainWindow is set
                }

                // Cobold window handle not received (yet)
                if (!keepRunning)
                {
                    FindCoboldTimer.Tick -= new EventHandler(TimerWaitForQueryAnswer);
                    ResendCoboldQueryMessageTimer.Tick -= new EventHandler(TimerResendQueryMessage);

                    return Int32.MaxValue;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }

            // send query daq status/mode/...
            SendMessageW(CoboldMainWindow, CoboldMessageID, (IntPtr)fn, ip);

            // SendMessageW blocks until the target has handled the query. The answer comes as a
            // separate registered message, so this loop waits until WndProc changes
            // QueryReturnValue. FindCoboldTimer keeps running, so the prompt reappears every 5 s
            // while waiting.
            while (true)
            {
                if (QueryReturnValue != System.Int32.MaxValue)
                {
                    break; // received reply
                }
                if (!keepRunning)
                {
                    FindCoboldTimer.Tick -= new EventHandler(TimerWaitForQueryAnswer);
                    ResendCoboldQueryMessageTimer.Tick -= new EventHandler(TimerResendQueryMessage);

                    // The loop only gets here while QueryReturnValue is still Int32.MaxValue, so a
                    // give-up in this phase returns the same value as one in phase one.
                    return QueryReturnValue;
                }

                Application.DoEvents();
                Thread.Sleep(10);

            }

            FindCoboldTimer.Tick -= new EventHandler(TimerWaitForQueryAnswer);
            ResendCoboldQueryMessageTimer.Tick -= new EventHandler(TimerResendQueryMessage);

            return QueryReturnValue;
        }

        /// <summary>
        /// Uses the same handle discovery as QueryCoboldPC, but detaches the timer handlers as soon
        /// as the handle is known and sends the text box contents without waiting for a result. The
        /// buttons are not disabled on this path.
        /// </summary>
        public void MySendCommand()
        {
            Broadcast = false;
            CoboldMainWindow = IntPtr.Zero;

            keepRunning = true;

            FindCoboldTimer.Interval = CoboldMessages.COB_MESSAGE_TIMEOUT; //5000
            FindCoboldTimer.Enabled = true;
            FindCoboldTimer.Tick += new EventHandler(TimerWaitForQueryAnswer);

            ResendCoboldQueryMessageTimer.Interval = 100; //ms
            ResendCoboldQueryMessageTimer.Enabled = true;
            ResendCoboldQueryMessageTimer.Tick += new EventHandler(TimerResendQueryMessage);

            PostMessage((IntPtr)WinAPI.HWND_BROADCAST, CoboldMessageID, (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_WINDOWHANDLE, IntPtr.Zero);

            while (true)
            {
                if (!CoboldMainWindow.Equals(IntPtr.Zero))
                {
                    break; // received reply, CoboldMainWindow is set
                }

                // Cobold window handle not received (yet)
                if (!keepRunning)
                {
                    FindCoboldTimer.Tick -= new EventHandler(TimerWaitForQueryAnswer);
                    ResendCoboldQueryMessageTimer.Tick -= new EventHandler(TimerResendQueryMessage);

                    return;
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }

            FindCoboldTimer.Tick -= new EventHandler(TimerWaitForQueryAnswer);
            ResendCoboldQueryMessageTimer.Tick -= new EventHandler(TimerResendQueryMessage);

            // now we have the window handle of the Cobold PC program main window
            // send message to start download or perform command
            SendMsgString(CoboldMainWindow, textBox1.Text);

        }

        /// <summary>
        /// The timer is stopped while the modal box is open so further ticks cannot stack more
        /// prompts. Answering Yes leaves keepRunning true, which allows another 5 s of waiting.
        /// With bSilentQuery set, the first timeout ends the wait with no prompt.
        /// </summary>
        public void TimerWaitForQueryAnswer(Object source, EventArgs e)
        {
            FindCoboldTimer.Stop();

            DialogResult Result;
            if (bSilentQuery)
            {
                Result = DialogResult.No; // don't prompt
            }
            else
            {
                String MsgText = "CoboldPC Main Program\nis not answering.\nPossible causes:\n\n1. CoboldPC main program not running\n2.PC is to busy\n\nContinue trying?";          
                String CaptionText = "Info";
                MessageBoxButtons Buttons = MessageBoxButtons.YesNo;
                Result = MessageBox.Show(MsgText, CaptionText, Buttons);
            }
            if (Result == DialogResult.No)
            {
                keepRunning = false;
            }

            FindCoboldTimer.Start();
        }

        /// <summary>
        /// This is the same broadcast as the first one. It keeps repeating until the handlers are
        /// detached.
        /// </summary>
        public void TimerResendQueryMessage(Object source, EventArgs e)
        {
            PostMessage((IntPtr)WinAPI.HWND_BROADCAST, CoboldMessageID, (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_WINDOWHANDLE, IntPtr.Zero);

         }

        /// <summary>
        /// Registered messages are decoded by wParam and are not passed to the base class. A handle
        /// reply stores lParam as the target window; COB_COMMAND_FINISHED (3) is ignored; the six
        /// reply codes store lParam as the query result. Every other message goes to the base
        /// class, and any exception it throws is discarded by the empty catch.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // listen to Cobold message
            if (m.Msg == CoboldMessageID)
            {
                // WParam==COB_MESSAGE_QUERY_RWINDOWHANDLE is startup message
                //  from Cobold window
                if (m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_RWINDOWHANDLE)
                {
                    CoboldMainWindow = m.LParam;
                }
                else if (m.WParam == (IntPtr)CoboldMessages.COB_COMMAND_FINISHED)
                {
                    // ignore
                }
                else if (
                    m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_RPARAMETER ||
                    m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_RWEIGHPARAMETER ||
                    m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_REVENTDATA ||
                    // WParam QUERY_RESULT
                    m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_RCOMMANDRUNNING ||
                    m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_DAQ_RSTATE ||
                    m.WParam == (IntPtr)CoboldMessages.COB_MESSAGE_QUERY_DAQ_RMODE
                )
                {
                    // ToInt64 never overflows on 64-bit, unlike ToInt32. In the default unchecked
                    // context the cast keeps the low 32 bits, so a reply of -1 stays -1.
                    QueryReturnValue = (int)m.LParam.ToInt64();
                }
            }
            else
            {
                try
                {
                    base.WndProc(ref m);
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Returns IntPtr.Zero if the allocation fails, and FreeHGlobal below accepts that value.
        /// </summary>
        public IntPtr AllocHGlobal(uint cb)
        {
            return LocalAlloc(WinAPI.LPTR, cb); //alloc fixed always LPTR (void*)
        }
        public void FreeHGlobal(IntPtr hMemory)
        {
            // The zero check lets callers pass the result of a failed allocation without freeing
            // anything.
            if (hMemory != IntPtr.Zero)
            {
                LocalFree(hMemory);
            }
        }

        /// <summary>
        /// dwData tags the payload as an execute-command request. cbData counts the characters plus
        /// the terminating zero that StringToHGlobalAnsi appends; for example, "abc" gives cbData
        /// 4. Freeing right after SendMessage is possible because SendMessage returns only once the
        /// receiver has finished with the data.
        /// </summary>
        public void SendMsgString(IntPtr hWndDest, string sString)
        {
            CopyDataStruct cds = new CopyDataStruct();
            cds.dwData = (IntPtr)CoboldMessages.COB_MESSAGE_EXECUTECOMMAND;
            cds.cbData = (uint)(sString.Length + 1);
            IntPtr hAnsiData = Marshal.StringToHGlobalAnsi(sString);// Ansi
            cds.lpData = hAnsiData;

            SendMessage(hWndDest, WinAPI.WM_COPYDATA, IntPtr.Zero, ref cds);

            Marshal.FreeHGlobal(hAnsiData);

        }



        // Query
        private void button2_Click(object sender, EventArgs e)
        {
            // On the plain-command path smsg and stitle stay empty, so the final message box still
            // appears, but with no text.
            int val = Int32.MinValue;
            string smsg="";
            string stitle="";

            // With ignoreCase true this is a case-insensitive exact match, so "-daqstate" is
            // accepted. The -Get branches below use StartsWith, which is case-sensitive.
            if (String.Compare(textBox1.Text, "-DAqState", true) == 0)
            {
                val = QueryCoboldPC(CoboldMessages.COB_MESSAGE_QUERY_DAQ_STATE);
                // Any value not listed, including Int32.MaxValue when no answer arrived, leaves
                // smsg empty.
                switch (val)
                {
                    case CoboldMessages.COB_DAQ_STATE_STOPED: smsg = "STOPPED"; break;
                    case CoboldMessages.COB_DAQ_STATE_PAUSED: smsg = "PAUSED"; break;
                    case CoboldMessages.COB_DAQ_STATE_RUNNING: smsg = "RUNNING"; break;
                    default: break;
                };

                stitle = "DAqState Information Result";
            }
            else if (String.Compare(textBox1.Text, "-DAqMode", true) == 0)
            {

                val = QueryCoboldPC(CoboldMessages.COB_MESSAGE_QUERY_DAQ_MODE);

                switch (val)
                {
                    case CoboldMessages.COB_DAQ_MODE_UNKNOWN: smsg = "UNKNOWN"; break;
                    case CoboldMessages.COB_DAQ_MODE_HARDWARE: smsg = "HARDWARE"; break;
                    case CoboldMessages.COB_DAQ_MODE_FILE: smsg = "FILE"; break;
                    default: break;
                };
                stitle = "DAqMode Information Result";

            }
            else if (String.Compare(textBox1.Text, "-CommandRunning", true) == 0)
            {
                val = QueryCoboldPC(CoboldMessages.COB_MESSAGE_QUERY_COMMANDRUNNING);

                switch (val)
                {
                    case CoboldMessages.COB_COMMANDRUNNING_UNKNOWN: smsg = "UNKNOWN"; break;
                    case CoboldMessages.COB_COMMANDRUNNING_YES: smsg = "YES"; break;
                    case CoboldMessages.COB_COMMANDRUNNING_NO: smsg = "NO"; break;
                    default: break;
                };
                stitle = "CommandRunning Information Result";
            }
            else if (textBox1.Text.StartsWith("-GetParameter"))
            {
                string Param2 = null;
                // "-GetParameter" is 13 characters, so Substring(14) also skips one separator:
                // "-GetParameter 7" gives "7". An empty, non-numeric or negative index gets the
                // "No information" text below.
                uint tempi;
                if (textBox1.Text.Length >= 14 && UInt32.TryParse(textBox1.Text.Substring(14), out tempi))
                {
                    Param2 = textBox1.Text.Substring(14); // after the space

                    val = QueryCoboldPC(CoboldMessages.COB_MESSAGE_QUERY_PARAMETER, tempi);
                    // -1 may come from the target while Int32.MaxValue means no answer, so both
                    // are shown with the "or" wording.
                    if (val == -1 || val == Int32.MaxValue)
                    {
                        smsg = "Parameter[" + Param2 + "] = " + val.ToString() + "\n   or\n" + "No information on command " + "\"" + "-GetParameter " + Param2  + "\"";
                    }
                    else smsg = string.Format("Parameter[{0}] = {1}", Param2, val.ToString());
                }
                else smsg = string.Format("No information on command '{0}'", "-GetParameter");
            }
            else if (textBox1.Text.StartsWith("-GetWeighParameter"))
            {
                string Param2 = null;
                uint tempi;
                // "-GetWeighParameter" is 18 characters, so index 19 skips one separator:
                // "-GetWeighParameter 2" gives "2". A text of exactly 19 characters yields "",
                // which TryParse rejects.
                if (textBox1.Text.Length >= 19 && UInt32.TryParse(textBox1.Text.Substring(19), out tempi))
                {
                    Param2 = textBox1.Text.Substring(19); // after the space

                    val = QueryCoboldPC(CoboldMessages.COB_MESSAGE_QUERY_WEIGHPARAMETER, tempi);

                    if (val == -1 || val == Int32.MaxValue)
                    {
                        smsg = "WeighParameter[" + Param2 + "] = " + val.ToString() + "\n   or\n" + "No information on command " + "\"" + "-GetWeighParameter" + Param2 + "\"";
                    }
                    else smsg = string.Format("WeighParameter[{0}] = {1}", Param2, val.ToString());
                }
                else smsg = string.Format("No information on command '{0}'", "-GetWeighParameter ");
            }

            else if (textBox1.Text.StartsWith("-GetEventData"))
            {
                string Param2 = null;
                uint tempi;
                // "-GetEventData" is 13 characters, the same length as "-GetParameter", so it uses
                // the same offset of 14.
                if (textBox1.Text.Length >= 14 && UInt32.TryParse(textBox1.Text.Substring(14), out tempi))
                {
                    Param2 = textBox1.Text.Substring(14); // after the space

                    val = QueryCoboldPC(CoboldMessages.COB_MESSAGE_QUERY_EVENTDATA, tempi);

                    if (val == -1 || val == Int32.MaxValue)
                    {
                        smsg = "EventData[" + Param2 + "] = " + val.ToString() + "\n   or\n" + "No information on command "+"\"" + "-GetEventData " + Param2 + "\"";
                    }
                    else smsg = string.Format("EventData[{0}] = {1}", Param2, val.ToString());
                }
                else smsg = string.Format("No information on command '{0}'", "-GetEventData ");
            }
             else
            // send command:
            {
                // Any text that is not a recognized query goes to the target unchanged as a
                // command.
                MySendCommand(); // result will be ignored
            }

            // QueryCoboldPC disabled both buttons, so a click processed by DoEvents during the
            // wait cannot start a nested query; the buttons are re-enabled here, after the result
            // box closes.
            MessageBox.Show(smsg, stitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

            button1.Enabled = true;
            button2.Enabled = true;

        }

        /// <summary>
        /// Disposes the designer component container only when called from Dispose, then lets the
        /// base Form release its window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. AcceptButton makes Enter trigger "Send &amp;&amp; Clear",
        /// and the window icon is loaded from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(304, 20);
            this.textBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(322, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(81, 26);
            this.button1.TabIndex = 1;
            this.button1.Text = "Send && Clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "command or";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(230, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "-DAqState or -DAqMode  or -CommandRunning";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(322, 44);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(81, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "Send";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(257, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "-GetParameter [index] or -GetWeighParameter [index]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "-GetEventData [index]";
            // 
            // Form1
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 103);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "CoboldCMD-GUI";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    } // class Form1

} // namespace CoboldCmdGui
