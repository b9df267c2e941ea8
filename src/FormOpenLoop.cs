/*
 * Shows a live position and status panel for a servo drive, lets the user edit drive configuration
 * in a grid and drives the motor in open loop from a slider, a text box or a zero button. A
 * BackgroundWorker polls three variables every 200 ms and passes each reading to the UI thread
 * through ProgressChanged, which updates the position box and the indicator images. About every
 * ten seconds, and after any null reading, that report asks for Synchronize, which reads the
 * configuration variables into the static caches and refills the grid. Grid edits go through
 * WriteValues back to the drive, but only after Synchronize has run once, because that is where
 * the CellValueChanged handler gets attached.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

namespace LorriLix
{
    public partial class FormOpenLoop : Form
    {
        /// <summary>
        /// Set to 200 while this form is open and to 100000 once it closes.
        /// </summary>
        public static int StatusUpdatePeriod = 100000;
        const int iStatus = 0;
        const int iSafetyDisable = 1;
        const int iSafetyInvert = 2;
        const int iENR = 3;
        const int iDOFFS = 4;
        const int iDOL = 5;
        /// <summary>
        /// Row order matters: rows 0 to 2 map to bits of variable 900, rows 3 to 5 to bits of 902
        /// and 903, and rows 6 to 10 to the five float variables.
        /// </summary>
        string[] dgvConfigLines = { "Inverse Drive Output", "Inverse Feedback", 
            "Drive Mode", "Negative Limit Switch", "Positive Limit Switch", "Emergency Stop", 
            "ENR", "DOFFS", "DOL", "MTL", "UHR" };
        string[] DriveModes = { "Normal", "Linear (AB5)" };
        /// <summary>
        /// The first three entries are bit words and the last five are floats for grid rows 6 to
        /// 10, so row n writes ConfVars[n - 3]; for example, row 8 (DOL) writes variable 39.
        /// </summary>
        static short[] ConfVars = { 900, 902, 903, 22, 53, 39, 51, 72 };
        string FeedFormat;
        uint[] Status = null;
        float[] bgStatus = null;
        uint[] lastStatus = null;
        /// <summary>
        /// Caches of the last values read or written; WriteValues rebuilds limit words and restores
        /// bad float entries from them.
        /// </summary>
        static uint[] iConfVals = new uint[3];
        static float[] fConfVals = new float[5];

        public FormOpenLoop()
        {
            InitializeComponent();
        }

        private void FormOpenLoop_Load(object sender, EventArgs e)
        {
            // Every row starts as a plain text cell; the loops below replace the value cells of
            // rows 0 to 5 with check box and combo box cells.
            foreach (var m in dgvConfigLines) dgvConfig.Rows.Add(new object[] { m, "" });

            for (int i = 0; i < 2; i++)
            {
                DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                dgvConfig[1, i] = cell;
                dgvConfig[1, i].Value = false;
            }
            {
                DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                cell.Items.AddRange(DriveModes);
                cell.Value = DriveModes[0];
                dgvConfig[1, 2] = cell;
            }
            for (int i = 3; i < 6; i++)
            {
                DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                cell.Items.AddRange(new string[] { "Disable", "Active Low", "Active High" });
                cell.Value = "Active Low";
                dgvConfig[1, i] = cell;
            }

            // The worker starts only after the grid rows exist, because its first report calls
            // Synchronize, which writes into them.
            bgPositionReader.RunWorkerAsync();
            StatusUpdatePeriod = 200;
        }

        private void FormOpenLoop_FormClosed(object sender, FormClosedEventArgs e)
        {
            StatusUpdatePeriod = 100000;
            bgPositionReader.CancelAsync();
            while (bgPositionReader.IsBusy) Application.DoEvents();
            // This form is a modeless window. When the user closes this window, the parent will lose the focus.
            // We want to fix this bug.
            if (!Owner.IsDisposed) Owner.Focus();
        }

        private void bgPositionReader_DoWork(object sender, DoWorkEventArgs e)
        {
            int c = 0;
            while (!bgPositionReader.CancellationPending)
            {
                // The same lock is taken in ProgressChanged, so bgStatus and the report are
                // handled one at a time.
                lock ("bgOpenLoopReader")
                {
                    // bgStatus holds the previous reading; if it was null, c goes back to 0 so
                    // this report asks for a full Synchronize.
                    if (bgStatus == null) c = 0;
                    short[] v = { 9, 900, 904 };
                    var s = Form1.Comm.ReadVars(v);
                    bgStatus = s;
                    // Progress 1 means resynchronize: c is 0 at start and again after 50 loops of
                    // 200 ms (10000 ms), so roughly every ten seconds.
                    bgPositionReader.ReportProgress(c == 0 ? 1 : 0, s);
                }
                Thread.Sleep(200);
                c += 200;
                if (c >= 10000) c = 0;
            }
        }

        private void bgPositionReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock ("bgOpenLoopReader")
            {
                var f = e.UserState as float[];
                // A null reading greys out the position and forgets lastStatus, so every indicator
                // is redrawn when readings come back.
                if (f == null)
                {
                    txtFPos.Enabled = false;
                    lastStatus = null;
                }
                else
                {
                    txtFPos.Text = f[0].ToString(FeedFormat);
                    txtFPos.Enabled = true;
                    uint[] u = new uint[2];
                    // Reinterprets the raw bits of the second and third floats (variables 900 and
                    // 904) as two unsigned words; no numeric conversion takes place.
                    Buffer.BlockCopy(f, 4, u, 0, 8);

                    // With no previous status the masks are all ones, so every indicator below is
                    // set on the first reading; after that only changed bits are redrawn.
                    uint diffs0 = lastStatus == null ? 0xFFFFFFFF : u[0] ^ lastStatus[0];
                    uint diffs1 = lastStatus == null ? 0xFFFFFFFF : u[1] ^ lastStatus[1];
                    lastStatus = u;
                    if ((diffs0 & 0x100)!= 0)
                        TrackBarOLC.BackColor = Label__100.BackColor = Label_0.BackColor = Label_100.BackColor = (u[0] & 0x100) != 0 ? SystemColors.ButtonHighlight : SystemColors.Control ;
                    // When bit 0x100 of the first word goes from set to clear, the slider and text
                    // box are reset to 0.
                    if ((diffs0 & 0x100) != 0 && (u[0]&0x100) == 0)
                    {
                        TrackBarOLC.Value = 0;
                        TextBoxOLC.Text = "0";
                    }

                    // Image 0 is shown for a clear bit and image 1 for a set bit, for bits 1, 2, 4
                    // and 8 of the second word.
                    if ((diffs1 & 1) != 0)
                        pictureBoxNL.Image = imageList1.Images[(u[1] & 1) == 0 ? 0 : 1];
                    if ((diffs1 & 2) != 0) 
                        pictureBoxPL.Image = imageList1.Images[(u[1] & 2) == 0 ? 0 : 1];
                    if ((diffs1 & 4) != 0)
                        pictureBoxEmerg.Image = imageList1.Images[(u[1] & 4) == 0 ? 0 : 1];
                    if ((diffs1 & 8) != 0)
                        pictureBoxMNC.Image = imageList1.Images[(u[1] & 8) == 0 ? 0 : 1];

                    if (e.ProgressPercentage == 1)
                    {
                        Synchronize();
                    }
                }
            }
        }

        void Synchronize()
        {
            var dr = Form1.Comm.ReadVars(ConfVars);
            if (dr == null)
            {
                // On a failed read the caches are cleared but the grid keeps its values and the
                // handler state is left as it was.
                Array.Clear(iConfVals, 0, iConfVals.Length);
                Array.Clear(fConfVals, 0, fConfVals.Length);
            }
            else
            {
                // The first three values are bit words (900, 902, 903) and the next five are
                // floats for rows 6 to 10.
                Buffer.BlockCopy(dr, 0, iConfVals, 0, 4 * iConfVals.Length);
                Buffer.BlockCopy(dr, 4 * iConfVals.Length, fConfVals, 0, 4 * fConfVals.Length);

                // Detached while the grid is filled so that these writes are not sent back to the
                // drive through WriteValues.
                dgvConfig.CellValueChanged -= dgvConfig_CellValueChanged;

                dgvConfig[1, 0].Value = (iConfVals[0] & (1 << 19)) != 0;
                dgvConfig[1, 1].Value = (iConfVals[0] & (1 << 18)) != 0;
                // A set bit 16 shows "Normal"; a clear one shows "Linear (AB5)".
                dgvConfig[1, 2].Value = (iConfVals[0] & (1 << 16)) != 0 ? DriveModes[0] : DriveModes[1];
                // v takes the values 1, 2 and 4 for rows 3, 4 and 5; a bit in 902 means Disable
                // and takes precedence, otherwise a bit in 903 means Active Low, else Active High.
                for (int i = 3, v = 1; i < 6; i++, v <<= 1)
                {
                    dgvConfig[1, i].Value = ((iConfVals[1] & v) != 0) ? "Disable" : (iConfVals[2] & v) != 0 ? "Active Low" : "Active High";
                }

                for (int i = 0; i < fConfVals.Length; i++)
                {
                    dgvConfig[1, 6 + i].Value = fConfVals[i].ToString();
                }
                float f = fConfVals[0];

                // The position's decimal places follow the first float value: for example, 0.05
                // gives "F2" and 1.0 gives "F0"; until the first sync FeedFormat is null and the
                // default format is used.
                FeedFormat = f >= 0.9 ? "F0" : f >= 0.09 ? "F1" : f >= 0.009 ? "F2" : f >= 0.0009 ? "F3" : f >= 0.00009 ? "F4" : "F5";

                // Bit 17 of 900 decides whether the motor-disconnected indicator and label are
                // shown at all.
                pictureBoxMNC.Visible = labelMNC.Visible = (iConfVals[0] & (1 << 17)) != 0;
                dgvConfig.CellValueChanged += dgvConfig_CellValueChanged;
            }
        }

        private void FormOpenLoop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString() == "1")
            {
            }
            else if (e.KeyCode.ToString() == "2")
            {
            }
        }

        private void WriteValues(int n)
        {
            if (n >= 0 && n < 3)
            {
                var vs = Form1.Comm.ReadVars(new short[] { 900 });
                if (vs != null)
                {
                    // Reads the current word fresh so that bits this grid does not own are kept;
                    // the float is turned back into its raw bits.
                    uint newCfg = BitConverter.ToUInt32(BitConverter.GetBytes(vs[0]), 0);
                    // Clears bits 16, 18, 19 and 31, then sets 16, 18 and 19 again from rows 2, 1
                    // and 0.
                    newCfg &= 0x7FF2FFFF;
                    if (Convert.ToBoolean(dgvConfig[1, 0].FormattedValue)) newCfg |= 1 << 19;
                    if (Convert.ToBoolean(dgvConfig[1, 1].FormattedValue)) newCfg |= 1 << 18;
                    if (dgvConfig[1, 2].Value.ToString() == DriveModes[0]) newCfg |= 1 << 16;
                    iConfVals[0] = newCfg;
                    Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, (byte)0, new double[] { 900, newCfg }, true);
                }
            }
            if (n >= 3 && n < 6)
            {
                // Both words are rebuilt from all three rows at once, so a change to one row also
                // resends the other two.
                uint[] e = new uint[2];
                for (int i = 3, v = 1; i < 6; i++, v <<= 1)
                {
                    if (dgvConfig[1, i].Value.ToString() == "Disable")
                    {
                        e[0] |= (uint)v;
                    } else if (dgvConfig[1, i].Value.ToString() == "Active Low")
                    {
                        e[1] |= (uint)v;
                    }
                }
                // Byte offset 4 and length 8 place the two words in iConfVals[1] and iConfVals[2].
                Buffer.BlockCopy(e, 0, iConfVals, 4, 8);
                Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, (byte)0, new double[] { 902, iConfVals[1] }, true);
                Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, (byte)0, new double[] { 903, iConfVals[2] }, true);
            }
            if (n >= 6)
            {
                float v;
                // An entry that is not a number, or an empty one, is not sent; the cell shows the
                // last value again.
                if (!float.TryParse(Convert.ToString(dgvConfig[1, n].Value), out v))
                {
                    dgvConfig.CellValueChanged -= dgvConfig_CellValueChanged;
                    dgvConfig[1, n].Value = fConfVals[n - 6].ToString();
                    dgvConfig.CellValueChanged += dgvConfig_CellValueChanged;
                    return;
                }
                fConfVals[n - 6] = v;
                Form1.Comm.WriteVar(ConfVars[n - 6 + 3], v);
            }
        }

        private void dgvConfig_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int r = e.RowIndex;
            WriteValues(r);
        }

        private void dgvConfig_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Check box and combo rows commit on each click so that CellValueChanged fires at
            // once; text rows 6 and up wait for the edit to end.
            if (dgvConfig.CurrentCell.RowIndex < 6)
            {
                dgvConfig.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
    
        void ProcessOLC(float V)
        {
            // Values are clamped to plus or minus 100; the slider works in tenths, so 45.3 becomes
            // 453 within its range of -1000 to 1000.
            if (V > 100F) V = 100F;
            if (V < -100F) V = -100F;
            TextBoxOLC.Text = V.ToString();
            TrackBarOLC.Value = (int)(V * 10F);
            Form1.Comm.ExecuteCommand((byte)Communication.Command.OpenLoop, (byte)0, (double)V, true);
        }

        private void TextBoxOLC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, signs, the decimal point and control keys get through; Enter is a
            // control key and passes.
            e.Handled = !(char.IsDigit(e.KeyChar) | (e.KeyChar == '+') | (e.KeyChar == '-') | (e.KeyChar == '.') | (char.IsControl(e.KeyChar)));
            if (e.KeyChar.ToString() == "\r")
            {
                try
                {
                    // Text that does not convert sends 0 instead.
                    ProcessOLC(Convert.ToSingle(TextBoxOLC.Text));
                } 
                catch
                {
                    ProcessOLC(0);
                }
            }
        }

        private void TrackBarOLC_Scroll(object sender, EventArgs e)
        {
            // The slider value is in tenths, so 250 sends 25.
            ProcessOLC((float)TrackBarOLC.Value / 10F);
        }

        private void ButtonZeroOLC_Click(object sender, EventArgs e)
        {
            ProcessOLC(0F);
        }
        public struct TuneVarDe
        {
            public string Text;
            public byte Var;

            public TuneVarDe(string aText, byte aVar)
            {
                Text = aText;
                Var = aVar;
            }
        }
        /// <summary>
        /// Synchronize runs only when a non-null status arrives while the stored status is still
        /// null.
        /// </summary>
        public void StatusChanged(uint[] aStatus)
        {
            if (aStatus != null) {
                if (Status == null)
                {
                    Synchronize();
                }
            }
            Status = aStatus;
        }
    }
}
