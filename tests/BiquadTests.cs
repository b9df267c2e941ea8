/*
 * Checks the Biquad grid on its own and inside the servo tuning screen. GetBqFactors turns a
 * filter type and its parameters into five coefficients, and SetBqFactors turns coefficients back
 * into parameters. The screen tests then read the coefficients and enable bits that the grid sends
 * to the drive over the connection Gui.Connect opens. Variable 900 is read as a bit word in which
 * the two stages own 0x1000 and 0x2000.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LorriLix.Tests
{
    public class BiquadTests
    {
        [Theory]
        [InlineData("Low-Pass", new float[] { 100, 0.7f })]
        [InlineData("Notch", new float[] { 500, 50, 0.1f })]
        [InlineData("Full Biquad", new float[] { 200, 0.5f, 400, 0.3f })]
        [InlineData("Native", new float[] { -1.9f, 0.904f, 0.001f, 0.002f, 0.001f })]
        public void ParametersSurviveCoefficientsAndBack(string type, float[] pars)
        {
            using (var f = new Form())
            {
                var bq = new Biquad();
                f.Controls.Add(bq);
                f.Show();
                bq.SetBqType(type);
                Assert.Equal(type, bq.GetBqType());
                // Two fixed rows, the enable tick and the type list, come before the parameter
                // rows, and those rows are reached by tags starting at 3.
                Assert.Equal(2 + pars.Length, bq.RowCount);
                for (int i = 0; i < pars.Length; i++) bq.SetValueByTag(3 + i, pars[i]);
                float[] vals = new float[7];
                bq.GetBqFactors(ref vals, 2, 0.1f);
                // Coefficients land in vals[2] to vals[6], and 1 plus the first two must equal the
                // sum of the last three, which is unity gain at zero frequency; the Native
                // parameters already meet this: 1 − 1.9 + 0.904 = 0.004 = 0.001 + 0.002 + 0.001.
                Assert.Equal(1 + vals[2] + vals[3], vals[4] + vals[5] + vals[6], 5);

                // Parameters are zeroed first, so any value read back next can only come from the
                // coefficients.
                for (int i = 0; i < pars.Length; i++) bq.SetValueByTag(3 + i, 0f);
                bq.SetBqFactors(vals, 2, 0.1f, true);
                Assert.True(bq.GetEnable());
                for (int i = 0; i < pars.Length; i++)
                    Assert.Equal(pars[i], (float)bq.ValueByTag(3 + i), Math.Abs(pars[i]) * 1e-3);

                // A coefficient set passed with false clears the tick; these numbers give NaN
                // parameters for the named filter types, while Native rows are left unchecked.
                bq.SetBqFactors(new float[] { 1, -1, 1, 1, 1 }, 0, 0.1f, false);
                Assert.False(bq.GetEnable());
                if (type != "Native")
                    Assert.True(Enumerable.Range(0, pars.Length).All(i => float.IsNaN((float)bq.ValueByTag(3 + i))));
            }
        }

        [Fact]
        public void EnableTickedBeforeTheFirstSynchronize()
        {
            Gui.Connect();
            // Clears every bit of variable 900, so each bit seen later can only have come from
            // this test.
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 900, 0 }, true);
            // As at the program's start: no Synchronize has read the drive yet.
            typeof(FormServoTuning).GetField("TuneVals", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            using (var owner = new Form())
            {
                var f = new FormServoTuning();
                owner.Show();
                f.Show(owner);
                // Each stage's grid owns one bit of variable 900, and ticking its enable cell
                // sends that bit at once even while TuneVals is null.
                foreach (var stage in new[] { new { Grid = "dgvBiquad1", Bit = 0x1000u }, new { Grid = "dgvBiquad2", Bit = 0x2000u } })
                {
                    Gui.Field<Biquad>(f, stage.Grid)[1, 0].Value = true;
                    uint w = BitConverter.ToUInt32(BitConverter.GetBytes(Form1.Comm.ReadVars(new short[] { 900 })[0]), 0);
                    Assert.Equal(stage.Bit, w & stage.Bit);
                }
                f.Close();
            }
        }

        [Fact]
        public void ServoTuningWritesBothStagesAndTheirEnableBits()
        {
            Gui.Connect();
            // Clears variable 900, so the enable bits checked below come from the ticks.
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 900, 0 }, true);
            foreach (var key in new[] { "BiquadSelector", "BiquadSelector2" })
                Microsoft.VisualBasic.Interaction.SaveSetting(AboutDlg.AssemblyTitle, "ServoTuner", key, "Low-Pass");
            using (var s = new Gui.Opened<FormServoTuning>("buttonServoTuning"))
            {
                // Called first with no status and then with a zeroed word pair, as the main
                // window's reader would call it.
                s.Screen.StatusChanged(null);
                s.Screen.StatusChanged(new uint[2]);
                foreach (var stage in new[] { new { Grid = "dgvBiquad1", Id = 17, Bit = 0x1000u }, new { Grid = "dgvBiquad2", Id = 67, Bit = 0x2000u } })
                {
                    var bq = Gui.Field<Biquad>(s.Screen, stage.Grid);
                    Assert.Equal("Low-Pass", bq.GetBqType());
                    bq[1, 2].Value = 100f;
                    bq[1, 3].Value = 0.7f;
                    // Variables Id to Id+4 hold the five coefficients; a low-pass numerator has
                    // the form b, 2b, b, hence c[3] = 2·c[2].
                    float[] c = Form1.Comm.ReadVars(Enumerable.Range(stage.Id, 5).Select(i => (short)i).ToArray());
                    Assert.Equal(2 * c[2], c[3]);
                    Assert.Equal(1 + c[0] + c[1], c[2] + c[3] + c[4], 5);

                    bq[1, 0].Value = true;
                    uint w = BitConverter.ToUInt32(BitConverter.GetBytes(Form1.Comm.ReadVars(new short[] { 900 })[0]), 0);
                    Assert.Equal(stage.Bit, w & stage.Bit);

                    // The type is chosen in the list and the cell left, as a user does. Low-pass
                    // coefficients fit no notch; back on Low-Pass they give 100 Hz and 0.7 again.
                    foreach (var type in new[] { "Notch", "Low-Pass" })
                    {
                        // The grid's tab is selected, the list edit is begun and set, moving the
                        // current cell commits it, and Pump lets the queued events run.
                        Gui.Field<TabControl>(s.Screen, "tabControl2").SelectedTab = (TabPage)bq.Parent;
                        bq.CurrentCell = bq[1, 1];
                        bq.BeginEdit(true);
                        ((ComboBox)bq.EditingControl).SelectedItem = type;
                        bq.CurrentCell = bq[1, 2];
                        Gui.Pump(100);
                        Assert.Equal(type, bq.GetBqType());
                        Assert.True(bq.GetEnable());
                        // Row counts follow 2 plus the parameter count: 5 for Notch, 4 for
                        // Low-Pass.
                        Assert.Equal(type == "Notch" ? 5 : 4, bq.RowCount);
                        Assert.Equal(type == "Notch" ? float.NaN : 100f, (float)bq.ValueByTag(3), 2);
                    }
                    Assert.Equal(0.7f, (float)bq.ValueByTag(4), 3);
                }
            }
        }
    }
}
