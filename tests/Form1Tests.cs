/*
 * Checks end to end that opening a ROM fills the form's list with header and banner fields, and
 * that the title, game code and banner title are decoded as text rather than shown as hex bytes.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DiffExtract.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void OpenFileListsTitleCodeAndBannerTitleAsText()
        {
            byte[] rom = NDSFileFormatTests.RomWithBanner(512, "ja", "English title");
            Encoding.ASCII.GetBytes("TESTGAME").CopyTo(rom, 0);
            Encoding.ASCII.GetBytes("ABCE").CopyTo(rom, 12);
            string fileName = Path.GetTempFileName();
            File.WriteAllBytes(fileName, rom);

            using (Form1 form = new Form1())
            {
                form.OpenFile(fileName);
                ListView list = form.Controls.OfType<ListView>().Single();
                // Each row becomes a name and value pair so that Assert.Contains can compare whole
                // rows by element.
                string[][] rows = list.Items.Cast<ListViewItem>()
                    .Select(item => new[] { item.SubItems[0].Text, item.SubItems[1].Text }).ToArray();
                Assert.Contains(new[] { "GameTitle", "TESTGAME" }, rows);
                Assert.Contains(new[] { "GameCode", "ABCE" }, rows);
                Assert.Contains(new[] { "EnglishString", "English title" }, rows);
            }
            File.Delete(fileName);
        }
    }
}
