/*
 * Opens each screen from its main-window button and checks its type and visibility. The test fails
 * if the UI thread raised any exception meanwhile.
 */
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
            // Collects exceptions that Windows Forms routes to ThreadException instead of letting
            // them fail the test.
            ThreadExceptionEventHandler h = (s, e) => errors += e.Exception;
            Application.ThreadException += h;
            using (var s = new Gui.Opened<Form>(button))
            {
                Assert.IsType(screen, s.Screen);
                Assert.True(s.Screen.Visible);
            }
            // Unhooked before the assert, so a failure leaves no handler behind for later tests.
            Application.ThreadException -= h;
            Assert.Equal("", errors);
        }
    }
}
