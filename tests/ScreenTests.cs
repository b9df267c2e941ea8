/*
 * Opens the Open Loop, Position Loop and servo tuning screens, from the main window or on their
 * own, against the controller that Gui.Connect starts. Each test writes known values into the
 * drive first. It then checks what the grids show, what edits, keys and buttons send back, and how
 * Form1's status reader hands the status words to a screen. StatusChanged is called by hand with
 * null and then a zeroed pair before the grids are read.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace LorriLix.Tests
{
    /// <summary>
    /// The Open Loop and Position Loop screens and Form1's status reader against the stand-in.
    /// </summary>
    public class ScreenTests
    {
        public ScreenTests() { Gui.Connect(); }

        /// <summary>
        /// Reads one variable and reinterprets the float's bits as a uint, which is how the tests
        /// read bit words such as variable 900.
        /// </summary>
        static uint Word(short id) { return BitConverter.ToUInt32(BitConverter.GetBytes(Form1.Comm.ReadVars(new short[] { id })[0]), 0); }

        [Fact]
        public void OpenLoopShowsAndWritesTheConfiguration()
        {
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 900, 1u << 19 }, true);
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 902, 2 }, true);
            // The values are distinct, so each cell checked below can come only from its own
            // variable, such as 0.5 from 22 and 40 from 51.
            Form1.Comm.WriteVars(new short[] { 22, 53, 39, 51 }, new float[] { 0.5f, 1.25f, 3f, 40f });
            using (var s = new Gui.Opened<FormOpenLoop>("buttonOpenLoop"))
            {
                var f = s.Screen;
                f.StatusChanged(null);
                f.StatusChanged(new uint[2]);
                var g = Gui.Field<DataGridView>(f, "dgvConfig");
                Assert.Equal(true, g[1, 0].Value);
                Assert.Equal("Disable", g[1, 4].Value);
                Assert.Equal("0.5", g[1, 6].Value);
                Assert.Equal("40", g[1, 9].Value);

                // Setting the cell's value sends it to variable 39 without any edit session.
                g[1, 8].Value = "12.5";
                Assert.Equal(12.5f, Form1.Comm.ReadVar(39));
                // Text that is no number is not sent, and the cell shows the value again.
                Gui.Type(g, 1, 8, "abc");
                Assert.Equal(12.5f, Form1.Comm.ReadVar(39));
                Assert.Equal("12.5", g[1, 8].Value);

                // Enter in the text box sets bit 0x100 of variable 900, and the zero button clears
                // it.
                Gui.Field<TextBox>(f, "TextBoxOLC").Text = "25";
                f.GetType().GetMethod("TextBoxOLC_KeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { f, new KeyPressEventArgs('\r') });
                Assert.Equal(0x100u, Word(900) & 0x100);
                Gui.Click(f, "ButtonZeroOLC_Click");
                Assert.Equal(0u, Word(900) & 0x100);
            }
        }

        [Fact]
        public void PositionLoopShowsTheDriveAndMoves()
        {
            // Variable 13 fills the first tuning row and variable 40 the second config row.
            Form1.Comm.WriteVars(new short[] { 13, 22, 40 }, new float[] { 2.5f, 1f, 0.75f });
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 900, 0 }, true);
            using (var s = new Gui.Opened<FormPositionLoop>("buttonPositionLoop"))
            {
                var f = s.Screen;
                f.StatusChanged(null);
                f.StatusChanged(new uint[2]);
                var t = Gui.Field<DataGridView>(f, "dgvTuning");
                Assert.Equal("2.5", t[1, 0].Value);
                Assert.Equal("0.75", Gui.Field<DataGridView>(f, "dgvConfig")[1, 1].Value);

                // "Biquad enabled" ticked and unticked as a click does; the drive keeps bit 12.
                foreach (bool tick in new[] { true, false })
                {
                    // The check box's edit value is set and committed, so the grid raises the same
                    // events as a click.
                    t.CurrentCell = t[1, 4];
                    t.BeginEdit(true);
                    ((IDataGridViewEditingCell)t.CurrentCell).EditingCellFormattedValue = tick;
                    t.NotifyCurrentCellDirty(true);
                    t.EndEdit();
                    Assert.Equal(tick ? 0x1000u : 0u, Word(900) & 0x1000);
                }

                Gui.Field<TextBox>(f, "txtPos1").Text = "7";
                // Move writes the typed target into variable 9; the FPOS box changes only after
                // queued events run, so it is polled for up to the default 5 seconds.
                Gui.Click(f, "buttonMoveTo1_Click");
                Assert.Equal(7f, Form1.Comm.ReadVar(9));
                Assert.True(Gui.PumpUntil(() => Gui.Field<TextBox>(f, "txtFPos").Text == "7"));
            }
        }

        [Theory]
        [InlineData("buttonPositionLoop")]
        [InlineData("buttonServoTuning")]
        public void EntriesThatAreNoNumbersAreNotSent(string button)
        {
            Form1.Comm.WriteVars(new short[] { 40, 1 }, new float[] { 0.75f, 6f });
            using (var s = new Gui.Opened<Form>(button))
            {
                // Waits until the screen has read variable 40 into its grid, so the typed text is
                // checked against a filled grid.
                Assert.True(Gui.PumpUntil(() => "0.75".Equals(Gui.Field<DataGridView>(s.Screen, "dgvConfig")[1, 1].Value)));
                foreach (var cell in new[] { new { Grid = "dgvConfig", Row = 1, Id = (short)40, Value = "0.75" }, new { Grid = "dgvMotionPars", Row = 0, Id = (short)1, Value = "6" } })
                {
                    var g = Gui.Field<DataGridView>(s.Screen, cell.Grid);
                    Gui.Type(g, 1, cell.Row, "abc");
                    Assert.Equal(float.Parse(cell.Value), Form1.Comm.ReadVar(cell.Id));
                    Assert.Equal(cell.Value, g[1, cell.Row].Value);
                }
            }
        }

        [Theory]
        [InlineData(typeof(FormPositionLoop))]
        [InlineData(typeof(FormServoTuning))]
        public void BackAndForthStartsBeforeAnyStatus(Type screen)
        {
            using (var owner = new Form())
            {
                // Shown without the main window's status reader, so no status has come.
                var f = (Form)Activator.CreateInstance(screen);
                owner.Show();
                f.Show(owner);
                Gui.Field<TextBox>(f, "txtPos1").Text = "3";
                Gui.Field<TextBox>(f, "txtDelay").Text = "50";
                // bgBackAndForce runs the moves; the first click writes the first position and
                // starts it, and the second click asks it to stop.
                var worker = Gui.Field<System.ComponentModel.BackgroundWorker>(f, "bgBackAndForce");
                Gui.Click(f, "buttonBackAndForce_Click");
                Assert.Equal(3f, Form1.Comm.ReadVar(9));
                Assert.True(worker.IsBusy);
                Gui.Click(f, "buttonBackAndForce_Click");
                // The worker ending within 5 seconds shows the stop is honoured while no status
                // exists.
                Assert.True(Gui.PumpUntil(() => !worker.IsBusy));
                f.Close();
            }
        }

        [Fact]
        public void StatusReaderHandsTheWordsOnAndAgainAfterReset()
        {
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 900, 0x11000 }, true);
            Form1.Comm.ExecuteCommand((byte)Communication.Command.Assign, 0, new double[] { 901, 3 }, true);
            using (var s = new Gui.Opened<FormPositionLoop>("buttonPositionLoop"))
            {
                var f = s.Screen;
                Func<uint[]> status = () => Gui.Field<uint[]>(f, "Status");
                // The reader passes the words 0x11000 and 3 on to the screen's Status array.
                Assert.True(Gui.PumpUntil(() => status() != null && status()[0] == 0x11000 && status()[1] == 3));
                // Overwriting one word and pumping for 500 ms shows unchanged drive words are not
                // handed on again; ResetStatus makes the reader send them anew.
                status()[1] = 99;
                Gui.Pump(500);
                Assert.Equal(99u, status()[1]);
                Form1.ResetStatus();
                Assert.True(Gui.PumpUntil(() => status()[1] == 3));
            }
        }
    }
}
