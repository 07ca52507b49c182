/*
 * Opens the main window through Otworz, which collects the message boxes shown during Show, and
 * checks that only the permission error appears, that the title mentions libelfik, that the port
 * reads COM1 2400 E, and that the first tab is disabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static ElfSerwis.Tests.Pomoc;

namespace ElfSerwis.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowLoadsBehindThePermissionMessage()
        {
            var komunikaty = new List<string>();
            using (var f = Otworz(komunikaty))
            {
                Assert.Equal(new[] { Res("uprawnieniaBlad") }, komunikaty);
                Assert.Contains("libelfik", f.Text);
                Assert.Equal("COM1 2400 E", Tekst(f, "toolStripStatusLabelPort"));
                Assert.Equal(Res("mnuKalib"), Pole<ToolStripMenuItem>(f, "kalibracjaToolStripMenuItem").Text);
                Assert.False(Pole<TabControl>(f, "tabControl1").Controls[0].Enabled);
            }
        }
    }
}
