/*
 * Tests row editing in the catalogue grid: adding, deleting, filling down, clearing, copying and
 * finding rows. It also covers how the combinations table follows the sections and grades tables.
 * The static helpers create a host with a new document, switch the shown table, add named rows and
 * select cells. The other test classes reuse NewHost, Show, AddLines and Select, so changing them
 * affects those tests too.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class EditingTests
{
    /// <summary>
    /// An empty argument array opens no file; NewDocument then creates a catalogue of the given
    /// kind code.
    /// </summary>
    internal static BradetoHost NewHost(int iKind)
    {
        BradetoHost Host = new BradetoHost(new string[0]);
        Host.NewDocument(iKind);
        return Host;
    }

    internal static void Show(BradetoHost Host, TableEnum eT)
    {
        // Clicks the table-strip button at the enum's numeric value, so the strip's button order
        // must match TableEnum.
        CatalogueViewTests.TableStrip(Host)[(int)eT].PerformClick();
    }

    /// <summary>
    /// Relies on NewLine leaving the grid editing the new row's first cell: the name goes into the
    /// editor and EndEdit commits it.
    /// </summary>
    internal static void AddLines(BradetoHost Host, params string[] Names)
    {
        foreach (string Name in Names)
        {
            Host.Handler.NewLine();
            Host.Grid.EditingControl.Text = Name;
            Host.Grid.EndEdit();
        }
    }

    /// <summary>
    /// Rows must hold at least one index; the first becomes the current cell, and each listed row's
    /// cell in Col is added to the selection.
    /// </summary>
    internal static void Select(BradetoHost Host, string Col, params int[] Rows)
    {
        Host.Grid.ClearSelection();
        Host.Grid.CurrentCell = Host.Grid[Col, Rows[0]];
        foreach (int iRow in Rows)
            Host.Grid[Col, iRow].Selected = true;
    }

    static IList Table(BradetoHost Host, TableEnum eT) { return Host.Doc.GetTable(eT); }

    [Fact]
    public void RowsAndCombinationsFollowSectionsAndGrades()
    {
        using (BradetoHost Host = NewHost(100))
        {
            AddLines(Host, "L 50", "L 63", "L 75");
            Show(Host, TableEnum.kMats);
            AddLines(Host, "C245", "C345");
            Show(Host, TableEnum.kCombs);
            // Three sections times two grades give six combination rows.
            Assert.Equal(6, Host.Grid.RowCount);
            Select(Host, "Allowed", 0, 1, 2, 3, 4, 5);
            Host.Handler.AllowSelectedCombs(true);
            Select(Host, "Allowed", 0);
            // After all six are allowed, only row 0 is forbidden again.
            Host.Handler.AllowSelectedCombs(false);
            Host.Grid["Cost", 5].Value = 12.5;
            Show(Host, TableEnum.kProfs);
            Select(Host, "Name", 1);
            // Deleting section "L 63" removes its two combinations, 6 to 4; the forbidden row
            // keeps its "L 50" link and the 12.5 cost survives.
            Host.Handler.DeleteSelectedRows();
            IList Combs = Table(Host, TableEnum.kCombs);
            Assert.Equal(4, Combs.Count);
            BradetoCombination Forbidden = Combs.Cast<BradetoCombination>().Single(c => !c.Allowed);
            Assert.Equal("L 50", Forbidden.Profile.Name);
            Assert.Equal(12.5, Combs.Cast<BradetoCombination>().Single(c => c.Cost != 0).Cost);
        }
    }

    [Fact]
    public void FillDownClearAndCopyCells()
    {
        using (BradetoHost Host = NewHost(100))
        {
            AddLines(Host, "L 50", "L 63", "L 75");
            Select(Host, "Bf", 0, 1, 2);
            // With three cells selected, the typed value lands only in the current cell, row 0;
            // FillDown then copies it to rows 1 and 2.
            Host.Grid.BeginEdit(true);
            Host.Grid.EditingControl.Text = "7.25";
            Host.Grid.EndEdit();
            Assert.Equal("7.25", Host.Grid["Bf", 0].FormattedValue);
            Host.Handler.FillDown();
            Assert.Equal(new[] { 7.25, 7.25, 7.25 }, Table(Host, TableEnum.kProfs).Cast<BradetoProfileLeq>().Select(p => p.Bf));
            Select(Host, "Bf", 1, 2);
            Host.Grid["Name", 2].Selected = true;
            // ClearSelectedCells reports through a bool pointer; clearing sets Bf in rows 1 and 2
            // to 0 and Name in row 2 to an empty string without errors.
            unsafe { bool bErrs; Host.Handler.ClearSelectedCells(&bErrs); Assert.False(bErrs); }
            Assert.Equal(new[] { 7.25, 0, 0 }, Table(Host, TableEnum.kProfs).Cast<BradetoProfileLeq>().Select(p => p.Bf));
            Assert.Equal("", ((BradetoProfileLeq)Table(Host, TableEnum.kProfs)[2]).Name);
            Select(Host, "Name", 0, 1);
            Host.Grid["Bf", 1].Selected = true;
            // Copy writes the selected columns of each selected row as tab-separated fields joined
            // by CRLF; row 0 has Name selected but not Bf, so its Bf field is empty: "L 50\t\r\nL
            // 63\t0".
            Host.Handler.Copy();
            Assert.Equal("L 50\t\r\nL 63\t0", Clipboard.GetText());
        }
    }

    [Fact]
    public unsafe void FindAndGoTo()
    {
        using (BradetoHost Host = NewHost(100))
        {
            AddLines(Host, "L 5", "L 50", "L 63");
            Select(Host, "Name", 2);
            // The fixed string gives a pointer to the chars; lowercase "l 5" matches "L 5" and
            // then "L 50", so the search ignores case and matches inside names.
            fixed (char* szText = "l 5")
            {
                Assert.True(Host.Handler.FindTextW(szText, true));
                Assert.Equal(0, Host.Grid.CurrentCellAddress.Y);
                Assert.True(Host.Handler.FindTextW(szText, false));
                Assert.Equal(1, Host.Grid.CurrentCellAddress.Y);
            }
            fixed (char* szText = "nowhere")
                Assert.False(Host.Handler.FindTextW(szText, false));
            Assert.Equal(1, Host.Grid.CurrentCellAddress.Y);
            fixed (char* szText = "L 63")
                Host.Handler.SelectInFirstColumn(szText);
            Assert.Equal(2, Host.Grid.CurrentCellAddress.Y);
        }
    }

    [Fact]
    public void SteelRangesKeepValuesAndLinks()
    {
        using (BradetoHost Host = NewHost(300))
        {
            AddLines(Host, "I 20");
            Show(Host, TableEnum.kMats);
            AddLines(Host, "C245");
            Host.Grid["Ry1", 0].Value = 240.0;
            // Switching to two and then four ranges replaces the grade with a BradetoSteelT4 that
            // keeps the name and Ry1 with Ry2 at 0; the combination is relinked to it, and the
            // grid gains a Run4 column.
            Host.SetSteelRanges(2);
            Host.SetSteelRanges(4);
            BradetoSteelT4 Steel = (BradetoSteelT4)Table(Host, TableEnum.kMats)[0];
            Assert.Equal(new[] { "C245", "240", "0" }, new[] { Steel.m_Name, Steel.Ry1.ToString(), Steel.Ry2.ToString() });
            Assert.Same(Steel, ((BradetoCombinationBase)Table(Host, TableEnum.kCombs)[0]).Material);
            Assert.Contains(Host.Grid.Columns.Cast<DataGridViewColumn>(), c => c.Name == "Run4");
        }
    }

    [Fact]
    public void SelectionRowsCountOnceAndCombinationsNeedBothTables()
    {
        using (BradetoHost Host = NewHost(100))
        {
            AddLines(Host, "L 50", "L 63");
            // Sections alone produce no combinations; a grade is needed too.
            Assert.Empty(Table(Host, TableEnum.kCombs));
            Select(Host, "Name", 0);
            // Two cells of row 0 are selected, yet the row is deleted once, leaving only "L 63".
            Host.Grid["Bf", 0].Selected = true;
            Host.Handler.DeleteSelectedRows();
            Assert.Equal("L 63", ((BradetoProfileBase)Table(Host, TableEnum.kProfs).Cast<object>().Single()).Name);

            // The rows' reverse walk ends at rend(), which compares through the iterator interface too
            using (cliext.IntTreeSet Rows = new cliext.IntTreeSet())
            {
                Select(Host, "Name", 0);
                // Fills the set with the row indices of the selected cells; one selected cell
                // gives one index, so a single next reaches rend.
                Module1.InsertSelectedCellRows(Host.Grid, Rows);
                Microsoft.VisualC.StlClr.Generic.IInputIterator<int> It = Rows.rbegin();
                Assert.False(It.equal_to(Rows.rend()));
                It.next();
                Assert.True(It.equal_to(Rows.rend()));
            }
        }
    }
}
