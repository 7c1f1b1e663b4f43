/*
 * Checks window-level behaviour of the host. The picture window and icon depend on the document
 * kind, and the picture is unavailable when the materials table is shown. A chosen font reaches
 * the grid cells, row heights and headers, is saved with the document and is reapplied when the
 * file is opened from the command line. A message posted to the host window opens the edit menu.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class ViewTests
{
    [Fact]
    public void PictureAndIconOfTheKind()
    {
        using (BradetoHost Host = EditingTests.NewHost(700))
        using (Form View = Host.ShowPicture())
        {
            // The kind's picture is 200 by 150 and its icon 16 pixels wide.
            Assert.Equal(new Size(200, 150), View.Controls.OfType<PictureBox>().Single().Image.Size);
            Assert.Equal(16, Host.Icon.Width);
            EditingTests.Show(Host, TableEnum.kMats);
            // With the materials table shown there is no picture, so no window is returned.
            Assert.Null(Host.ShowPicture());
        }
    }

    [Fact]
    public void FontReachesTheGridAndStaysWithTheDocument()
    {
        string Path = System.IO.Path.GetTempFileName();
        using (BradetoHost Host = EditingTests.NewHost(100))
        {
            EditingTests.AddLines(Host, "L 50");
            Host.SetFont(new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold));
            Assert.True(Host.Grid["Name", 0].InheritedStyle.Font.Bold);
            // Row and header heights follow the font: its height plus 9.
            Assert.Equal(Host.Doc.Notes.Font.Height + 9, Host.Grid.Rows[0].Height);
            Assert.True(Host.Grid.ColumnHeadersDefaultCellStyle.Font.Bold);
            Assert.Equal(Host.Doc.Notes.Font.Height + 9, Host.Grid.ColumnHeadersHeight);
            Host.SaveDocument(Path);
        }
        // Passing the saved path as an argument loads the document along with its font.
        using (BradetoHost Host = new BradetoHost(new[] { Path }))
        {
            Assert.Equal(19, (int)Host.Grid["Name", 0].InheritedStyle.Font.Size);
            Assert.Equal(Host.Doc.Notes.Font.Height + 9, Host.Grid.ColumnHeadersHeight);
        }
        File.Delete(Path);
    }

    [Fact]
    public void GridKeysAndRightClickOpenTheEditMenu()
    {
        using (BradetoHost Host = EditingTests.NewHost(100))
        {
            Host.Show();
            // The unsafe block allows the cast of the window handle to HWND__*. The posted message
            // is queued, and DoEvents dispatches it before the menu is checked.
            unsafe { Module1.PostMessageW((HWND__*)Host.Handle, 1060, 0, 0); }
            Application.DoEvents();
            Assert.True(Host.EditMenu.Visible);
            // Ampersands are stripped so the item text is matched without its mnemonic marker.
            Assert.Contains("Fill down", Host.EditMenu.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")));
        }
    }
}
