/*
 * Drives a BradetoHost window through its grid and table drop-down and checks the grid's headers,
 * tooltips, column order and mode for each catalogue table. It also checks that switching tables
 * resets horizontal scrolling, and it checks the string-table and unit helpers in Module1.
 */
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

// Windows Forms on Mono takes one thread for its windows at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CatalogueViewTests
{
    /// <summary>
    /// The table switcher is the first item of the only ToolStrip beside the grid; Single throws if
    /// there is none or more than one. Its drop-down items are indexed in the order the tests rely
    /// on: 1 gives kMats and 2 gives kCombs.
    /// </summary>
    internal static ToolStripItemCollection TableStrip(BradetoHost Host)
    {
        ToolStrip Strip = Host.Grid.Parent.Controls.OfType<ToolStrip>().Single();
        return ((ToolStripDropDownButton)Strip.Items[0]).DropDownItems;
    }

    [Fact]
    public void NewCatalogueShowsEachTableWithNamesAndUnitsFromTheStringTable()
    {
        using (BradetoHost Host = new BradetoHost(new string[0]))
        {
            Host.NewDocument(300);
            Assert.Equal("Bradeto - I-beams", Host.Text);
            DataGridViewColumn H = Host.Grid.Columns["H"];
            Assert.Equal("H, mm", H.HeaderText);
            Assert.Equal("Height of the section", H.ToolTipText);
            Assert.Equal(1, H.DisplayIndex);
            Assert.Equal("Ix, cm4", Host.Grid.Columns["Ix"].HeaderText);
            Assert.Equal("Name", Host.Grid.Columns["Name"].HeaderText);

            TableStrip(Host)[1].PerformClick();
            Assert.Equal(TableEnum.kMats, Host.Handler.eMode);
            Assert.Equal(26, Host.Grid.Columns.Count);
            Assert.Equal("Run4, MPa", Host.Grid.Columns["Run4"].HeaderText);
            Assert.Equal("Norm", Host.Grid.Columns["Norm"].HeaderText);

            TableStrip(Host)[2].PerformClick();
            Assert.Equal(new[] { "Profile", "Material", "Cost", "Allowed" },
                Host.Grid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText));
            Assert.False(Host.Grid.AllowUserToAddRows);
        }
    }

    [Fact]
    public void ATableScrolledToItsLastColumnLeavesTheNextShownFromItsFirst()
    {
        using (BradetoHost Host = EditingTests.NewHost(300))
        {
            Host.Show();
            EditingTests.AddLines(Host, "I 20");
            EditingTests.Show(Host, TableEnum.kMats);
            EditingTests.AddLines(Host, "C245");
            Host.Grid.CurrentCell = Host.Grid["Run4", 0];
            // Making Run4 current scrolls the grid right until Name is out of view. With
            // cutOverflow true, a column that is not displayed has a rectangle of width 0.
            Assert.Equal(0, Host.Grid.GetColumnDisplayRectangle(Host.Grid.Columns["Name"].Index, true).Width);
            EditingTests.Show(Host, TableEnum.kCombs);
            // After the switch to kCombs the first column is visible again, so the scroll offset
            // from kMats is not carried over.
            Assert.NotEqual(0, Host.Grid.GetColumnDisplayRectangle(Host.Grid.Columns["Profile"].Index, true).Width);
        }
    }

    [Fact]
    public void StringTableAndUnitsRules()
    {
        // An id that is absent from the string table gives null rather than an empty string.
        Assert.Null(Module1.Str(99999));
        Assert.Equal("A column named \"Mass\" already exists.", Module1.Format(172, "Mass"));
        Assert.Equal("kg", Module1.UnitName("User", "kg"));
        // A plain cast would give 0.100000001490116, the float's exact binary value. FloatToDouble
        // instead gives the double nearest to the decimal 0.1.
        Assert.Equal(0.1, Module1.FloatToDouble(0.1f));
        Assert.Equal(10.0, BradetoDbStdBase.cm);
    }
}
