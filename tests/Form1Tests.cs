using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LorriLix.Tests
{
    public class Form1Tests
    {
        [Theory]
        [InlineData("buttonTestPanel", typeof(FormNdtrm))]
        [InlineData("buttonOpenLoop", typeof(FormOpenLoop))]
        [InlineData("buttonPositionLoop", typeof(FormPositionLoop))]
        [InlineData("buttonServoTuning", typeof(FormServoTuning))]
        public void EachButtonOpensItsScreen(string button, System.Type screen)
        {
            string errors = "";
            ThreadExceptionEventHandler h = (s, e) => errors += e.Exception;
            Application.ThreadException += h;
            using (var main = new Form1())
            {
                main.Show();
                Gui.Field<Button>(main, button).PerformClick();
                Gui.Pump(300);
                Form f = main.OwnedForms.Single();
                Assert.IsType(screen, f);
                Assert.True(f.Visible);
                f.Close();
                Gui.Pump(300);
            }
            Application.ThreadException -= h;
            Assert.Equal("", errors);
        }
    }
}
