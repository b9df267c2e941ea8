/*
 * Builds a SettingsGrid from row descriptions and checks reading and writing values by tag, and
 * saving to and loading from name=value text.
 */
using System.Windows.Forms;
using Xunit;

namespace LorriLix.Tests
{
    public class SettingsGridTests
    {
        public static SettingsGrid Built(Form f)
        {
            var g = new SettingsGrid();
            f.Controls.Add(g);
            f.Show();
            // Five rows; the two bit rows share tag 3 and combine by mask, so with Bit 0 true and
            // Bit 2 false, tag 3 reads 0x1 = 1.
            g.Build(new SettingsGrid.RowDesc[] {
                new SettingsGrid.RowDescFloat("Gain", 1, 1, "F2", 1.5f),
                new SettingsGrid.RowDescList("Type", 1, 2, new[] { "Low-Pass", "Notch" }, null, "Low-Pass"),
                new SettingsGrid.RowDescOptionBit("Bit 0", 2, 3, 0x1, true),
                new SettingsGrid.RowDescOptionBit("Bit 2", 2, 3, 0x4, false),
                new SettingsGrid.RowDescInt("Count", 2, 4, 7) });
            return g;
        }

        [Fact]
        public void BuildValueByTagAndText()
        {
            using (var f = new Form())
            {
                var g = Built(f);
                Assert.Equal(5, g.RowCount);
                Assert.Equal(3, g.ColumnCount);
                Assert.Equal(1.5f, g.ValueByTag(1));
                Assert.Equal(1u, g.ValueByTag(3));
                Assert.Equal(3, g.TagByRow(3));
                // Column 1 holds a second value: 5 = 0x1 | 0x4 sets both bits there, while the
                // tag's first value stays 1.
                g.SetValueByTag(3, 1, 5u);
                Assert.Equal(5u, g.ValueByTag(3, 1));
                Assert.Equal(1, g.IntValueByTag(3));
                g.SetValueByTag(1, 2.5f);
                g.SetValueByTag(4, 1, 9);

                string text = g.ToText();
                // Names lose their spaces, and rows carrying two values write the first value and
                // then column 1's, comma-separated.
                Assert.Equal("Gain=2.5\r\nType=Low-Pass\r\nBit0=True,True\r\nBit2=False,True\r\nCount=7,9\r\n", text);
                // Values are cleared so that only FromText can bring them back.
                g.SetValueByTag(1, 0f);
                g.SetValueByTag(3, 1, 0u);
                g.SetValueByTag(4, 1, 0);
                g.FromText(text);
                Assert.Equal(2.5f, g.ValueByTag(1));
                Assert.Equal(5u, g.ValueByTag(3, 1));
                Assert.Contains("Count=7,9\r\n", g.ToText());

                // A double row keeps doubles and its format.
                g.Build(new[] { new SettingsGrid.RowDescDouble("Period", 1, 5, "F3", 0.1) });
                g.FromText("Period=0.25\r\n");
                Assert.Equal(0.25, g.ValueByTag(5));
                Assert.Equal("0.250", g[1, 0].FormattedValue);
            }
        }
    }
}
