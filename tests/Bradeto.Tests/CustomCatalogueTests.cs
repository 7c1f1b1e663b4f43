/*
 * Exercises user-defined columns end to end through the host and grid: insert, type, undo, save
 * and reload, retype, delete, and name checks, for sections and for combinations. It also checks
 * the table pictures and notes font that go with the document. Errors come back as message
 * strings, and null means success. Type, Headers and Reopen are shared helpers, and Reopen is the
 * only path by which state goes through a file.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class CustomCatalogueTests
{
    /// <summary>
    /// BeginEdit(true) selects the cell's text, and writing EditingControl.Text then replaces it.
    /// EndEdit commits the value to the row, and DoEvents lets the queued grid messages run before
    /// the test reads the value back.
    /// </summary>
    internal static void Type(BradetoHost Host, int iRow, string Col, string Text)
    {
        Host.Grid.CurrentCell = Host.Grid[Col, iRow];
        Host.Grid.BeginEdit(true);
        Host.Grid.EditingControl.Text = Text;
        Host.Grid.EndEdit();
        Application.DoEvents();
    }

    /// <summary>
    /// Sorting by DisplayIndex gives the order the user sees, which can differ from the order of
    /// the Columns collection.
    /// </summary>
    static string[] Headers(BradetoHost Host)
    {
        return Host.Grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText).ToArray();
    }

    /// <summary>
    /// This is a full round trip through a temporary file. After opening, editing is switched on
    /// again because the tests go on to type into the reloaded grid.
    /// </summary>
    internal static void Reopen(BradetoHost Host)
    {
        string Path = System.IO.Path.GetTempFileName();
        Host.SaveDocument(Path);
        Host.OpenDocument(Path);
        File.Delete(Path);
        Host.SetAllowEdit(true);
    }

    [Fact]
    public void UserColumnsAreInsertedTypedUndoneSavedEditedAndDeletedThroughTheGrid()
    {
        using (BradetoHost Host = EditingTests.NewHost(0))
        {
            Host.Show();
            Assert.Null(Host.InsertColumn("Mass", "Mass of a metre", ColumnEnum.kDouble, 1, new UnitsAttribute("", "kg")));
            Assert.Null(Host.InsertColumn("Code", "", ColumnEnum.kString, 2, null));
            Assert.Equal(new[] { "Name", "Mass, kg", "Code" }, Headers(Host));
            Host.Change("New line", Host.Handler.NewLine);
            Type(Host, 0, "Mass", "12.5");
            Type(Host, 0, "Code", "A1");
            Type(Host, 0, "Code", "B2");
            // Undo reverts only the last typed value, B2, so the cell shows A1 again.
            Host.UndoCmd();
            Assert.Equal("A1", Host.Grid["Code", 0].Value);

            Reopen(Host);
            Assert.Equal(new[] { "Name", "Mass, kg", "Code" }, Headers(Host));
            Assert.Equal(12.5, Host.Grid["Mass", 0].Value);
            Assert.Equal("A1", Host.Grid["Code", 0].Value);

            Host.Grid.CurrentCell = Host.Grid["Mass", 0];
            Assert.Null(Host.EditColumn("Mass", "", ColumnEnum.Integer, null));
            // The double 12.5 becomes 0 when the column is retyped to Integer.
            Assert.Equal(0, Host.Grid["Mass", 0].Value);
            Host.Grid.CurrentCell = Host.Grid["Code", 0];
            Assert.Null(Host.DeleteColumn());
            // The header is now "Mass" without ", kg", because the units go when the type is no
            // longer a decimal.
            Assert.Equal(new[] { "Name", "Mass" }, Headers(Host));
            // Inserting a duplicate name returns message 172 and leaves the columns as they were.
            Assert.Equal(Module1.Format(172, "Mass"), Host.InsertColumn("Mass", "", ColumnEnum.kDouble, 2, null));
            Assert.Equal(new[] { "Name", "Mass" }, Headers(Host));

            // Combinations follow sections and grades, and take user columns too
            EditingTests.Show(Host, TableEnum.kMats);
            Host.Change("New line", Host.Handler.NewLine);
            EditingTests.Show(Host, TableEnum.kCombs);
            Assert.Null(Host.InsertColumn("Price", "", ColumnEnum.kDouble, 2, null));
            Type(Host, 0, "Price", "3");
            Assert.Equal(new[] { "Profile", "Material", "Price" }, Headers(Host));
            Reopen(Host);
            EditingTests.Show(Host, TableEnum.kCombs);
            Assert.Equal(3.0, Host.Grid["Price", 0].Value);
        }
    }

    [Fact]
    public unsafe void ColumnRules()
    {
        using (BradetoHost Host = EditingTests.NewHost(0))
        {
            BradetoDbBase Doc = Host.Doc;
            // Names are unique among fixed and user columns, inserted or renamed
            Assert.Equal(Module1.Format(172, "Name"), Host.InsertColumn("Name", "", ColumnEnum.kString, 1, null));
            foreach (string Name in new[] { "A", "B", "C" })
                Host.InsertColumn(Name, "", ColumnEnum.kString, Host.Grid.ColumnCount, null);
            Host.Change("New line", Host.Handler.NewLine);
            Host.Grid.CurrentCell = Host.Grid["A", 0];
            // Renaming A to the existing name C is refused with the same duplicate-name message.
            Assert.Equal(Module1.Format(172, "C"), Host.EditColumn("C", "", ColumnEnum.kString, null));
            // Fixed columns are not edited nor deleted
            Host.Grid.CurrentCell = Host.Grid["Name", 0];
            Assert.Equal(Module1.Str(503), Host.DeleteColumn());
            Assert.Equal(Module1.Str(503), Host.EditColumn("N", "", ColumnEnum.kString, null));

            // A type change converts each value as ConvertValue does; units stay with decimals only
            Type(Host, 0, "A", "2.5");
            Host.Grid.CurrentCell = Host.Grid["A", 0];
            Assert.Null(Host.EditColumn("A", "", ColumnEnum.kDouble, new UnitsAttribute("Cross Section", "Dimensions")));
            Assert.Equal(2.5, Host.Grid["A", 0].Value);
            Assert.Equal("A, mm", Host.Grid.Columns["A"].HeaderText);
            Assert.Null(Host.EditColumn("A", "", ColumnEnum.kString, new UnitsAttribute("", "kg")));
            Assert.Equal("2.5", Host.Grid["A", 0].Value);
            Assert.Equal("A", Host.Grid.Columns["A"].HeaderText);

            // After a delete the columns right of it move left
            Host.Grid.CurrentCell = Host.Grid["B", 0];
            Host.DeleteColumn();
            // Before the delete, the order was Name 0, A 1, B 2, C 3. Removing B moves C from 3 to
            // 2.
            Assert.Equal(2, Host.Grid.Columns["C"].DisplayIndex);
            string Title = null, Descr = null;
            ColumnEnum eType;
            UnitsAttribute Units = null;
            // Column indexes count the fixed Name column as 0, so index 2 is now C.
            Doc.GetColumnData(TableEnum.kProfs, 2, ref Title, ref Descr, &eType, ref Units);
            Assert.Equal("C", Title);
            // Index 3 is past the last column after the delete, and CanEditCol gives false for it.
            Assert.False(Doc.CanEditCol(TableEnum.kProfs, 3));

            // Loading restores the rows' column descriptors: values read, new rows get every column
            Reopen(Host);
            Host.Change("New line", Host.Handler.NewLine);
            Assert.Equal("2.5", Host.Grid["A", 0].Value);
            // The row added after reloading gets an empty string for C rather than a missing
            // value.
            Assert.Equal("", Host.Grid["C", 1].Value);
            IPropertyList Row = (IPropertyList)Host.Doc.GetTable(TableEnum.kProfs)[0];
            // The row's property list holds only the user columns, A at 0 and C at 1, so index 1
            // writes C, as the next line checks.
            Row.SetPropertyList(1, "x");
            Assert.Equal("x", Host.Grid["C", 0].Value);
        }
    }

    [Fact]
    public void PicturesAndFontAreKeptWithTheDocument()
    {
        using (BradetoHost Host = EditingTests.NewHost(0))
        using (Bitmap Pic = new Bitmap(30, 20))
        {
            Assert.Null(Host.Doc.GetPicture(TableEnum.kProfs));
            using (Graphics G = Graphics.FromImage(Pic))
                G.Clear(Color.Red);
            Clipboard.SetImage(Pic);
            Host.PictureFromClipboardCmd();
            Clipboard.SetText("no picture");
            // Text on the clipboard is not a picture, so the call gives false and keeps the red
            // picture set just before.
            Assert.False(Host.Doc.SetPictureFromClipboard(TableEnum.kProfs));
            Host.SetFont(new Font("Nimbus Roman", 14, FontStyle.Bold));
            Reopen(Host);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Host.Doc.GetPicture(TableEnum.kProfs)).GetPixel(5, 5).ToArgb());
            // Pictures are stored per table, so kMats still has none after kProfs got one.
            Assert.Null(Host.Doc.GetPicture(TableEnum.kMats));
            Assert.Equal("Nimbus Roman", Host.Doc.Notes.Font.Name);
            Assert.True(Host.Doc.Notes.Font.Bold);
        }
    }
}
