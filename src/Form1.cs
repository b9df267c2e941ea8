/*
 * Opens a serial or Ethernet port, shows the controller's identity, and opens the tuning screens
 * as forms owned by this window. A background worker polls status words 900 and 901. Its
 * ProgressChanged handler passes each new value to every open screen on the UI thread. Polling and
 * connecting lock the same string literal. StatusWake cuts the worker's wait short after a
 * connect, when a screen opens or when the window closes, and ResetStatus makes the next read be
 * passed on even when it has not changed.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace LorriLix
{
    public partial class Form1 : Form
    {
        public static Communication Comm = new Communication();
        /// <summary>
        /// The last pair passed on, or null when the last read failed.
        /// </summary>
        private static uint[] LastStatus = null;
        private static bool StatusKnown = false;
        /// <summary>
        /// Auto-reset, so each Set ends one wait; a Set during a read is kept and ends the next
        /// wait at once.
        /// </summary>
        private static AutoResetEvent StatusWake = new AutoResetEvent(false);

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            comboBoxPort.Items.AddRange(Comm.DiscoverEthernetClients());
            if (comboBoxPort.Items.Count > 0) comboBoxPort.SelectedIndex = 0;
            bgStatusReader.RunWorkerAsync();
        }

        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // CancelAsync only sets a flag, and the Set ends the pending wait so the loop sees the
            // flag at once.
            bgStatusReader.CancelAsync();
            StatusWake.Set();
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            byte[] Version = new byte[4];
            UInt32 Serial = 0;
            byte[] Application = new byte[2];
            try
            {
                // Same lock as the status loop, so no poll runs while the port is being opened.
                lock ("bgStatusReader")
                {
                    Comm.OpenPort(comboBoxPort.Text);
                    // A null reply counts as no controller, and the catch shows "Not connected".
                    if (Comm.ControllerVersion(ref Version, ref Serial, ref Application) == null)
                        throw new InvalidOperationException("Not connected");
                }
                labelStatus.Text = Comm.GetId() + "   Version " + String.Join(".", Version) + "   Serial " + Serial;
            }
            catch (Exception E)
            {
                labelStatus.Text = E.Message;
            }
            // Runs on failure too, so the screens learn the new connection state at once.
            ResetStatus();
            StatusWake.Set();
        }

        private void ShowScreen(Form Screen)
        {
            Screen.Show(this);
            // A new screen gets the status at once, even when it has not changed.
            ResetStatus();
            StatusWake.Set();
        }

        private void buttonTestPanel_Click(object sender, EventArgs e)
        {
            ShowScreen(new FormNdtrm());
        }

        private void buttonOpenLoop_Click(object sender, EventArgs e)
        {
            ShowScreen(new FormOpenLoop());
        }

        private void buttonPositionLoop_Click(object sender, EventArgs e)
        {
            ShowScreen(new FormPositionLoop());
        }

        private void buttonServoTuning_Click(object sender, EventArgs e)
        {
            ShowScreen(new FormServoTuning());
        }

        /// <summary>
        /// Forgets the status last handed on, so the next read is handed on even when unchanged.
        /// </summary>
        public static void ResetStatus()
        {
            StatusKnown = false;
        }

        /// <summary>
        /// Reads words 900 and 901 every StatusUpdatePeriod ms (or when woken) and hands them, or
        /// null after a failed read, to the open screens whenever they differ from the last ones.
        /// </summary>
        private void bgStatusReader_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!bgStatusReader.CancellationPending)
            {
                lock ("bgStatusReader")
                {
                    float[] f = Comm.ReadVars(new short[] { 900, 901 }, Communication.ErrorOption.NoMessage);
                    uint[] u = null;
                    if (f != null)
                    {
                        // The floats carry the words' raw bits.
                        u = new uint[2];
                        Buffer.BlockCopy(f, 0, u, 0, 8);
                    }
                    // Passed on when nothing is known yet, when reads start or stop failing, or
                    // when either word changed; for example, a null after [5, 0] is passed on, but
                    // a second null is not.
                    if (!StatusKnown || (u == null) != (LastStatus == null) || (u != null && (u[0] != LastStatus[0] || u[1] != LastStatus[1])))
                    {
                        StatusKnown = true;
                        LastStatus = u;
                        bgStatusReader.ReportProgress(0, u);
                    }
                }
                // Waits for the shortest of the three screens' periods, or until woken.
                StatusWake.WaitOne(Math.Min(FormOpenLoop.StatusUpdatePeriod, Math.Min(FormPositionLoop.StatusUpdatePeriod, FormServoTuning.StatusUpdatePeriod)));
            }
        }

        private void bgStatusReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            uint[] u = (uint[])e.UserState;
            // Only owned forms get the status, and ShowScreen makes each screen owned by passing
            // this window as its owner.
            foreach (Form f in OwnedForms)
            {
                // Each screen gets its own copy, since a screen may set bits in it.
                uint[] s = (u == null) ? null : (uint[])u.Clone();
                if (f is FormOpenLoop) ((FormOpenLoop)f).StatusChanged(s);
                else if (f is FormPositionLoop) ((FormPositionLoop)f).StatusChanged(s);
                else if (f is FormServoTuning) ((FormServoTuning)f).StatusChanged(s);
            }
        }
    }
}
