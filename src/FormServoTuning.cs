/*
 * Runs a servo-tuning window that reads tuning, filter, configuration and motion variables from
 * the drive through Form1.Comm into grids, and writes each edited cell back by its variable id. A
 * background worker polls variable 9 every 200 ms for the position box and, about every 10 s, has
 * the UI thread run Synchronize, which reloads every grid; StatusChanged also runs it when a
 * status first arrives. TuneVals is the shared cache of the 17 TuneVars values: four rows of
 * dgvTuning, two five-coefficient biquads, a period and flag word 900, whose bits 12 and 13 go
 * with the two biquads. SetBiquad and RetrieveBiquad convert between filter parameters and
 * coefficients, and change handlers are detached while code fills cells so filling writes nothing
 * back. A second worker shuttles the axis between two positions with a delay, and the entries
 * persist through the VB registry helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;

namespace LorriLix
{
    public partial class FormServoTuning : Form
    {
        /// <summary>
        /// Numeric format for the position box, chosen in Synchronize from ConfVals[0]; until the
        /// first Synchronize it is null, and float.ToString(null) falls back to the general format.
        /// </summary>
        private string FeedFormat;
        /// <summary>
        /// Filter type that SetBiquad and RetrieveBiquad switch on; it starts as "none", which
        /// matches no case, so both then leave coefficients and cells unchanged.
        /// </summary>
        private string BiquadSelector;
        /// <summary>
        /// Set to 200 while this form is loaded and back to 100000 when it closes; being public and
        /// static, it is shared by all instances and reachable from other classes.
        /// </summary>
        public static int StatusUpdatePeriod = 100000;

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
        /// Drive variable ids read together by Synchronize into TuneVals, index for index: 0 to 3
        /// are the rows of dgvTuning, 4 to 8 the first biquad's five coefficients, 9 the period, 10
        /// the flag word 900, and 12 to 16 the second biquad's coefficients.
        /// </summary>
        private static short[] TuneVars = new short[] {
            13,
            14,
            15,
            16,
            17,
            18,
            19,
            20,
            21,
            24,
            900,
            1,
            67,
            68,
            69,
            70,
            71
        };
        /// <summary>
        /// Must equal the length of TuneVars; Synchronize uses it to size the zero-filled fallback
        /// when the read fails.
        /// </summary>
        private const int nTuneVars = 17;
        private const int nLoopVars = 4;
        /// <summary>
        /// Start indexes of the two five-coefficient blocks in TuneVars and TuneVals.
        /// </summary>
        private const int iBqVars = 4;
        private const int iBq2Vars = 12;
        /// <summary>
        /// TuneVals[iPeriod] times 0.001 is the sample time T0 in the filter formulas;
        /// TuneVals[iFlags] holds the raw bits of word 900 in a float slot, read by block copy into
        /// a uint.
        /// </summary>
        private const int iPeriod = 9;
        private const int iFlags = 10;
        private static float[] TuneVals = null;
        /// <summary>
        /// Row numbers in dgvTuning for the enable check, the filter type and the first filter
        /// parameter; dgvTuning_CellValueChanged tests the same numbers as literals.
        /// </summary>
        private const int iBqEnable = 4;
        private const int iBqSelector = 5;
        private const int iBqPars = 6;


        /// <summary>
        /// Names shown in dgvConfig's rows; entry i pairs with ConfVars[i] and ConfVals[i], so the
        /// arrays must keep the same length and order.
        /// </summary>
        private static string[] ConfLines = new string[]
            {
            "ENR", "DZMIN", "DZMAX", "ZFF", "FRN", "FRP", "SLN", "SLP", "PEL", "TEL", "MTL", "UHR"
            };
        private static short[] ConfVars = new short[]
        {
            22,
            40,
            41,
            42,
            44,
            43,
            48,
            47,
            49,
            50,
            51,
            72,
        };
        /// <summary>
        /// Last values read from or written to the ConfVars; dgvConfig_CellValueChanged restores a
        /// cell from here when its text does not parse.
        /// </summary>
        private static float[] ConfVals = null;

        /// <summary>
        /// Ids parallel to the monitor combo items: item i selects MonitorIds[i], and a negative id
        /// makes UpdateMonitor send an address of 0 instead.
        /// </summary>
        private static short[] MonitorIds = null;

        public FormServoTuning()
        {
            InitializeComponent();
        }

        void InitDgvMonitor()
        {
            string[] aMonitor;
            // Fills the names and MonitorIds in matching order, which UpdateMonitor relies on when
            // it maps an item index to an id.
            Compiler.GetVarList(out aMonitor, out MonitorIds, 0x1003, 0);
            ((DataGridViewComboBoxColumn)dgvMonitor.Columns[0]).Items.AddRange(aMonitor);
            // The row index is the monitor channel number, 0 or 1. The rows come after the
            // items, since Mono's combo cells cannot take items while their value is null.
            dgvMonitor.Rows.Add(2);
            // Saved selections are restored per channel row, defaulting to "none" and a scale of
            // "1.0".
            string s = AboutDlg.AssemblyTitle;
            dgvMonitor[0, 0].Value = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Monitor0var", "none");
            dgvMonitor[1, 0].Value = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Monitor0scale", "1.0");
            dgvMonitor[0, 1].Value = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Monitor1var", "none");
            dgvMonitor[1, 1].Value = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Monitor1scale", "1.0");
        }

        /// <summary>
        /// Restores saved positions and delay, builds the rows of every grid, then starts position
        /// polling; drive values arrive later through Synchronize.
        /// </summary>
        private void FormPositionLoop_Load(object sender, EventArgs e)
        {
            String s = AboutDlg.AssemblyTitle;
            txtPos1.Text = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Pos1", "0.0");
            txtPos2.Text = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Pos2", "10.0");
            txtDelay.Text = Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "Delay", "200");
            InitDgvMonitor();
            BiquadSelector = "none";
            // Clearing first makes RowCount zero, so BuildDgvTuning adds the four loop rows.
            dgvTuning.Rows.Clear();
            BuildDgvTuning();
            // One row per MotionPars entry in the same order, so dgvMotionPars_CellValueChanged
            // maps a row index straight back to its id; values show 0.0 until Synchronize reads
            // them.
            for (int i = 0; i < MotionPars.Length; i++)
            {
                dgvMotionPars.Rows.Add(new object[] {
                    Compiler.varNames[MotionPars[i]],
                    "0.0" } );
            }
            // Config rows start empty; Synchronize fills the value column and only then attaches
            // dgvConfig_CellValueChanged.
            foreach (string var in ConfLines)
                dgvConfig.Rows.Add(new object[] { var, "" });
            bgPositionReader.RunWorkerAsync();
            // Each biquad tab is selected before its SetBqType call, and the basic tab is selected
            // last so the form opens on it.
            tabControl2.SelectedTab = tpBiquad1;
            dgvBiquad1.SetBqType(Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "BiquadSelector", "Low-Pass"));
            tabControl2.SelectedTab = tpBiquad2;
            dgvBiquad2.SetBqType(Microsoft.VisualBasic.Interaction.GetSetting(s, "ServoTuner", "BiquadSelector2", "Low-Pass"));
            tabControl2.SelectedTab = tpBasic;
            StatusUpdatePeriod = 200;
        }

        private void FormPositionLoop_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Restores the idle value and asks both workers to stop; each request takes effect
            // only at that worker's next CancellationPending check.
            StatusUpdatePeriod = 100000;
            bgPositionReader.CancelAsync();
            bgBackAndForce.CancelAsync();
            String s = AboutDlg.AssemblyTitle;
            // Values are saved as shown, so text that is not a number is stored too and comes back
            // on the next load.
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Pos1", txtPos1.Text);
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Pos2", txtPos2.Text);
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Delay", txtDelay.Text);
            // These calls need all four monitor cells to hold a value, since ToString is called on
            // each Value.
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Monitor0var", dgvMonitor[0, 0].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Monitor0scale", dgvMonitor[1, 0].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Monitor1var", dgvMonitor[0, 1].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "Monitor1scale", dgvMonitor[1, 1].Value.ToString());
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "BiquadSelector", dgvBiquad1.GetBqType());
            Microsoft.VisualBasic.Interaction.SaveSetting(s, "ServoTuner", "BiquadSelector2", dgvBiquad2.GetBqType());
            while (bgPositionReader.IsBusy || bgBackAndForce.IsBusy) Application.DoEvents();
            if (!Owner.IsDisposed) Owner.Focus();
        }

        void BuildDgvTuning()
        {
            // Rows are added only when the grid is empty, so the call made on a filter-type change
            // adds nothing once the loop rows exist.
            if (dgvTuning.RowCount == 0)
            {
                for (int i = 0; i < nLoopVars; i++)
                {
                    dgvTuning.Rows.Add(new object[] {
                       Compiler.varNames[ TuneVars[i] ],
                       "0.0" } );
                }
            }
        }

        /// <summary>
        /// Converts the filter parameters in dgvTuning rows 6 and up into the five coefficients
        /// TuneVals[4..8] by the forms in the line comments; the first two are denominator terms,
        /// the last three numerator terms. Each formula makes 1 + c0 + c1 equal c2 + c3 + c4, both
        /// 4(ωT0)²/a, the unit gain at zero frequency that RetrieveBiquad checks.
        /// </summary>
        void SetBiquad()
        {
            float fB, fD, tT0, a, b;
            float fB1, fD1, fB2, fD2, B, D, Bw, T0;
            float fN;

            switch (BiquadSelector)
            {
                // With fB = 100, fD = 0.7 and a period of 1 (T0 = 0.001): ωT0 = 0.6283 and a =
                // 6.1541, giving -1.1716, 0.4283, 0.0642, 0.1283, 0.0642. Both parses and the
                // period read come before any store, so on a failure the catch leaves all five
                // coefficients as they were.
                case "Low-Pass":
                    try
                    {
                        fB = Convert.ToSingle(dgvTuning[1, 6].Value.ToString());
                        fD = Convert.ToSingle(dgvTuning[1, 7].Value.ToString());
                        tT0 = (float)(2.0 * Math.PI * fB * 0.001 * TuneVals[iPeriod]);
                        a = 4.0f + 4.0f * fD * tT0 + tT0 * tT0;
                        TuneVals[iBqVars + 0] = (-8.0f + 2.0f * tT0 * tT0) / a; // (-8 + 2 (T0 ω)^2) / ((2/T0)^2 + 4/T0 D ω + ω^2)
                        TuneVals[iBqVars + 1] = (4.0f - 4.0f * fD * tT0 + tT0 * tT0) / a; // (4 - 4 D ω T0 + (T0 ω)^2) / ((2/T0)^2 + 4/T0 D ω + ω^2)
                        TuneVals[iBqVars + 2] = (tT0 * tT0) / a; // ω^2 / ((2/T0)^2 + 4/T0 D ω + ω^2)
                        TuneVals[iBqVars + 3] = (2.0f * tT0 * tT0) / a; // 2 ω^2 / ((2/T0)^2 + 4/T0 D ω + ω^2)
                        TuneVals[iBqVars + 4] = (tT0 * tT0) / a; // ω^2 / ((2/T0)^2 + 4/T0 D ω + ω^2)
                    }
                    catch
                    {
                    }
                    break;
                // Row 6 is the notch frequency fN, row 7 the value fN is divided by to give b, and
                // row 8 the factor on the damping term; numerator and denominator share the -8 +
                // 2(ωT0)² middle term, which RetrieveBiquad uses to recognise a notch.
                case "Notch":
                    try
                    {
                        fN = Convert.ToSingle(dgvTuning[1, 6].Value.ToString());
                        fB = Convert.ToSingle(dgvTuning[1, 7].Value.ToString());
                        fD = Convert.ToSingle(dgvTuning[1, 8].Value.ToString());
                        tT0 = TuneVals[iPeriod] * 0.001f;
                        b = fN / fB;
                        tT0 = (float)(2.0 * Math.PI * fN * tT0);
                        a = 4.0f + 2.0f * fD / b * tT0 + tT0 * tT0;
                        TuneVals[iBqVars + 0] = (-8.0f + 2.0f * tT0 * tT0) / a; // (-8 + 2 (T0 ω)^2) / ((2/T0)^2 + 4/Wb/T0 Wd ω + ω^2)
                        TuneVals[iBqVars + 1] = (4.0f - 2.0f * fD / b * tT0 + tT0 * tT0) / a; // (4 - 4/Wb Wd ω T0 + (T0 ω)^2) / ((2/T0)^2 + 4/Wb/T0 Wd ω + ω^2)
                        TuneVals[iBqVars + 2] = (4.0f + 2.0f / b * tT0 + tT0 * tT0) / a; // ((2/T0)^2 + 4/Wb/T0 ω + ω^2) / ((2/T0)^2 + 4/Wb/T0 Wd ω + ω^2)
                        TuneVals[iBqVars + 3] = (-8.0f + 2.0f * tT0 * tT0) / a; // (-8 + 2 (T0 ω)^2) / ((2/T0)^2 + 4/Wb/T0 Wd ω + ω^2)
                        TuneVals[iBqVars + 4] = (4.0f - 2.0f / b * tT0 + tT0 * tT0) / a; // (4 - 4/Wb ω T0 + (T0 ω)^2) / ((2/T0)^2 + 4/Wb/T0 Wd ω + ω^2)
                    }
                    catch
                    {
                    }
                    break;
                // Numerator and denominator each use their own frequency and damping (rows 8 and
                // 9, rows 6 and 7); scaling the numerator by D = B²/Bw² brings its sum to 4B²/a,
                // the same as the denominator's.
                case "Full Biquad":
                    try
                    {
                        fB1 = Convert.ToSingle(dgvTuning[1, 6].Value.ToString());
                        fD1 = Convert.ToSingle(dgvTuning[1, 7].Value.ToString());
                        fB2 = Convert.ToSingle(dgvTuning[1, 8].Value.ToString());
                        fD2 = Convert.ToSingle(dgvTuning[1, 9].Value.ToString());
                        T0 = TuneVals[iPeriod] * 0.001f;
                        B = (float)(2.0 * Math.PI * fB1 * T0);
                        Bw = (float)(2.0 * Math.PI * fB2 * T0);
                        D = B * B / (Bw * Bw);
                        a = 4.0f + 4.0f * fD1 * B + B * B;
                        TuneVals[iBqVars + 0] = (-8.0f + 2.0f * B * B) / a; // (-8 + 2 (T0 Wb)^2) / ((2/T0)^2 + 4/T0 Db Wb + Wb^2)
                        TuneVals[iBqVars + 1] = (4.0f - 4.0f * fD1 * B + B * B) / a; // (4 - 4/T0 Db Wb + (T0 Wb)^2) / ((2/T0)^2 + 4/T0 Db Wb + Wb^2)
                        TuneVals[iBqVars + 2] = (4.0f + 4.0f * fD2 * Bw + Bw * Bw) / a * D; // ((2/T0)^2 + 4/T0 Dw Ww + Ww^2) / ((2/T0)^2 + 4/T0 Db Wb + Wb^2)
                        TuneVals[iBqVars + 3] = (-8.0f + 2.0f * Bw * Bw) / a * D; // (-8 + 2 (T0 Ww)^2) / ((2/T0)^2 + 4/T0 Db Wb + Wb^2)
                        TuneVals[iBqVars + 4] = (4.0f - 4.0f * fD2 * Bw + Bw * Bw) / a * D; // (4 - 4/T0 Dw Ww + (T0 Ww)^2) / ((2/T0)^2 + 4/T0 Db Wb + Wb^2)
                    }
                    catch
                    {
                    }
                    break;
                // Rows 6 to 10 are taken as the coefficients themselves; this case has no try, so
                // a bad cell throws out of SetBiquad after the earlier coefficients are already
                // stored.
                case "Native":
                    for (int i = 0; i < 5; i++)
                    { 
                        TuneVals[iBqVars + i] = Convert.ToSingle(dgvTuning[1, 6 + i].Value.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Inverts SetBiquad: from TuneVals[4..8] and the period it recovers the filter parameters
        /// for the current BiquadSelector and writes them as text into rows 6 and up. Cells that
        /// cannot be recovered show "?????", and a "??" suffix marks coefficients whose numerator
        /// and denominator sums differ by more than delta.
        /// </summary>
        void RetrieveBiquad()
        {
            // B/W = (4 - (D-C/2)*sqrt(2+2*C/D))/4
            // ω/B = sqrt(8+8*C/D)/2
            // Q = W/B = sqrt(8+8*C/D)/(4-(D-C/2)*sqrt(2+2*C/D))

            float delta = 0.000001f;
            // Detached while the recovered values are written, so filling cells does not run
            // SetBiquad and write to the drive; the closing += leaves exactly one subscription.
            dgvTuning.CellValueChanged -= new DataGridViewCellEventHandler(dgvTuning_CellValueChanged);
            switch (BiquadSelector)
            {
                case "Low-Pass":
                    float N = TuneVals[4];
                    float M = TuneVals[5];
                    float X = TuneVals[6];
                    float Z = TuneVals[7];
                    float W = TuneVals[8];
                    float T0 = TuneVals[iPeriod] * 0.001f;

                    bool iRetrieveOk = true;
                    // A low-pass numerator is c2·(1, 2, 1), so X must equal W and half of Z.
                    if (Math.Abs(X - W) > delta)                                iRetrieveOk = false;
                    if (Math.Abs(X - Z / 2) > delta)                            iRetrieveOk = false;
                    string sf = "?????";
                    string sd = "?????";
                    if (iRetrieveOk)  // Low Pass
                    {
                        iRetrieveOk = Z != 0;
                        if (iRetrieveOk)
                        {
                            // With x = ωT0, Z = 2x²/a and N = (-8 + 2x²)/a, 1 - N/Z = 4/x², so F =
                            // 2/sqrt(SIN2) gives x back; in the 100 Hz example SIN2 = 10.13, F =
                            // 0.6283, Fc shows 100.0 and D shows 0.700.
                            float SIN2 = 1 - N / Z;
                            iRetrieveOk = SIN2 > 0;
                            if (iRetrieveOk)
                            {
                                float F = (float)(2 / Math.Sqrt(SIN2));
                                // (M - N/2)/Z·F equals 4/x - 2D, so subtracting it from 4/F and
                                // halving leaves D.
                                float D = ((4f / F) - (M - N / 2) / Z * F) / 2;
                                sd = D.ToString("F3");
                                double Fc = F / T0 / 2 / Math.PI;
                                sf = Fc.ToString("F1");
                            }
                        }
                    }
                    // The sum check runs only when recovery succeeded; otherwise the "?????" text
                    // gets no suffix.
                    bool iSumIsOne = iRetrieveOk ? Math.Abs(1 + N + M - (X + Z + W)) < delta : true;
                    dgvTuning[1, 6].Value = sf + (iSumIsOne ? "" : "??");
                    dgvTuning[1, 7].Value = sd + (iSumIsOne ? "" : "??");
                    break;
                case "Notch":
                    float N1 = TuneVals[4];
                    float M1 = TuneVals[5];
                    float X1 = TuneVals[6];
                    float Z1 = TuneVals[7];
                    float W1 = TuneVals[8];
                    float T01 = TuneVals[iPeriod] * 0.001f;

                    bool iRetrieveOk1 = true;
                    // A notch has equal first terms in numerator and denominator, c0 = c3.
                    if (Math.Abs(N1 - Z1) > delta)                              iRetrieveOk1 = false;
                    string sb1 = "?????";
                    string sd1 = "?????";
                    string sf1 = "?????";
                    if (iRetrieveOk1)  // Notch
                    {
                        // For a notch both W1 + X1 - Z1 and 1 + M1 - N1 equal 16/a, so SDSQ2
                        // recovers a, A2 = N1·a + 8 = 2x², and F = x.
                        float SA = W1 + X1 - Z1;
                        float SC = 1 + M1 - N1;
                        iRetrieveOk1 = Math.Abs(SA) >= delta && Math.Abs(SA - SC) <= delta;
                        if (iRetrieveOk1)
                        {
                            float SDSQ2 = 16f / SA;
                            float A2 = N1 * SDSQ2 + 8;
                            iRetrieveOk1 = A2 >= delta;
                            if (iRetrieveOk1)
                            {
                                float F = (float)Math.Sqrt(A2 / 2);
                                float B = (X1 - W1) * SDSQ2;
                                float Fc = (float)(F / T01 / 2 / Math.PI);
                                // B = 4x/b, so D comes out as fN/b, the row-7 input, and Q as the
                                // row-8 damping input.
                                float D = Fc * B / F / 4;
                                sf1 = Fc.ToString("F1");
                                sd1 = D.ToString("F1");
                                float Q = (1 - M1) * SDSQ2 / B;
                                sb1 = Q.ToString("F2");
                            }
                        }
                    }
                    bool iSumIsOne1 = iRetrieveOk1 ? Math.Abs(1 + N1 + M1 - (X1 + Z1 + W1)) < delta : true;
                    dgvTuning[1, 6].Value = sf1 + (iSumIsOne1 ? "" : "??");
                    dgvTuning[1, 7].Value = sd1 + (iSumIsOne1 ? "" : "??");
                    dgvTuning[1, 8].Value = sb1 + (iSumIsOne1 ? "" : "??");
                    break;
                case "Full Biquad":
                    float N2 = TuneVals[4];
                    float M2 = TuneVals[5];
                    float X2 = TuneVals[6];
                    float Z2 = TuneVals[7];
                    float W2 = TuneVals[8];
                    float T02 = TuneVals[iPeriod] * 0.001f;

                    bool iRetrieveOk2 = true;
                    string sq21 = "?????";
                    string sd21 = "?????";
                    string sf21 = "?????";
                    string sd22 = "?????";
                    if (iRetrieveOk2)  // Full Biquad
                    {
                        // 1 + M2 - N2 = 16/a, so SDSQ2 is a and A4 = B; then (X2 + W2 - Z2)·a =
                        // 16D, from which B2 recovers Bw.
                        float SC2 = 1 + M2 - N2;
                        iRetrieveOk2 = Math.Abs(SC2) >= delta;
                        if (iRetrieveOk2)
                        {
                            float SDSQ2 = 16f / SC2;
                            float A3 = N2 * SDSQ2 + 8;
                            iRetrieveOk2 = A3 >= delta;
                            if (iRetrieveOk2)
                            {
                                float A4 = (float)Math.Sqrt(A3 / 2);
                                float SB2 = (X2 + W2 - Z2) * SDSQ2;
                                iRetrieveOk2 = SB2 >= delta;
                                if (iRetrieveOk2)
                                {
                                    float B2 = (float)Math.Sqrt(16 * A4 * A4 / SB2);
                                    float F2 = A4 / T02 / 2 / (float)Math.PI;
                                    float F3 = B2 / T02 / 2 / (float)Math.PI;
                                    // SQ2 gives back the row-7 damping and SD22 the row-9 damping;
                                    // F2 and F3 are the two frequencies for rows 6 and 8.
                                    float SQ2 = (1 - M2) * SDSQ2 / 8 / A4;
                                    float SD22 = (X2 - W2) * SDSQ2 * B2 / 8 / (A4 * A4);
                                    sf21 = F2.ToString("F1");
                                    sq21 = SQ2.ToString("F3");
                                    sd21 = F3.ToString("F1");
                                    sd22 = SD22.ToString("F3");
                                }
                            }
                        }
                    }
                    bool iSumIsOne2 = iRetrieveOk2 ? Math.Abs(1 + N2 + M2 - (Z2 + X2 + W2)) < delta : true;
                    dgvTuning[1, 6].Value = sf21 + (iSumIsOne2 ? "" : "??");
                    dgvTuning[1, 7].Value = sq21 + (iSumIsOne2 ? "" : "??");
                    dgvTuning[1, 8].Value = sd21 + (iSumIsOne2 ? "" : "??");
                    dgvTuning[1, 9].Value = sd22 + (iSumIsOne2 ? "" : "??");
                    break;
                case "Native":
                    // Raw coefficients are shown as they are, with no recovery or sum check.
                    for (int i = 0; i < 5; i++)
                    {
                        dgvTuning[1, 6 + i].Value = TuneVals[iBqVars + i].ToString();
                    }
                    break;
            }
            dgvTuning.CellValueChanged += new DataGridViewCellEventHandler(dgvTuning_CellValueChanged);
        }

        /// <summary>
        /// Polls variable 9 every 200 ms until cancelled. s steps 1, 201, and so on, and wraps to 0
        /// past 10000, so a report with percentage 1, which makes ProgressChanged run Synchronize,
        /// comes on the 51st poll and then every 50th, about every 10 s plus read time.
        /// </summary>
        private void bgPositionReader_DoWork(object sender, DoWorkEventArgs e)
        {
            int s = 1;
            while (!bgPositionReader.CancellationPending)
            {
                // A string literal is interned, so this lock and the one in
                // bgPositionReader_ProgressChanged take the same object.
                lock ("bgControlLoopReader")
                {
                    try
                    {
                        float fRead = Form1.Comm.ReadVar(9);
                        bgPositionReader.ReportProgress(s == 0 ? 1 : 0, new float[] { fRead });
                    }
                    catch
                    {
                        // A failed read reports NaN, which disables the position box and skips the
                        // synchronize even on a percentage-1 round.
                        bgPositionReader.ReportProgress( 0, new float[] { float.NaN });
                    }
                }
                System.Threading.Thread.Sleep(200);
                s += 200;
                if (s >= 10000) s = 0;
            }
        }

        /// <summary>
        /// ReportProgress delivers this on the UI thread, so it may update controls and call
        /// Synchronize.
        /// </summary>
        private void bgPositionReader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lock ("bgControlLoopReader")
            {
                float[] fRead = (float[])e.UserState;
                if (float.IsNaN(fRead[0]))
                {
                    txtFPos.Enabled = false;
                }
                else
                {
                    txtFPos.Text = fRead[0].ToString(FeedFormat);
                    txtFPos.Enabled = true;
                    if (e.ProgressPercentage == 1)
                    {
                        Synchronize();
                    }
                }
            }
        }

        /// <summary>
        /// Convert.ToSingle throws on text that is not a number, so nothing is sent then; unlike
        /// Move to Position 2, this also resets the status under the "bgStatusReader" lock.
        /// </summary>
        private void buttonMoveTo1_Click(object sender, EventArgs e)
        {
            float fMoveTo = Convert.ToSingle(txtPos1.Text);
            lock ("bgStatusReader")
            {
                Form1.Comm.ExecuteCommand((byte)Communication.Command.Move, 0, fMoveTo, true);
                Form1.ResetStatus();
            }
        }

        private void buttonMoveTo2_Click(object sender, EventArgs e)
        {
            float fMoveTo = Convert.ToSingle(txtPos2.Text);
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Move, 0, fMoveTo, true);
        }

        /// <summary>
        /// Toggles the shuttle: when idle it parses all three fields before touching the button,
        /// moves to position 1 and starts the worker; when running it only requests cancellation,
        /// and bgBackAndForce_RunWorkerCompleted restores the button.
        /// </summary>
        private void buttonBackAndForce_Click(object sender, EventArgs e)
        {
            if (!bgBackAndForce.IsBusy)
            {
                float[] fPars = new float[] {
                Convert.ToSingle(txtPos1.Text),
                Convert.ToSingle(txtPos2.Text),
                Convert.ToSingle(txtDelay.Text) };
                buttonBackAndForce.Text = "Stop";
                buttonBackAndForce.ForeColor = Color.Red;
                lock ("bgStatusReader")
                {
                    Form1.Comm.ExecuteCommand((byte)Communication.Command.Move, 0, fPars[0], true);
                    Form1.ResetStatus();
                    // Before any status has come there is no cached word to mark.
                    if (Status != null) Status[0] |= 8u;
                }
                // fPars goes to the worker as positions 1 and 2, then the delay in milliseconds.
                bgBackAndForce.RunWorkerAsync(fPars);
            }
            else
            {
                bgBackAndForce.CancelAsync();
            }
        }

        /// <summary>
        /// Only requests a stop; the worker sees it at its next check, within about 50 ms while
        /// waiting on the status or after the current delay.
        /// </summary>
        public void ResetBackForce()
        {
            bgBackAndForce.CancelAsync();
        }

        /// <summary>
        /// Shuttles between the two positions: it waits until bit 3 (8u) of word 900 reads clear,
        /// sleeps the delay and sends the next move. n starts at 1 because the click already moved
        /// to position 1, so with positions 0 and 10 the targets run 10, 0, 10 and so on until
        /// cancelled.
        /// </summary>
        private void bgBackAndForce_DoWork(object sender, DoWorkEventArgs e)
        {
            float[] fPars = (float[])e.Argument;
            float[] fStatus = null;
            // This local Status hides the form field, so the status bit 8 set in the click handler
            // is not seen here; only word 900 as read back counts.
            uint[] Status = new uint[2];
            int n = 1;
            bool busCommError = false;
            while (!bgBackAndForce.CancellationPending)
            {
                while (!bgBackAndForce.CancellationPending)
                {
                    // The raw bits of the two floats are block-copied into Status, 8 bytes for two
                    // uint words; a null read or an upper half of word 901 of 100 or more ends the
                    // worker.
                    fStatus = Form1.Comm.ReadVars(new short[] { 900, 901 });
                    if (fStatus == null)
                    {
                        busCommError = true;
                        break;
                    }
                    Buffer.BlockCopy(fStatus, 0, Status, 0, 8);
                    if (Status[1] >> 16 >= 100)
                    {
                        busCommError = true;
                        break;
                    }
                    if ((Status[0] & 8u) == 0) break;
                    System.Threading.Thread.Sleep(50);
                }
                if (busCommError || bgBackAndForce.CancellationPending) return;

                // The delay was parsed as a float and the cast truncates it, so 200.7 sleeps 200
                // ms.
                System.Threading.Thread.Sleep((int)fPars[2]);
                if (busCommError || bgBackAndForce.CancellationPending) return;

                Form1.Comm.ExecuteCommand((byte)Communication.Command.Move, 0, fPars[n], false);
                n = n == 0 ? 1 : 0;
            }
        }

        private void bgBackAndForce_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonBackAndForce.Text = "Back-Force with Delay";
            buttonBackAndForce.ForeColor = Color.Black;
        }

        /// <summary>
        /// Dispatches on the edited row: 0 to 3 write one loop variable each, 4 updates bit 12 of
        /// word 900, 5 changes the filter type, and later rows recompute and write the
        /// coefficients. It is attached only by Synchronize and RetrieveBiquad, and both run after
        /// TuneVals exists.
        /// </summary>
        private void dgvTuning_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 4)
            {
                TuneVals[e.RowIndex] = Convert.ToSingle(dgvTuning[1, e.RowIndex].Value.ToString());
                Form1.Comm.WriteVar(TuneVars[e.RowIndex], TuneVals[e.RowIndex]);
            }
            else if (e.RowIndex == 4)
            {
                // Word 900 is re-read so its other bits keep their live values; the float bits are
                // taken as a uint, bits 31 and 12 cleared and bit 12 set from the check box, so
                // 0x80001005 unchecked is sent as 0x00000005.
                float[] NewFlags = Form1.Comm.ReadVars(new short[] { 900 });
                if (NewFlags != null)
                {
                    uint[] NewVal = new uint[1];
                    NewVal[0] = BitConverter.ToUInt32(BitConverter.GetBytes(NewFlags[0]), 0);
                    NewVal[0] &= ~(uint)0x80001000;
                    if (Convert.ToBoolean(dgvTuning[1, 4].FormattedValue)) NewVal[0] |= 1 << 12;
                    Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 900, NewVal[0] }, true);
                }
            }
            else if (e.RowIndex == 5)
            {
                if (e.ColumnIndex == 1)
                {
                    // RetrieveBiquad shows the new type's parameters from the current
                    // coefficients, and the grid then scrolls so row 4 is on top.
                    BiquadSelector = dgvTuning[1, 5].Value.ToString();
                    BuildDgvTuning();
                    RetrieveBiquad();
                    dgvTuning.FirstDisplayedScrollingRowIndex = 4;
                }
            }
            else
            {
                // The arguments 4 and 5 match the five slots SetBiquad fills, TuneVals[4..8], for
                // TuneVars ids 17 to 21.
                SetBiquad();
                Form1.Comm.WriteVars(TuneVars, 4, TuneVals, 4, 5);
            }
        }

        /// <summary>
        /// The check box and type rows are committed at once, so CellValueChanged fires on each
        /// click instead of when the cell is left.
        /// </summary>
        private void dgvTuning_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvTuning.CurrentCell.RowIndex == 4 ||
                dgvTuning.CurrentCell.RowIndex == 5)
            {
                dgvTuning.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Handling the event keeps the grid from showing its default error dialog; both Biquad
        /// grids share this handler.
        /// </summary>
        private void dgvTuning_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridViewDataErrorEventArgs ee = e;
        }

        private void dgvTuning_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }

        /// <summary>
        /// Sends one monitor channel's setting: the row index is the channel, column 0 the variable
        /// and column 1 the gain. A listed item sends its MonitorIds entry; other text is parsed as
        /// hexadecimal, so "1F00" sends address 7936, and text that does not parse sets the cell to
        /// "none".
        /// </summary>
        private void UpdateMonitor(int Channel)
        {
            if (Channel >= 0 && dgvMonitor[0, Channel].Value != null && dgvMonitor[1, Channel].Value != null)
            {
                DataGridViewComboBoxCell Mon = dgvMonitor[0, Channel] as DataGridViewComboBoxCell;
                float gain;
                try
                {
                    // If the cast or parse fails, the gain is 1 and the cell is rewritten to "1";
                    // "x2.5" parses as 2.5 once the leading x that the display adds is trimmed.
                    string s = (string)dgvMonitor[1, Channel].Value;
                    s = s.TrimStart(" x".ToCharArray());
                    gain = Convert.ToSingle(s);
                }
                catch
                {
                    gain = 1.0f;
                    dgvMonitor[1, Channel].Value = "1";
                }
                int n = Mon.Items.IndexOf(Mon.Value);
                if (n >= 0)
                {
                    n = MonitorIds[n];
                    // A negative id sends an address command with address 0 and gain 0.
                    if (n >= 0)
                        Form1.Comm.ExecuteCommand((byte)Communication.Command.Monitor, 0, new double[] { Channel, n, gain }, true);
                    else
                        Form1.Comm.ExecuteCommand((byte)Communication.Command.MonitorAddr, 0, new double[] { Channel, 0, 0.0 }, true);
                }
                else
                {
                    try
                    {
                        ulong iAddr = Convert.ToUInt64(Mon.Value.ToString(), 16);
                        Form1.Comm.ExecuteCommand((byte)Communication.Command.MonitorAddr, 0, new double[] { Channel, iAddr, gain }, true);
                    }
                    catch
                    {
                        // Setting the value raises CellValueChanged, so UpdateMonitor runs once
                        // more with "none".
                        Mon.Value = "none";
                    }
                }
            }
        }

        private void dgvMonitor_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateMonitor(e.RowIndex);
        }

        /// <summary>
        /// Only the variable column commits at once, so a pick from the list applies immediately;
        /// the scale column commits on Enter or on leaving the cell.
        /// </summary>
        private void dgvMonitor_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvMonitor.CurrentCellAddress.X == 0)
            {
                dgvMonitor.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The grid reuses its editing controls, so each handler is removed before being added to
        /// keep one subscription per control; DropDown style lets free text such as a hex address
        /// be typed into the variable cell.
        /// </summary>
        private void dgvMonitor_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dgvMonitor.CurrentCell.ColumnIndex == 0)
            {
                ComboBox cb = e.Control as ComboBox;
                cb.DropDownStyle = ComboBoxStyle.DropDown;
                cb.KeyPress -= new KeyPressEventHandler(dgvMonitorVar_KeyPress);
                cb.KeyPress += new KeyPressEventHandler(dgvMonitorVar_KeyPress);
                cb.Validating -= new CancelEventHandler(dgvMonitorVar_Validating);
                cb.Validating += new CancelEventHandler(dgvMonitorVar_Validating);
            }
            else
            {
                TextBox tb = e.Control as TextBox;
                tb.KeyPress -= new KeyPressEventHandler(dgvMonitorFactor_KeyPress);
                tb.KeyPress += new KeyPressEventHandler(dgvMonitorFactor_KeyPress);
            }
        }

        /// <summary>
        /// Copies the typed text into the cell even when it is not a list item, and never cancels,
        /// so focus can always leave.
        /// </summary>
        private void dgvMonitorVar_Validating(object sender, CancelEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            DataGridViewComboBoxCell obj = dgvMonitor[0, dgvMonitor.CurrentCell.RowIndex] as DataGridViewComboBoxCell;
            obj.Value = cb.Text;
            e.Cancel = false;
        }

        private void dgvMonitorVar_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Letters are upper-cased as typed; Enter commits the edit and is consumed.
            if (Char.IsLower(e.KeyChar)) e.KeyChar = Char.ToUpper(e.KeyChar);
            if (e.KeyChar.ToString() == "\r")
            {
                dgvMonitor.CommitEdit(DataGridViewDataErrorContexts.Commit);
                e.Handled = true;
            }
        }

        private void dgvMonitorFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, the decimal point and backspace reach the text box, so a minus sign
            // cannot be typed; Enter is blocked too but still commits.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '\b';
            if (e.KeyChar.ToString() == "\r") dgvMonitor.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Display only: the scale shows with a single leading x, so "1.0" shows as "x1.0" and "
        /// x2" as "x2", while the stored value keeps its own text.
        /// </summary>
        private void dgvMonitor_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.Value != null)
            {
                string s = (string)e.Value;
                s = s.TrimStart(" x".ToCharArray());
                s = "x" + s;
                e.Value = s;
            }
        }

        /// <summary>
        /// Handled so the grid shows no error dialog, for instance when a combo cell holds a value
        /// that is not among its items.
        /// </summary>
        private void dgvMonitor_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Last status array passed to StatusChanged, kept by reference; null until the first
        /// non-null status, and buttonBackAndForce_Click ORs 8 into its word 0.
        /// </summary>
        private uint[] Status = null;

        /// <summary>
        /// Reloads everything from the drive: it re-sends both monitor settings, reads all TuneVars
        /// into TuneVals, and refills the tuning, biquad, config and motion grids with their change
        /// handlers detached so the refill writes nothing back. A failed read leaves zeros, so
        /// TuneVals and ConfVals are never null after this.
        /// </summary>
        private void Synchronize()
        {
            UpdateMonitor(0);
            UpdateMonitor(1);
            dgvTuning.CellValueChanged -= new DataGridViewCellEventHandler(dgvTuning_CellValueChanged);
            TuneVals = Form1.Comm.ReadVars(TuneVars);
            if (TuneVals == null) TuneVals = new float[nTuneVars];
            for (int i = 0; i < nLoopVars; i++)
            {
                dgvTuning[1, i].Value = TuneVals[i].ToString();
            }
            uint[] c = new uint[1];
            // The bits of word 900 are copied out of its float slot; bit 12 goes to the first
            // biquad grid and bit 13 to the second as the enable state passed to SetBqFactors.
            Buffer.BlockCopy(TuneVals, iFlags * 4, c, 0, 4);

            dgvTuning.CellValueChanged += new DataGridViewCellEventHandler(dgvTuning_CellValueChanged);
            // A biquad grid that is being edited is skipped, so the periodic refresh does not
            // overwrite an entry in progress.
            if (dgvBiquad1.EditingControl == null) dgvBiquad1.SetBqFactors(TuneVals, 4, TuneVals[iPeriod], (c[0] & 0x1000) != 0);
            if (dgvBiquad2.EditingControl == null) dgvBiquad2.SetBqFactors(TuneVals, iBq2Vars, TuneVals[iPeriod], (c[0] & 0x2000) != 0);

            dgvConfig.CellValueChanged -= new DataGridViewCellEventHandler(dgvConfig_CellValueChanged);
            ConfVals = Form1.Comm.ReadVars(ConfVars);
            if (ConfVals == null) ConfVals = new float[ConfVars.Length];
            for (int i = 0; i < ConfVals.Length; i++)
            {
                dgvConfig[1, i].Value = ConfVals[i].ToString();
            }
            dgvConfig.CellValueChanged += new DataGridViewCellEventHandler(dgvConfig_CellValueChanged);
            dgvMotionPars.CellValueChanged -= new DataGridViewCellEventHandler(dgvMotionPars_CellValueChanged);
            for (int i = 0; i < dgvMotionPars.Rows.Count; i++)
            {
                // One ReadVar per motion row; row i reads MotionPars[i].
                dgvMotionPars[1, i].Value = Form1.Comm.ReadVar(MotionPars[i]).ToString();
            }
            dgvMotionPars.CellValueChanged += new DataGridViewCellEventHandler(dgvMotionPars_CellValueChanged);
            float V1 = ConfVals[0];
            // Decimal places for the position follow ConfVals[0]: 1.0 gives F0, 0.01 gives F2
            // because 0.009 is the first threshold it reaches, and 0 or a negative value gives F5.
            FeedFormat = V1 >= 0.9 ? "F0" : V1 >= 0.09 ? "F1" : V1 >= 0.009 ? "F2" : V1 >= 0.0009 ? "F3" : V1 >= 0.00009 ? "F4" : "F5";
        }
        /// <summary>
        /// Ids of the motion-parameter rows, in row order.
        /// </summary>
        public byte[] MotionPars = new byte[] {
            1,
            2, };

        private void dgvMotionPars_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            float value;
            // Text that is no number is not sent; the cell shows the drive's value again.
            if (!float.TryParse(Convert.ToString(dgvMotionPars[1, e.RowIndex].Value), out value))
            {
                dgvMotionPars.CellValueChanged -= new DataGridViewCellEventHandler(dgvMotionPars_CellValueChanged);
                dgvMotionPars[1, e.RowIndex].Value = Form1.Comm.ReadVar(MotionPars[e.RowIndex]).ToString();
                dgvMotionPars.CellValueChanged += new DataGridViewCellEventHandler(dgvMotionPars_CellValueChanged);
                return;
            }
            Form1.Comm.WriteVar( MotionPars[e.RowIndex], value);
        }

        /// <summary>
        /// KeyPreview is set, so this sees keys before the focused control; the top-row 1 and 2
        /// keys move to position 1 or 2 even while typing in a text box, and the key still reaches
        /// that box.
        /// </summary>
        private void FormPositionLoop_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.D1)
            {
                buttonMoveTo1_Click(sender, null);
            }
            else if (e.KeyCode == Keys.D2)
            {
                buttonMoveTo2_Click(sender, null);
            }
        }

        /// <summary>
        /// Builds word 900 from zero rather than from the drive's current value: bit 19 from config
        /// row 0, bit 18 from row 1, bit 16 when row 2 reads "Low", bit 12 from tuning row 4. With
        /// only rows 0 and 2 set, 0x90000 is cached in TuneVals[iFlags] and assigned to 900.
        /// </summary>
        void WriteFlags()
        {
            UInt32[] NewVal = new UInt32[1];
            if (Convert.ToBoolean(dgvConfig[1, 0].FormattedValue)) NewVal[0] |= 1 << 19;
            if (Convert.ToBoolean(dgvConfig[1, 1].FormattedValue)) NewVal[0] |= 1 << 18;
            if (dgvConfig[1, 2].Value.ToString() == "Low") NewVal[0] |= 1 << 16;
            if (Convert.ToBoolean(dgvTuning[1, 4].FormattedValue)) NewVal[0] |= 1 << 12;
            Buffer.BlockCopy(NewVal, 0, TuneVals, iFlags * 4, 4);
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0,
                new double[] { 900, NewVal[0] }, true);
        }

        /// <summary>
        /// Row i maps to ConfVars[i]; the handler is attached only in Synchronize, after ConfVals
        /// is filled.
        /// </summary>
        private void dgvConfig_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int i = e.RowIndex;
            try
            {
                // A non-numeric entry is not sent, and the cell shows the last value again.
                ConfVals[i] = Convert.ToSingle(dgvConfig[1, i].Value.ToString());
            }
            catch
            {
                dgvConfig.CellValueChanged -= new DataGridViewCellEventHandler(dgvConfig_CellValueChanged);
                dgvConfig[1, i].Value = ConfVals[i].ToString();
                dgvConfig.CellValueChanged += new DataGridViewCellEventHandler(dgvConfig_CellValueChanged);
                return;
            }
            Form1.Comm.WriteVar(ConfVars[i], ConfVals[i]);
        }

        private void dgvConfig_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A non-null status arriving while the cache is null, the first one or the first after a
        /// null, triggers a full Synchronize before it is stored.
        /// </summary>
        public void StatusChanged(uint[] aStatus)
        {
            if (aStatus != null)
            {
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

        /// <summary>
        /// TagByRow classifies the edited row: 1 updates enable bit 12 in word 900, 2 applies a new
        /// filter type and redraws it from the cached coefficients, and anything else reads the
        /// five coefficients back from the grid and writes TuneVars ids 17 to 21.
        /// </summary>
        private void dgvBiquad1_bqCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvBiquad1.TagByRow(e.RowIndex) == 1)
            {
                float[] NewFlags = Form1.Comm.ReadVars(new short[] { 900 });
                if (NewFlags != null)
                {
                    uint[] NewVal = new uint[1];
                    NewVal[0] = BitConverter.ToUInt32(BitConverter.GetBytes(NewFlags[0]), 0);
                    // As in the tuning grid, the live word keeps its other bits, so 0x80003001
                    // with the filter enabled becomes 0x00003001.
                    NewVal[0] &= ~(uint)0x80001000;
                    if (dgvBiquad1.GetEnable()) NewVal[0] |= 1 << 12;
                    // The new word is cached so later SetBqFactors calls see the current enable
                    // bit; before the first Synchronize there is no cache yet.
                    if (TuneVals != null) TuneVals[iFlags] = BitConverter.ToSingle(BitConverter.GetBytes(NewVal[0]), 0);
                    Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0,
                        new double[] { 900, NewVal[0] }, true);
                }
            }
            else if (dgvBiquad1.TagByRow(e.RowIndex) == 2)
            {
                dgvBiquad1.SetBqType();
                if (TuneVals != null)
                {
                    uint[] l = new uint[1];
                    Buffer.BlockCopy(TuneVals, iFlags * 4, l, 0, 4);
                    dgvBiquad1.SetBqFactors(TuneVals, 4, TuneVals[iPeriod], (l[0] & 0x1000) != 0);
                }
            }
            else
            {
                // Before the first Synchronize there is no cache or period to convert with, so the
                // edit is not sent.
                if (TuneVals == null) return;
                dgvBiquad1.GetBqFactors(ref TuneVals, 4, TuneVals[iPeriod]);
                Form1.Comm.WriteVars(TuneVars, 4, TuneVals, 4, 5);
            }
        }

        /// <summary>
        /// Mirrors the first biquad handler with bit 13, mask 0x80002000, and the block at
        /// iBq2Vars, TuneVars ids 67 to 71.
        /// </summary>
        private void dgvBiquad2_bqCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvBiquad2.TagByRow(e.RowIndex) == 1)
            {
                float[] NewFlags = Form1.Comm.ReadVars(new short[] { 900 });
                if (NewFlags != null)
                {
                    uint[] NewVal = new uint[1];
                    NewVal[0] = BitConverter.ToUInt32(BitConverter.GetBytes(NewFlags[0]), 0);
                    NewVal[0] &= ~(uint)0x80002000;
                    if (dgvBiquad2.GetEnable()) NewVal[0] |= 1 << 13;
                    if (TuneVals != null) TuneVals[iFlags] = BitConverter.ToSingle(BitConverter.GetBytes(NewVal[0]), 0);
                    Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0,
                new double[] { 900, NewVal[0] }, true);
                }
            }
            else if (dgvBiquad2.TagByRow(e.RowIndex) == 2)
            {
                dgvBiquad2.SetBqType();
                if (TuneVals != null)
                {
                    uint[] l = new uint[1];
                    Buffer.BlockCopy(TuneVals, iFlags * 4, l, 0, 4);
                    dgvBiquad2.SetBqFactors(TuneVals, iBq2Vars, TuneVals[iPeriod], (l[0] & 0x2000) != 0);
                }
            }
            else
            {
                if (TuneVals == null) return;
                dgvBiquad2.GetBqFactors( ref TuneVals, iBq2Vars, TuneVals[iPeriod]);
                Form1.Comm.WriteVars(TuneVars, iBq2Vars, TuneVals, iBq2Vars, 5);
            }
        }
    }
}
