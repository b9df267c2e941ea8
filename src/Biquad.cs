using System;
using System.Windows.Forms;

namespace LorriLix
{
    /// <summary>
    /// Filter grid of the Servo Tuning screen: tag 1 is the enable row, tag 2 the filter type and
    /// tags 3 and up the parameters of that type. The design formulas and their inverses are those
    /// of FormPositionLoop's SetBiquad and RetrieveBiquad.
    /// </summary>
    public class Biquad : SettingsGrid
    {
        /// <summary>
        /// Raised when the user changes a cell, not while the grid fills itself.
        /// </summary>
        public event DataGridViewCellEventHandler bqCellValueChanged;

        private static string[] BqTypes = { "Low-Pass", "Notch", "Full Biquad", "Native" };
        private bool Filling = false;

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (Filling || e.RowIndex < 0 || bqCellValueChanged == null) return;
            // A new type rebuilds the rows, which waits until the grid has ended the edit.
            if (IsCurrentCellInEditMode && TagByRow(e.RowIndex) == 2) BeginInvoke(bqCellValueChanged, this, e);
            else bqCellValueChanged(this, e);
        }

        /// <summary>
        /// Rebuilds the rows for the given type; a type not in the list gives "Low-Pass".
        /// </summary>
        public void SetBqType(string Type)
        {
            if (Array.IndexOf(BqTypes, Type) < 0) Type = BqTypes[0];
            bool Enable = RowCount > 0 && GetEnable();
            string[] Heads;
            string[] Formats;
            switch (Type)
            {
                case "Low-Pass":
                    Heads = new string[] { "Bandwidth (Hz)", "Damping ratio" };
                    Formats = new string[] { "F1", "F3" };
                    break;
                case "Notch":
                    Heads = new string[] { "Resonance(Hz)", "Width(Hz)", "Attenuation" };
                    Formats = new string[] { "F1", "F1", "F2" };
                    break;
                case "Full Biquad":
                    Heads = new string[] { "Pole Frequency (Hz)", "Pole Damping", "Zero Frequency (Hz)", "Zero Damping" };
                    Formats = new string[] { "F1", "F3", "F1", "F3" };
                    break;
                default:
                    Heads = new string[] { "a1", "a2", "b0", "b1", "b2" };
                    Formats = new string[] { "G7", "G7", "G7", "G7", "G7" };
                    break;
            }
            RowDesc[] Rows = new RowDesc[2 + Heads.Length];
            Rows[0] = new RowDescFlag("Biquad enabled", 1, 1, Enable);
            Rows[1] = new RowDescList("Biquad type", 1, 2, BqTypes, null, Type);
            for (int i = 0; i < Heads.Length; i++)
                Rows[2 + i] = new RowDescFloat(Heads[i], 1, 3 + i, Formats[i], float.NaN);
            Filling = true;
            Build(Rows);
            Filling = false;
        }

        /// <summary>
        /// Rebuilds the rows for the type now chosen in the type row.
        /// </summary>
        public void SetBqType()
        {
            SetBqType(GetBqType());
        }

        public string GetBqType()
        {
            return (string)ValueByTag(2);
        }

        public bool GetEnable()
        {
            return IntValueByTag(1) == 1;
        }

        /// <summary>
        /// Shows Enable and the parameters recovered from the coefficients a1, a2, b0, b1, b2 in
        /// Vals[Index..Index+4] for a period in ms; coefficients that fit no design show as NaN.
        /// </summary>
        public void SetBqFactors(float[] Vals, int Index, float Period, bool Enable)
        {
            float a1 = Vals[Index + 0];
            float a2 = Vals[Index + 1];
            float b0 = Vals[Index + 2];
            float b1 = Vals[Index + 3];
            float b2 = Vals[Index + 4];
            float T = Period * 0.001f;
            float tol = 1E-6f;
            float[] Pars;
            switch (GetBqType())
            {
                case "Low-Pass":
                    Pars = new float[] { float.NaN, float.NaN };
                    // A low-pass has b0 = b2 = b1/2, and 1 - a1/b1 = 4/w0².
                    if (Math.Abs(b0 - b2) <= tol && Math.Abs(b0 - b1 / 2) <= tol && b1 != 0 && 1 - a1 / b1 > 0)
                    {
                        float w = (float)(2 / Math.Sqrt(1 - a1 / b1));
                        Pars[0] = (float)(w / T / 2 / Math.PI);
                        Pars[1] = (4 / w - (a2 - a1 / 2) / b1 * w) / 2;
                    }
                    break;
                case "Notch":
                    Pars = new float[] { float.NaN, float.NaN, float.NaN };
                    // b0+b2-b1 and 1+a2-a1 both equal 16/a0, and a1·a0 + 8 = 2·w0².
                    float v1 = b0 + b2 - b1;
                    if (Math.Abs(a1 - b1) <= tol && Math.Abs(v1) >= tol && Math.Abs(v1 - (1 + a2 - a1)) <= tol && a1 * 16 / v1 + 8 >= tol)
                    {
                        v1 = 16 / v1;
                        float v3 = (float)Math.Sqrt((a1 * v1 + 8) / 2);
                        float N = (b0 - b2) * v1;
                        Pars[0] = (float)(v3 / T / 2 / Math.PI);
                        Pars[1] = Pars[0] * N / v3 / 4;
                        Pars[2] = (1 - a2) * v1 / N;
                    }
                    break;
                case "Full Biquad":
                    Pars = new float[] { float.NaN, float.NaN, float.NaN, float.NaN };
                    // 1+a2-a1 = 16/a0, a1·a0 + 8 = 2·F0² and (b0+b2-b1)·a0 = 16·F0²/F1².
                    float v2 = 1 + a2 - a1;
                    if (Math.Abs(v2) >= tol && a1 * 16 / v2 + 8 >= tol && (b0 + b2 - b1) * 16 / v2 >= tol)
                    {
                        v2 = 16 / v2;
                        float F0 = (float)Math.Sqrt((a1 * v2 + 8) / 2);
                        float F1 = (float)Math.Sqrt(16 * F0 * F0 / ((b0 + b2 - b1) * v2));
                        Pars[0] = (float)(F0 / T / 2 / Math.PI);
                        Pars[1] = (1 - a2) * v2 / 8 / F0;
                        Pars[2] = (float)(F1 / T / 2 / Math.PI);
                        Pars[3] = (b0 - b2) * v2 * F1 / 8 / (F0 * F0);
                    }
                    break;
                default:
                    Pars = new float[] { a1, a2, b0, b1, b2 };
                    break;
            }
            Filling = true;
            SetValueByTag(1, Enable);
            for (int i = 0; i < Pars.Length; i++)
                SetValueByTag(3 + i, Pars[i]);
            Filling = false;
        }

        /// <summary>
        /// Writes the coefficients a1, a2, b0, b1, b2 designed from the shown parameters into
        /// Vals[Index..Index+4], divided by a0; a parameter not shown leaves them as they were.
        /// </summary>
        public void GetBqFactors(ref float[] Vals, int Index, float Period)
        {
            float T = Period * 0.001f;
            float[] p = new float[RowCount - 2];
            for (int i = 0; i < p.Length; i++)
                p[i] = Convert.ToSingle(ValueByTag(3 + i));
            if (Array.Exists(p, float.IsNaN)) return;
            float[] c;
            switch (GetBqType())
            {
                case "Low-Pass":
                    float w0 = (float)(Math.PI * 2 * p[0] * T);
                    float a0 = 4 + 4 * p[1] * w0 + w0 * w0;
                    c = new float[] { (-8 + 2 * w0 * w0) / a0, (4 - 4 * p[1] * w0 + w0 * w0) / a0, (w0 * w0) / a0, (2 * w0 * w0) / a0, (w0 * w0) / a0 };
                    break;
                case "Notch":
                    float N = p[0] / p[1];
                    w0 = (float)(Math.PI * 2 * p[0] * T);
                    a0 = 4 + 2 * p[2] / N * w0 + w0 * w0;
                    c = new float[] { (-8 + 2 * w0 * w0) / a0, (4 - 2 * p[2] / N * w0 + w0 * w0) / a0, (4 + 2 / N * w0 + w0 * w0) / a0, (-8 + 2 * w0 * w0) / a0, (4 - 2 / N * w0 + w0 * w0) / a0 };
                    break;
                case "Full Biquad":
                    float F0 = (float)(Math.PI * 2 * p[0] * T);
                    float F1 = (float)(Math.PI * 2 * p[2] * T);
                    float A = (F0 * F0) / (F1 * F1);
                    a0 = 4 + 4 * p[1] * F0 + F0 * F0;
                    c = new float[] { (-8 + 2 * F0 * F0) / a0, (4 - 4 * p[1] * F0 + F0 * F0) / a0, (4 + 4 * p[3] * F1 + F1 * F1) / a0 * A, (-8 + 2 * F1 * F1) / a0 * A, (4 - 4 * p[3] * F1 + F1 * F1) / a0 * A };
                    break;
                default:
                    c = p;
                    break;
            }
            Array.Copy(c, 0, Vals, Index, 5);
        }
    }
}
