/*
 * Provides a servo-tuning window that reads and writes drive variables through Form1.Comm and
 * shows them in four grids: loop gains, biquad filter, configuration and motion parameters. On
 * load it restores saved entries from the settings store, builds the grids and starts
 * bgPositionReader, which reads the position every 200 ms and asks the UI thread to run
 * Synchronize about every 10 s; Synchronize reads every shown variable back into the grids. Grid
 * edits are written back at once. The biquad rows translate between filter terms such as frequency
 * and damping and the five coefficients held in TuneVals[4..8]. bgBackAndForce alternates moves
 * between two positions with a dwell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;


namespace LorriLix
{
    public partial class FormPositionLoop : Form
    {
        /// <summary>
        /// Last status passed to StatusChanged; null until one arrives. Its first non-null value
        /// triggers Synchronize, and the back-and-forth click sets bit 0x8 in element 0.
        /// </summary>
        private uint[] Status = null;
        /// <summary>
        /// Static and shared by every instance: load sets it to 200 and close puts back the 100000
        /// it starts with.
        /// </summary>
        public static int StatusUpdatePeriod = 100000;   // ms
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
        /// Variable ids read together into TuneVals, so indices match: 0..3 loop gains, 4..8 biquad
        /// coefficients, 9 (iPeriod) the period, 10 (iFlags) the flags word, and 11 is read along
        /// with them.
        /// </summary>
        private static short[] TuneVars = new short[] { 13, 14, 15, 16, 17, 18, 19, 20, 21, 24, 900, 1 };
        /// <summary>
        /// Row labels of the configuration grid; entry i pairs with ConfVars[i], and both arrays
        /// hold 11 entries.
        /// </summary>
        private static string[] ConfLines = new string[] { "ENR", "DZMIN", "DZMAX", "ZFF", "FRN", "FRP", "SLN", "SLP", "PEL", "TEL", "MTL" };

        /// <summary>
        /// Variable ids for the configuration rows, read into ConfVals in the same order by
        /// Synchronize.
        /// </summary>
        private static short[] ConfVars = new short[] {  22,     40,       41,       42,    44,    43,    48,    47,    49,    50,    51 };

        /// <summary>
        /// Variable ids shown in the motion-parameter grid, one row each, in this order.
        /// </summary>
        public byte[] MotionPars = new byte[] { 1, 2 };
        /// <summary>
        /// Numeric format for the position box, chosen by Synchronize from ConfVals[0]; until then
        /// it is null, which ToString treats as general formatting.
        /// </summary>
        private string FeedFormat;
        private string BiquadSelector;

        /// <summary>
        /// Index constants into TuneVars/TuneVals; the biquad code uses nLoopVars + 1 = 5 as the
        /// number of coefficients.
        /// </summary>
        private const int nTuneVars = 11;   // Number of tune vars
        private const int nLoopVars = 4;    // Number of loop tune vars
        private const int iBqVars = 4;      // Start index of biquad vars
        private const int iPeriod = 9;
        private const int iFlags = 10;
        private static float[] TuneVals;

        /// <summary>
        /// Row layout of dgvTuning: rows 0..3 are the loop gains (row index equals TuneVals index),
        /// then the enable checkbox, the type combo, and from row 6 the rows of the chosen filter
        /// type.
        /// </summary>
        private const int iBqEnable = 4;    // DgvRow index of biquad enable
        private const int iBqSelector = 5;   // DgvRow index of biquad type selector
        private const int iBqPars = 6;      // DgvRow index of first biquad parameter 

        /// <summary>
        /// Last values read from the drive for the configuration rows; an edit that fails to parse
        /// puts the stored value back.
        /// </summary>
        private static float[] ConfVals;
        /// <summary>
        /// Ids parallel to the monitor combo items, filled by Compiler.GetVarList; item k maps to
        /// MonitorIds[k].
        /// </summary>
        private static short[] MonitorIds;

        public FormPositionLoop()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the monitor combo with variable names, adds the two channel rows and restores each
        /// channel's saved variable and scale, defaulting to "none" and "1.0".
        /// </summary>
        private void InitDgvMonitor()
        {
            string[] lVarList;
            // Names and ids come back as parallel arrays; UpdateMonitor depends on that order to
            // map a chosen name to its id.
            Compiler.GetVarList(out lVarList, out MonitorIds, 0x1003, 0);
            ((DataGridViewComboBoxColumn)dgvMonitor.Columns[0]).Items.AddRange(lVarList);
            // Exactly two rows, channels 0 and 1; FormClosed and Synchronize index both directly.
            dgvMonitor.Rows.Add(2);
            string RegEntry = AboutDlg.AssemblyTitle;
            dgvMonitor[0, 0].Value = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Monitor0var", "none");
            dgvMonitor[1, 0].Value = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Monitor0scale", "1.0");
            dgvMonitor[0, 1].Value = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Monitor1var", "none");
            dgvMonitor[1, 1].Value = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Monitor1scale", "1.0");
        }

        /// <summary>
        /// Restores the saved move positions, delay and monitor choices, builds all grids, then
        /// starts the position reader. Setup order matters: the grids must have their rows before
        /// the reader's periodic Synchronize writes into them.
        /// </summary>
        private void FormPositionLoop_Load(object sender, EventArgs e)
        {
            string RegEntry;

            RegEntry = AboutDlg.AssemblyTitle;
            txtPos1.Text = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Pos1", "0.0");
            txtPos2.Text = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Pos2", "10.0");
            txtDelay.Text = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "Delay", "200");
            InitDgvMonitor();
            // Must be read before BuildDgvTuning, which uses it to pick the filter rows and
            // replaces it with "Low-Pass" if the saved name is unknown.
            BiquadSelector = Microsoft.VisualBasic.Interaction.GetSetting(RegEntry, "ServoTuner", "BiquadSelector", "Disable");

            // Leaves RowCount at 0 so BuildDgvTuning takes its first-time branch and builds the
            // fixed rows.
            dgvTuning.Rows.Clear();
            BuildDgvTuning();

            for (int i = 0; i < MotionPars.Length; i++)
            {
                dgvMotionPars.Rows.Add(new object[] { Compiler.varNames[MotionPars[i]], "0.0" });
            }

            foreach (string ConfVar in ConfLines)
                dgvConfig.Rows.Add(new object[] { ConfVar, "" });

            // The tuning, configuration and motion-parameter CellValueChanged handlers are not
            // wired by the designer; they get attached only when Synchronize first runs, so edits
            // before that are not written to the drive.
            bgPositionReader.RunWorkerAsync();
            StatusUpdatePeriod = 200;
        }

        /// <summary>
        /// Saves the user's entries, cancels both workers, then pumps messages until both have
        /// ended so the workers can finish and their queued callbacks can run on the UI thread.
        /// Owner must be set, as it is dereferenced at the end.
        /// </summary>
        private void FormPositionLoop_FormClosed(object sender, FormClosedEventArgs e)
        {
            StatusUpdatePeriod = 100000;
            bgPositionReader.CancelAsync();
            bgBackAndForce.CancelAsync();
            String RegEntry = AboutDlg.AssemblyTitle;
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Pos1", txtPos1.Text);
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Pos2", txtPos2.Text);
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Delay", txtDelay.Text);
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Monitor0var", dgvMonitor[0, 0].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Monitor0scale", dgvMonitor[1, 0].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Monitor1var", dgvMonitor[0, 1].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "Monitor1scale", dgvMonitor[1, 1].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(RegEntry, "ServoTuner", "BiquadSelector", BiquadSelector);
            while (bgPositionReader.IsBusy || bgBackAndForce.IsBusy) Application.DoEvents();
            if (!Owner.IsDisposed) Owner.Focus();
        }

        /// <summary>
        /// Creates the fixed tuning rows on first call; on later calls trims back to the first six
        /// rows. Either way it then appends the rows for the current BiquadSelector: two for
        /// Low-Pass, three for Notch, four for Full Biquad, five for Native.
        /// </summary>
        private void BuildDgvTuning()
        {
            // The first-time branch swaps in a checkbox cell at row 4 and a combo cell at row 5,
            // replacing the text cells Rows.Add created.
            if (dgvTuning.RowCount == 0) // Only happens once
            {
                for (int i = 0; i < iBqVars; i++)
                {
                    dgvTuning.Rows.Add(new object[] { Compiler.varNames[TuneVars[i]], "0.0" });
                }
                dgvTuning.Rows.Add(new object[] { "Biquad enabled", "" });
                DataGridViewCheckBoxCell CheckBoxCell = new DataGridViewCheckBoxCell();
                dgvTuning[1, iBqEnable] = CheckBoxCell;
                dgvTuning[1, iBqEnable].Value = false;
                dgvTuning.Rows.Add(new object[] { "Biquad type", "" });
                DataGridViewComboBoxCell BiquadSelectorCell = new DataGridViewComboBoxCell();
                string[] BQS = { "Low-Pass", "Notch", "Full Biquad", "Native" };
                BiquadSelectorCell.Items.AddRange(BQS);
                // A saved selector that is not one of the four types falls back to the first item,
                // "Low-Pass", so the combo never holds a value outside its list.
                if (!BiquadSelectorCell.Items.Contains(BiquadSelector))
                {
                    BiquadSelector = BiquadSelectorCell.Items[0].ToString();
                }
                BiquadSelectorCell.Value = BiquadSelector;
                dgvTuning[1, iBqSelector] = BiquadSelectorCell;
            }
            else
            {
                // Removes rows from the end until only rows 0..5 remain, dropping the previous
                // filter type's rows.
                while (dgvTuning.RowCount > iBqPars)
                {
                    dgvTuning.Rows.RemoveAt(dgvTuning.RowCount - 1);
                }
            }

            switch (BiquadSelector)
            {
                case "Low-Pass":
                    dgvTuning.Rows.Add(new object[] { "Bandwidth (Hz)", "" });
                    dgvTuning.Rows.Add(new object[] { "Damping ratio", "" });
                    break;
                case "Notch":
                    dgvTuning.Rows.Add(new object[] { "Resonance(Hz)", "" });
                    dgvTuning.Rows.Add(new object[] { "Width(Hz)", "" });
                    dgvTuning.Rows.Add(new object[] { "Attenuation", "" });
                    break;
                case "Full Biquad":
                    dgvTuning.Rows.Add(new object[] { "Pole Frequency (Hz)", "" });
                    dgvTuning.Rows.Add(new object[] { "Pole Damping", "" });
                    dgvTuning.Rows.Add(new object[] { "Zero Frequency (Hz)", "" });
                    dgvTuning.Rows.Add(new object[] { "Zero Damping", "" });
                    break;
                case "Native":
                    // Native shows the five raw coefficient variables, TuneVars[4..8], named from
                    // Compiler.varNames.
                    for (int i = 0; i < iBqVars+1; i++)
                        dgvTuning.Rows.Add(new object[] { Compiler.varNames[TuneVars[iBqVars + i]], "0.0" });
                    break;
            }
        }

        /// <summary>
        /// Converts the filter-term rows (from row 6) into the five coefficients a1, a2, b0, b1, b2
        /// in TuneVals[4..8], using a bilinear-style mapping with sample time T = TuneVals[iPeriod]
        /// * 0.001. For the three named types a parse failure is swallowed and TuneVals keeps its
        /// previous coefficients; the Native branch has no try, so a bad entry there throws.
        /// </summary>
        private void SetBiquad()
        {
            float Fcut, Damping, w0, a0, Fres, N, A, F0, F1, Fp, Dp, Fz, Dz;

            switch (BiquadSelector)
            {
                case "Low-Pass":
                    try
                    {
                        Fcut = Convert.ToSingle(dgvTuning[1, iBqPars + 0].Value.ToString());
                        Damping = Convert.ToSingle(dgvTuning[1, iBqPars + 1].Value.ToString());
                        // Example: if Fcut and T make w0 = 2 and Damping = 0.5, then a0 = 4 + 4 +
                        // 4 = 12, giving a1 = 0, a2 = 1/3, b0 = 1/3, b1 = 2/3, b2 = 1/3; both 1 +
                        // a1 + a2 and b0 + b1 + b2 equal 4/3, so the DC gain is 1.
                        w0 = (float)(Math.PI * 2 * Fcut * TuneVals[iPeriod] * 0.001);
                        a0 = 4 + 4 * Damping * w0 + w0 * w0;
                        TuneVals[iBqVars + 0] = (-8 + 2 * w0 * w0) / a0;            //a1
                        TuneVals[iBqVars + 1] = (4 - 4 * Damping * w0 + w0 * w0) / a0;   //a2 
                        TuneVals[iBqVars + 2] = (w0 * w0) / a0;                     //b0 
                        TuneVals[iBqVars + 3] = (2 * w0 * w0) / a0;                  //b1
                        TuneVals[iBqVars + 4] = (w0 * w0) / a0;                     //b2
                    }
                    catch { }
                    break;
                case "Notch":
                    try
                    {
                        Fres = Convert.ToSingle(dgvTuning[1, iBqPars + 0].Value.ToString());
                        F1 = Convert.ToSingle(dgvTuning[1, iBqPars + 1].Value.ToString());
                        A = Convert.ToSingle(dgvTuning[1, iBqPars + 2].Value.ToString());
                        // w0 first holds T and is then overwritten with the angle 2π·Fres·T.
                        w0 = TuneVals[iPeriod] * 0.001f;
                        // N is the ratio of resonance to width; a Width of 0 gives an infinite N
                        // and non-finite coefficients, not an exception.
                        N = Fres / F1;
                        w0 = (float)(Math.PI * 2 * Fres * w0);
                        // Poles use A/N and zeros use 1/N, so the numerator and denominator differ
                        // only in the middle term; a1 equals b1, which RetrieveBiquad checks.
                        a0 = 4 + 2 * A / N * w0 + w0 * w0;
                        TuneVals[iBqVars + 0] = (-8 + 2 * w0 * w0) / a0;            //a1
                        TuneVals[iBqVars + 1] = (4 - 2 * A / N * w0 + w0 * w0) / a0;   //a2 
                        TuneVals[iBqVars + 2] = (4 + 2 / N * w0 + w0 * w0) / a0;               //b0 
                        TuneVals[iBqVars + 3] = (-8 + 2 * w0 * w0) / a0;                //b1
                        TuneVals[iBqVars + 4] = (4 - 2 / N * w0 + w0 * w0) / a0;               //b2
                    }
                    catch { }
                    break;
                case "Full Biquad":
                    try
                    {
                        Fp = Convert.ToSingle(dgvTuning[1, iBqPars + 0].Value.ToString());
                        Dp = Convert.ToSingle(dgvTuning[1, iBqPars + 1].Value.ToString());
                        Fz = Convert.ToSingle(dgvTuning[1, iBqPars + 2].Value.ToString());
                        Dz = Convert.ToSingle(dgvTuning[1, iBqPars + 3].Value.ToString());
                        w0 = TuneVals[iPeriod] * 0.001f;
                        F0 = (float)(Math.PI * 2 * Fp * w0);
                        F1 = (float)(Math.PI * 2 * Fz * w0);
                        // A = (F0/F1)² scales the numerator so that b0 + b1 + b2 = 4·F0²/a0 equals
                        // 1 + a1 + a2, keeping DC gain at 1.
                        A = (F0 * F0) / (F1 * F1);
                        a0 = 4 + 4 * Dp * F0 + F0 * F0;
                        TuneVals[iBqVars + 0] = (-8 + 2 * F0 * F0) / a0;                 //a1
                        TuneVals[iBqVars + 1] = (4 - 4 * Dp * F0 + F0 * F0) / a0;        //a2 
                        TuneVals[iBqVars + 2] = (4 + 4 * Dz * F1 + F1 * F1) / a0 * A;    //b0 
                        TuneVals[iBqVars + 3] = (-8 + 2 * F1 * F1) / a0 * A;             //b1
                        TuneVals[iBqVars + 4] = (4 - 4 * Dz * F1 + F1 * F1) / a0 * A;    //b2
                    }
                    catch { }
                    break;
                // Native rows map one-to-one: row 6 + i goes to TuneVals[4 + i] for i = 0..4.
                case "Native":
                    for (int i = 0; i < nLoopVars + 1; i++)
                        TuneVals[iBqVars + i] = Convert.ToSingle(dgvTuning[1, iBqPars + i].Value.ToString());
                    break;
            }
        }

        /// <summary>
        /// Inverts SetBiquad: recovers filter terms from TuneVals[4..8] and writes them into the
        /// rows from 6. Coefficients that do not fit the type's shape show "?????"; a shape that
        /// fits but has no unity DC gain gets "??" appended. CellValueChanged is detached while
        /// writing so the displayed values are not sent back, and it is always attached again at
        /// the end.
        /// </summary>
        private void RetrieveBiquad()
        {
            // Removing a handler that is not attached does nothing, so this is correct whether
            // called from Synchronize (handler removed) or from the tuning handler (attached).
            dgvTuning.CellValueChanged -= dgvTuning_CellValueChanged;
            float tol = 1E-6f;
            switch (BiquadSelector)
            {
                case "Low-Pass":
                    float a1 = TuneVals[iBqVars + 0];
                    float a2 = TuneVals[iBqVars + 1];
                    float b0 = TuneVals[iBqVars + 2];
                    float b1 = TuneVals[iBqVars + 3];
                    float b2 = TuneVals[iBqVars + 4];
                    float Period = TuneVals[iPeriod] * 0.001f;
                    bool LP_Valid = true;
                    // A low-pass from SetBiquad always has b0 = b2 = b1/2; anything else cannot be
                    // mapped back and shows "?????".
                    if (Math.Abs(b0 - b2) > tol) LP_Valid = false;
                    if (Math.Abs(b0 - b1 / 2) > tol) LP_Valid = false;
                    string sFcut = "?????";
                    string sDamping = "?????";
                    if (LP_Valid)
                    {
                        LP_Valid = b1 != 0.0F;
                        if (LP_Valid)
                        {
                            // Since a1/b1 = (2w0² − 8)/(2w0²), v1 = 4/w0² and w = 2/√v1 recovers
                            // w0; with the example a1 = 0, b1 = 2/3 this gives v1 = 1 and w = 2.
                            float v1 = 1 - a1 / b1;
                            LP_Valid = v1 > 0.0F;
                            if (LP_Valid)
                            {
                                float w = (float)(2 / Math.Sqrt(v1));
                                // Example a1 = 0, a2 = 1/3, b1 = 2/3, w = 2: (4/2 −
                                // (1/3)/(2/3)·2)/2 = (2 − 1)/2 = 0.5, the damping SetBiquad was
                                // given.
                                float Dampin = (4 / w - (a2 - a1 / 2) / b1 * w) / 2;
                                sDamping = Dampin.ToString("F3");   //Damping
                                double Fcut = w / Period / 2 / Math.PI;
                                sFcut = Fcut.ToString("F1");   //Fcut
                            }
                        }
                    }
                    // When the shape is invalid, ok is forced true so the "?????" placeholders get
                    // no extra "??".
                    bool ok = LP_Valid ? Math.Abs(1 + a1 + a2 - (b0 + b1 + b2)) < tol : true;
                    dgvTuning[1, iBqPars + 0].Value = sFcut + (ok ? "" : "??");
                    dgvTuning[1, iBqPars + 1].Value = sDamping + (ok ? "" : "??");
                    break;
                case "Notch":
                    a1 = TuneVals[iBqVars + 0];
                    a2 = TuneVals[iBqVars + 1];
                    b0 = TuneVals[iBqVars + 2];
                    b1 = TuneVals[iBqVars + 3];
                    b2 = TuneVals[iBqVars + 4];
                    Period = TuneVals[iPeriod] * 0.001f;
                    bool NF_Valid = true;
                    // The notch form always has a1 = b1; this is the first shape test.
                    if (Math.Abs(a1 - b1) > tol) NF_Valid = false;
                    string sFres = "?????";
                    string sF1 = "?????";
                    string sA = "?????";
                    if (NF_Valid)
                    {
                        // b0 + b2 − b1 and 1 + a2 − a1 both equal 16/a0 for a notch; after they
                        // match, v1 is replaced by a0.
                        float v1 = b0 + b2 - b1;
                        float v2 = 1 + a2 - a1;
                        NF_Valid = ((Math.Abs(v1) >= tol) && ((Math.Abs(v1 - v2) <= tol)));
                        if (NF_Valid)
                        {
                            v1 = 16 / v1;
                            // a1·a0 + 8 = 2·w0², so v3 becomes w0 after the square root; a
                            // negative value means the coefficients are not a notch.
                            float v3 = a1 * v1 + 8;
                            NF_Valid = v3 >= tol;
                            if (NF_Valid)
                            {
                                v3 = (float)Math.Sqrt(v3 / 2);
                                // This local N holds (b0 − b2)·a0 = 4·w0/N, not the ratio itself;
                                // dividing by v3·4 and, for the attenuation, by this value
                                // recovers Fres/N and A.
                                float N = (b0 - b2) * v1;
                                float Fres = (float)(v3 / Period / 2 / Math.PI);
                                float F1 = Fres * N / v3 / 4;
                                sF1 = F1.ToString("F1");  //F1
                                sFres = Fres.ToString("F1");   //Fres
                                float Damping = (1 - a2) * v1 / N;
                                sA = Damping.ToString("F2");  //Damping
                            }
                        }
                    }
                    // The notch's DC gain check uses the same tolerance as the shape tests.
                    ok = NF_Valid ? Math.Abs(1 + a1 + a2 - (b0 + b1 + b2)) < tol : true;
                    dgvTuning[1, iBqPars + 0].Value = sFres + (ok ? "" : "??");
                    dgvTuning[1, iBqPars + 1].Value = sF1 + (ok ? "" : "??");
                    dgvTuning[1, iBqPars + 2].Value = sA + (ok ? "" : "??");
                    break;
                case "Full Biquad":
                    a1 = TuneVals[iBqVars + 0];
                    a2 = TuneVals[iBqVars + 1];
                    b0 = TuneVals[iBqVars + 2];
                    b1 = TuneVals[iBqVars + 3];
                    b2 = TuneVals[iBqVars + 4];
                    Period = TuneVals[iPeriod] * 0.001f;
                    bool BQ_Valid = true;
                    string sFp = "?????";
                    string sFz = "?????";
                    string sDp = "?????";
                    string sDz = "?????";
                    if (BQ_Valid)
                    {
                        // 1 + a2 − a1 = 16/a0; after the check v2 holds a0, then v3 = √((a1·a0 +
                        // 8)/2) is the pole angle F0.
                        float v2 = 1 + a2 - a1;
                        BQ_Valid = Math.Abs(v2) >= tol;
                        if (BQ_Valid)
                        {
                            v2 = 16 / v2;
                            float v3 = a1 * v2 + 8;
                            BQ_Valid = v3 >= tol;
                            if (BQ_Valid)
                            {
                                v3 = (float)Math.Sqrt(v3 / 2);
                                // (b0 + b2 − b1)·a0 = 16·A; v4 then becomes √(16·F0²/(16·A)) = F1,
                                // the zero angle.
                                float v4 = (b0 + b2 - b1) * v2;
                                BQ_Valid = v4 >= tol;
                                if (BQ_Valid)
                                {
                                    // Dividing the angles by 2π·T gives frequencies in Hz; dp and
                                    // dz invert the middle terms 4·Dp·F0 and 4·Dz·F1·A.
                                    v4 = (float)Math.Sqrt(16 * v3 * v3 / v4);
                                    float fp = v3 / Period / 2 / (float)Math.PI;
                                    float fz = v4 / Period / 2 / (float)Math.PI;
                                    float dp = (1 - a2) * v2 / 8 / v3;
                                    float dz = (b0 - b2) * v2 * v4 / 8 / (v3 * v3);

                                    sFp = fp.ToString("F1");  //Fp
                                    sDp = dp.ToString("F3");   //Dp
                                    sFz = fz.ToString("F1");   //Fz
                                    sDz = dz.ToString("F3");   //Dz
                                }
                            }
                        }
                    }

                    ok = BQ_Valid ? Math.Abs(1 + a1 + a2 - (b0 + b1 + b2)) < tol : true;
                    dgvTuning[1, iBqPars + 0].Value = sFp + (ok ? "" : "??");
                    dgvTuning[1, iBqPars + 1].Value = sDp + (ok ? "" : "??");
                    dgvTuning[1, iBqPars + 2].Value = sFz + (ok ? "" : "??");
                    dgvTuning[1, iBqPars + 3].Value = sDz + (ok ? "" : "??");
                    break;
                case "Native":
                    for (int i = 0; i < nLoopVars + 1; i++)
                        dgvTuning[1, iBqPars + i].Value = TuneVals[iBqVars + i].ToString();
                    break;
            }
            // Reattaching here is what first arms the tuning handler after load, since Synchronize
            // detaches it and normally calls this method.
            dgvTuning.CellValueChanged += dgvTuning_CellValueChanged;
        }

        /// <summary>
        /// Runs off the UI thread until cancelled: each cycle reads the position and reports it.
        /// Progress value 1 marks a synchronize cycle; a read failure reports NaN.
        /// </summary>
        private void bgPositionReader_DoWork(object sender, DoWorkEventArgs e)
        {
            // Starts at 1, not 0, so the first cycle does not synchronize. It grows by 200 per
            // cycle and resets on reaching 10000: 1, 201, …, 9801, then 10001 → 0, so value 0 and
            // a Synchronize occur on the 51st cycle and every 50 cycles after.
            int CycleCounter = 1;
            while (!bgPositionReader.CancellationPending)
            {
                // String literals are interned, so this and the lock in ProgressChanged share one
                // object: a read cannot run while the UI thread is inside Synchronize.
                lock ("bgControlLoopReader")
                {
                    try
                    {
                        float CurrentPos = Form1.Comm.ReadVar(9);
                        // The array is passed as UserState to ProgressChanged on the UI thread,
                        // which reads element 0.
                        bgPositionReader.ReportProgress(CycleCounter == 0 ? 1 : 0, new float[] { CurrentPos });

                    }
                    catch
                    {
                        bgPositionReader.ReportProgress(0, new float[] { float.NaN });
                    }
                }
                // Sleeps outside the lock so the UI thread can take it in between.
                Thread.Sleep(200); //ms
                CycleCounter += 200;
                if (CycleCounter >= 10000) CycleCounter = 0;
            }
        }

        /// <summary>
        /// Runs on the UI thread. NaN disables the position box without changing its text;
        /// otherwise the value is shown with FeedFormat, and progress 1 also runs Synchronize while
        /// the lock is held.
        /// </summary>
        private void bgPositionReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock ("bgControlLoopReader")
            {
                float[] UserState = (float[])e.UserState;
                if (float.IsNaN(UserState[0]))
                {
                    txtFPos.Enabled = false;
                }
                else
                {
                    txtFPos.Text = UserState[0].ToString(FeedFormat);
                    txtFPos.Enabled = true;
                    if (e.ProgressPercentage == 1)
                    {
                        Synchronize();
                    }
                }
            }
        }

        /// <summary>
        /// Sends command 1 with the text of txtPos1 as the target. Also reached from the 1 key via
        /// FormPositionLoop_KeyDown with null event args, which this method does not use.
        /// </summary>
        private void buttonMoveTo1_Click(object sender, EventArgs e)
        {
            float FinalPos = Convert.ToSingle(txtPos1.Text);
            // Takes the "bgStatusReader" lock, a different object from the position reader's, so
            // the command and status reset stay in step with other code that locks that literal.
            lock ("bgStatusReader")
            {
                Form1.Comm.ExecuteCommand(1, 0, FinalPos, true);
                Form1.ResetStatus();
            }
        }

        /// <summary>
        /// Same command as position 1 with txtPos2, sent without the lock or a status reset.
        /// </summary>
        private void buttonMoveTo2_Click(object sender, EventArgs e)
        {
            float FinalPos = Convert.ToSingle(txtPos2.Text);
            Form1.Comm.ExecuteCommand(1, 0, FinalPos, true);
        }

        /// <summary>
        /// Toggles the back-and-forth run: when idle it moves to position 1 and starts the worker
        /// with the two positions and the delay; when running it requests cancellation, and
        /// RunWorkerCompleted restores the button.
        /// </summary>
        private void buttonBackAndForce_Click(object sender, EventArgs e)
        {
            if (!bgBackAndForce.IsBusy)
            {
                // par = {pos1, pos2, delay}; the worker's first move is to par[1] because this
                // click already sends par[0].
                float[] par = new float[] { Convert.ToSingle(txtPos1.Text), Convert.ToSingle(txtPos2.Text), Convert.ToSingle(txtDelay.Text) };
                buttonBackAndForce.Text = "Stop";
                buttonBackAndForce.ForeColor = System.Drawing.Color.Red;
                lock ("bgStatusReader")
                {
                    Form1.Comm.ExecuteCommand(1, 0, par[0], true);
                    Form1.ResetStatus();
                    // Sets in the cached status the same bit 0x8 the worker waits on in var 900, once
                    // a status has come.
                    if (Status != null) Status[0] |= 8u;
                }
                // Started after the move command so the worker's first poll sees the drive busy
                // with it.
                bgBackAndForce.RunWorkerAsync(par);
            }
            else
            {
                bgBackAndForce.CancelAsync();
            }
        }

        /// <summary>
        /// Lets other code stop a running back-and-forth; the worker ends at its next cancellation
        /// check.
        /// </summary>
        public void ResetBackForce()
        {
            bgBackAndForce.CancelAsync();
        }

        /// <summary>
        /// Repeats: poll variables 900 and 901 every 50 ms until bit 0x8 of 900 clears, dwell
        /// par[2] ms, then move to the other position. It ends on cancellation, a failed read, or
        /// when the upper 16 bits of 901 reach 100. Returning from DoWork still raises
        /// RunWorkerCompleted, which resets the button.
        /// </summary>
        private void bgBackAndForce_DoWork(object sender, DoWorkEventArgs e)
        {
            float[] par = (float[])e.Argument;
            float[] RawValue = null;
            // Two 32-bit slots receive the raw bit patterns of the two floats returned by
            // ReadVars.
            UInt32[] iBuff = new UInt32[2];
            // Index into par of the next target; 1 first, then alternating 0, 1, 0.
            int i = 1;
            bool Abort = false;
            while (!bgBackAndForce.CancellationPending)
            {
                while (!bgBackAndForce.CancellationPending)
                {
                    // A null result counts as a communication failure and ends the run.
                    RawValue = Form1.Comm.ReadVars(new short[] { 900, 901 });
                    if (RawValue == null)
                    {
                        Abort = true;
                        break;
                    }
                    // Copies bits, not values: each float's 4 bytes are reinterpreted as a uint so
                    // status bits can be tested.
                    Buffer.BlockCopy(RawValue, 0, iBuff, 0, sizeof(int) * iBuff.Length);
                    // Example: 901 holding 0x00640000 has an upper half of 100 and aborts;
                    // 0x00630000 (99) does not.
                    if ((iBuff[1] >> 16) >= 100)
                    {
                        Abort = true;
                        break;
                    }
                    // The wait ends only when bit 0x8 is clear; while it stays set the loop keeps
                    // polling.
                    if ((iBuff[0] & 8u) == 0)
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }
                if (Abort || bgBackAndForce.CancellationPending) return;
                // The delay is in milliseconds, as Thread.Sleep takes it; the cast drops any
                // fraction, so 200.7 waits 200 ms.
                Thread.Sleep((int)par[2]);
                if (Abort || bgBackAndForce.CancellationPending) return;
                // Sent with false as the last argument, whereas the button handlers pass true.
                Form1.Comm.ExecuteCommand(1, 0, par[i], false);
                i = (i == 1) ? 0 : 1;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker returns, however it ended.
        /// </summary>
        private void bgBackAndForce_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonBackAndForce.Text = "Back-Force with Delay";
            buttonBackAndForce.ForeColor = System.Drawing.Color.Black;
        }

        //Write tunables when modified
        private void dgvTuning_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Rows 0..3 hold single loop gains, written one variable at a time; row index equals
            // the TuneVals and TuneVars index.
            if (e.RowIndex < iBqVars)
            {
                TuneVals[e.RowIndex] = Convert.ToSingle(dgvTuning[1, e.RowIndex].Value.ToString());
                Form1.Comm.WriteVar(TuneVars[e.RowIndex], TuneVals[e.RowIndex]);
                return;
            }
            else if (e.RowIndex == iBqEnable)
            {
                // Reads the current flags word so that only the enable bit changes.
                float[] RawValue = Form1.Comm.ReadVars(new short[] { TuneVars[iFlags] });
                if (RawValue != null)
                {
                    // Reinterprets the float's bytes as a uint to work on bits, the same trick as
                    // Buffer.BlockCopy elsewhere.
                    UInt32 v = (BitConverter.ToUInt32(BitConverter.GetBytes(RawValue[0]), 0));
                    // Clears bit 0x1000 and bit 31, keeps all others; 0x1000 is then set again
                    // only if the box is checked.
                    v &= 0x7FFFEFFFu;
                    if (Convert.ToBoolean(dgvTuning[1, iBqEnable].FormattedValue))
                        v |= 0x1000u;
                    // Command 32 is given the flags variable id and the new word; WriteFlags uses
                    // the same call.
                    Form1.Comm.ExecuteCommand(32, 0, new double[] { TuneVars[iFlags], v }, true);
                }
                return;
            }
            else if (e.RowIndex == iBqSelector)
            {
                if (e.ColumnIndex == 1)  // Changed the biquad type selector
                {
                    // Switching type rebuilds the filter rows and refills them from the current
                    // coefficients, so the same filter is shown in the new type's terms or as
                    // "?????".
                    BiquadSelector = dgvTuning[1, iBqSelector].Value.ToString();
                    BuildDgvTuning();
                    RetrieveBiquad();
                    // Scrolls so the row just above the selector is on top, keeping the selector
                    // and the new rows in view.
                    dgvTuning.FirstDisplayedScrollingRowIndex = iBqSelector - 1;
                }
                return;
            }

            // Tunning variable
            SetBiquad();
            // Any row from 6 on: recompute all five coefficients from the filter rows and send
            // them together, with start index iBqVars for both arrays and nLoopVars + 1 = 5 as the
            // last argument.
            Form1.Comm.WriteVars(TuneVars, iBqVars, TuneVals, iBqVars, nLoopVars + 1);
        }

        /// <summary>
        /// Checkbox and combo changes would otherwise stay uncommitted until the cell loses focus;
        /// committing at once raises CellValueChanged immediately. Text rows still commit on
        /// leaving the cell.
        /// </summary>
        private void dgvTuning_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvTuning.CurrentCell.RowIndex == iBqEnable || dgvTuning.CurrentCell.RowIndex == iBqSelector)
            {
                // Write immediately
                dgvTuning.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvTuning_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        private void dgvTuning_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

        }

        /// <summary>
        /// Configures one monitor channel from its grid row. A listed name maps through MonitorIds
        /// to command 20 with channel, id and scale, or command 21 with zeros when the id is
        /// negative; text not in the list is parsed as a hexadecimal address and sent with command
        /// 21. Rows with an empty cell are skipped.
        /// </summary>
        private void UpdateMonitor(int Channel)
        {
            if (Channel >= 0 && dgvMonitor[0, Channel].Value != null && dgvMonitor[1, Channel].Value != null)
            {
                DataGridViewComboBoxCell combo = dgvMonitor[0, Channel] as DataGridViewComboBoxCell;
                float Factor;

                try
                {
                    // The scale may carry the "x" that CellFormatting shows; leading spaces and
                    // lowercase x are trimmed before parsing, and an unparseable scale is reset to
                    // "1" and sent as 1.0.
                    String FactorLine = (String)(dgvMonitor[1, Channel].Value);
                    FactorLine = FactorLine.TrimStart(" x".ToCharArray()); //just in case
                    Factor = Convert.ToSingle(FactorLine);
                }
                catch
                {
                    Factor = 1.0f;
                    dgvMonitor[1, Channel].Value = "1";
                }

                // IndexOf returns -1 for text typed into the combo that is not one of its items,
                // which leads to the address branch.
                int VarIndex = combo.Items.IndexOf(combo.Value);
                if (VarIndex >= 0)
                {
                    // VarIndex is reused: first the item position, then the id at that position.
                    VarIndex = MonitorIds[VarIndex];
                    if (VarIndex >= 0)
                    {
                        Form1.Comm.ExecuteCommand(20, 0, new double[] { Channel, VarIndex, Factor }, true);
                    }
                    else
                    {
                        Form1.Comm.ExecuteCommand(21, 0, new double[] { Channel, 0, 0f }, true);
                    }
                }
                else
                {
                    try
                    {
                        // Example: "1F" parses as 0x1F = 31; text that is not hexadecimal lands in
                        // the catch.
                        UInt64 Addr = Convert.ToUInt64(combo.Value.ToString(), 16);
                        Form1.Comm.ExecuteCommand(21, 0, new double[] { Channel, Addr, Factor }, true);
                    }
                    catch
                    {
                        // Setting the cell raises CellValueChanged again, which calls
                        // UpdateMonitor with "none".
                        combo.Value = "none";
                    }
                }
            }
        }

        /// <summary>
        /// Runs for every committed monitor cell; RowIndex is the channel number.
        /// </summary>
        private void dgvMonitor_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateMonitor(e.RowIndex);
        }

        /// <summary>
        /// Commits combo changes right away so picking a variable takes effect without leaving the
        /// cell; scale edits wait for Enter or leaving the cell.
        /// </summary>
        private void dgvMonitor_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvMonitor.CurrentCellAddress.X == 0)
            {
                dgvMonitor.CommitEdit(DataGridViewDataErrorContexts.Commit);
                // This raises dgvMonitor_CellValueChange immediately
            }
        }

        /// <summary>
        /// The grid reuses its editing controls, so each handler is removed before being added to
        /// keep it attached only once.
        /// </summary>
        private void dgvMonitor_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dgvMonitor.CurrentCell.ColumnIndex == 0)// Combo cell
            {
                ComboBox cb = e.Control as ComboBox;
                // DropDown style makes the combo's text editable, so an address not in the list
                // can be typed.
                cb.DropDownStyle = ComboBoxStyle.DropDown;
                cb.KeyPress -= dgvMonitorVar_KeyPress;
                cb.KeyPress += dgvMonitorVar_KeyPress;
                cb.Validating -= dgvMonitorVar_Validating;
                cb.Validating += dgvMonitorVar_Validating;
            }
            else// Scale factor cell
            {
                TextBox tb = e.Control as TextBox;
                tb.KeyPress -= dgvMonitorFactor_KeyPress;
                tb.KeyPress += dgvMonitorFactor_KeyPress;
            }
        }

        // Copy the typed-in value into the combo cell
        private void dgvMonitorVar_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Without this the typed text would be lost, since an editable combo's value is only
            // taken from its items; the empty DataError handler keeps the grid from showing its
            // error dialog for such a value.
            ComboBox cb = sender as ComboBox;
            DataGridViewComboBoxCell c = dgvMonitor[0, dgvMonitor.CurrentCell.RowIndex] as DataGridViewComboBoxCell;
            c.Value = cb.Text;
            e.Cancel = false;
        }

        /// <summary>
        /// Turns lowercase letters into capitals as they are typed, and makes Enter commit the edit
        /// and be consumed.
        /// </summary>
        private void dgvMonitorVar_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsLower(e.KeyChar)) e.KeyChar = Char.ToUpper(e.KeyChar);
            if (e.KeyChar.ToString() == "\r")
            {
                dgvMonitor.CommitEdit(DataGridViewDataErrorContexts.Commit);
                e.Handled = true;
            }
        }

        private void dgvMonitorFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, '.' and Backspace get through, so signs and exponents cannot be typed;
            // Enter is suppressed as a character but still commits.
            e.Handled = (!Char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '\b');
            if (e.KeyChar.ToString() == "\r")
                dgvMonitor.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        //Format the displayed factor to [0-9]+, transfer later to dgvMonitor_CellValueChanged as a numeric string.
        private void dgvMonitor_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.Value != null)
            {
                // Display only: "2.5" or " x2.5" shows as "x2.5"; UpdateMonitor trims the x off
                // again before parsing.
                String MonitorScale = (String)(e.Value);
                MonitorScale = MonitorScale.TrimStart(" x".ToCharArray());
                MonitorScale = "x" + MonitorScale;
                e.Value = MonitorScale;
            }
        }

        /// <summary>
        /// Handling the event, even with an empty body, suppresses the grid's default error dialog.
        /// </summary>
        private void dgvMonitor_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Re-reads the drive into every grid: monitor channels are re-sent, then tuning,
        /// configuration and motion parameters are read and written into cells with their
        /// CellValueChanged handlers detached so nothing is written back. Finally it picks
        /// FeedFormat. Called from ProgressChanged about every 10 s and from StatusChanged on the
        /// first status.
        /// </summary>
        private void Synchronize()
        {
            UpdateMonitor(0);
            UpdateMonitor(1);

            // Update tuning dgv
            dgvTuning.CellValueChanged -= dgvTuning_CellValueChanged;
            // On a failed read TuneVals becomes all zeros rather than null, since later code
            // indexes it unconditionally.
            TuneVals = Form1.Comm.ReadVars(TuneVars);
            if (TuneVals == null) TuneVals = new float[nTuneVars];
            for (int i = 0; i < nLoopVars; i++)
            {
                dgvTuning[1, i].Value = TuneVals[i].ToString();
            }
            UInt32[] iBuff = new UInt32[1];
            // Reinterprets the flags float (index 10) as a uint; bit 0x1000 drives the biquad
            // checkbox.
            Buffer.BlockCopy(TuneVals, iFlags * sizeof(float), iBuff, 0, sizeof(float));
            dgvTuning[1, iBqEnable].Value = ((iBuff[0] & 0x1000u) != 0);
            // While a tuning cell is being edited, the filter rows are left alone so the user's
            // typing is not overwritten; the handler is just reattached.
            if (dgvTuning.EditingControl == null)
            {
                RetrieveBiquad();
            }
            else
            {
                dgvTuning.CellValueChanged += dgvTuning_CellValueChanged;
            }

            // Update configuration dgv
            dgvConfig.CellValueChanged -= dgvConfig_CellValueChanged;
            // As with TuneVals, a failed read gives zeros so the loop and FeedFormat still work.
            ConfVals = Form1.Comm.ReadVars(ConfVars);
            if (ConfVals == null) ConfVals = new float[ConfVars.Length];
            for (int i = 0; i < ConfVals.Length; i++)
            {
                dgvConfig[1, i].Value = ConfVals[i].ToString();
            }
            dgvConfig.CellValueChanged += dgvConfig_CellValueChanged;

            // Update motion parameters dgv
            dgvMotionPars.CellValueChanged -= dgvMotionPars_CellValueChanged;
            // One ReadVar per row, in MotionPars order.
            for (int i = 0; i < dgvMotionPars.Rows.Count; i++)
            {
                dgvMotionPars[1, i].Value = Form1.Comm.ReadVar(MotionPars[i]).ToString();
            }
            dgvMotionPars.CellValueChanged += dgvMotionPars_CellValueChanged;

            // Set formatting of feedback position
            var e0 = ConfVals[0];
            // More decimals for smaller values: e0 = 1 gives "F0", 0.05 gives "F2", 0.001 gives
            // "F3", and anything below 0.00009, zero included, gives "F5".
            FeedFormat = (e0 >= 0.9) ? "F0" : (e0 >= 0.09) ? "F1" : (e0 >= 0.009) ? "F2" : (e0 >= 0.0009) ? "F3" : (e0 >= 0.00009) ? "F4" : "F5";
        }

        /// <summary>
        /// Parses with float.TryParse under the current culture and writes the variable for that
        /// row.
        /// </summary>
        private void dgvMotionPars_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            float Val;
            // Text that is no number is not sent; the cell shows the drive's value again.
            if (!float.TryParse(Convert.ToString(dgvMotionPars[1, e.RowIndex].Value), out Val))
            {
                dgvMotionPars.CellValueChanged -= dgvMotionPars_CellValueChanged;
                dgvMotionPars[1, e.RowIndex].Value = Form1.Comm.ReadVar(MotionPars[e.RowIndex]).ToString();
                dgvMotionPars.CellValueChanged += dgvMotionPars_CellValueChanged;
                return;
            }
            Form1.Comm.WriteVar(MotionPars[e.RowIndex], Val);
        }

        /// <summary>
        /// KeyPreview is set, so the form sees these keys before the focused control; the 1 and 2
        /// keys trigger the move buttons.
        /// </summary>
        private void FormPositionLoop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.D1)
            {
                buttonMoveTo1_Click(sender, null);
                return;
            }
            else if (e.KeyCode == Keys.D2)
            {
                buttonMoveTo2_Click(sender, null);
                return;
            }
        }

        /// <summary>
        /// Builds the flags word from scratch: config row 0 sets 0x80000, row 1 0x40000, row 2
        /// equal to "Low" 0x10000, and the biquad checkbox 0x1000; every other bit is zero. The
        /// word is stored into TuneVals[10] as raw bits and sent with command 32.
        /// </summary>
        private void WriteFlags()
        {
            UInt32[] iBuff = new UInt32[1];
            if (Convert.ToBoolean(dgvConfig[1, 0].FormattedValue)) iBuff[0] |= 0x80000u;
            if (Convert.ToBoolean(dgvConfig[1, 1].FormattedValue)) iBuff[0] |= 0x40000u;
            if (dgvConfig[1, 2].Value.ToString() == "Low") iBuff[0] |= 0x10000u;
            if (Convert.ToBoolean(dgvTuning[1, 4].FormattedValue)) iBuff[0] |= 0x1000u;
            // Copies the uint's bytes into the float slot so TuneVals holds the same bits the
            // drive receives.
            Buffer.BlockCopy(iBuff, 0, TuneVals, iFlags * sizeof(float), sizeof(float));
            Form1.Comm.ExecuteCommand(32, 0, new double[] { TuneVars[iFlags], iBuff[0] }, true);
        }

        /// <summary>
        /// Writes one configuration row to its variable in ConfVars after parsing it with
        /// Convert.ToSingle.
        /// </summary>
        private void dgvConfig_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int i = e.RowIndex;
            try
            {
                // An unparseable entry is not sent; the cell shows the last value again.
                ConfVals[i] = Convert.ToSingle(dgvConfig[1, i].Value.ToString());
            }
            catch
            {
                dgvConfig.CellValueChanged -= dgvConfig_CellValueChanged;
                dgvConfig[1, i].Value = ConfVals[i].ToString();
                dgvConfig.CellValueChanged += dgvConfig_CellValueChanged;
                return;
            }
            Form1.Comm.WriteVar(ConfVars[i], ConfVals[i]);
        }

        private void dgvConfig_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes the latest status; only the change from no status to some status runs Synchronize,
        /// so reconnecting after a null fills the grids again.
        /// </summary>
        public void StatusChanged(uint[] aStatus)
        {
            if (aStatus != null)
            {
                // Checked before Status is replaced, so it sees the previous value.
                if (Status == null)
                {
                    Synchronize();
                }
            }
            Status = aStatus;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }
    }
}
