/*
 * Covers sorting of the profile and combination tables. Sorts go through the grid's column headers
 * and directly through PropertySorter. Rows are I-beams whose names record their creation index,
 * so an order can be read back as a list of names. The tests also check that a sort is recorded in
 * Doc.Notes and that a list with editing off reports no sorting support.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Bradeto;
using Xunit;

public class SortingTests
{
    /// <summary>
    /// Adds one row per height to a kind 300 document and names row i "I" + i. The casts assume
    /// rows of that kind are BradetoProfileI.
    /// </summary>
    static BradetoHost IBeams(params double[] Heights)
    {
        BradetoHost Host = EditingTests.NewHost(300);
        Host.Doc.AddRows(TableEnum.kProfs, Heights.Length);
        IList Profs = Host.Doc.GetTable(TableEnum.kProfs);
        for (int i = 0; i < Heights.Length; i++)
        {
            ((BradetoProfileI)Profs[i]).H = Heights[i];
            ((BradetoProfileI)Profs[i]).Name = "I" + i;
        }
        return Host;
    }

    static string[] Names(BradetoHost Host, TableEnum eT)
    {
        // The ToString of each row, which the assertions compare against the names set in IBeams.
        return Host.Doc.GetTable(eT).Cast<object>().Select(o => o.ToString()).ToArray();
    }

    [Fact]
    public void HeaderClickSortsStablyAndNotesTheSort()
    {
        using (BradetoHost Host = IBeams(30, 10, 20, 10, 50))
        {
            Host.Grid.Sort(Host.Grid.Columns["H"], ListSortDirection.Ascending);
            // Heights 30,10,20,10,50 sort to 10,10,20,30,50. The two rows of height 10 keep their
            // original order, I1 before I3, which shows the sort is stable.
            Assert.Equal(new[] { "I1", "I3", "I2", "I0", "I4" }, Names(Host, TableEnum.kProfs));
            // Notes keep the sorted column's description, and a non-cost sort leaves bSortCost
            // false.
            Assert.Equal("Height of the section, H", Host.Doc.Notes.Sort);
            Assert.False(Host.Doc.Notes.bSortCost);
            Host.Grid.Sort(Host.Grid.Columns["Name"], ListSortDirection.Ascending);
            Assert.Equal(new[] { "I0", "I1", "I2", "I3", "I4" }, Names(Host, TableEnum.kProfs));
        }
    }

    [Fact]
    public void CombinationsByCostSetSortCostAndEditingOffKeepsTheOrder()
    {
        using (BradetoHost Host = IBeams(30, 10))
        {
            // One material with two profiles gives two combinations.
            Host.Doc.AddRows(TableEnum.kMats, 1);
            EditingTests.Show(Host, TableEnum.kCombs);
            ((BradetoCombination)Host.Doc.GetTable(TableEnum.kCombs)[0]).Cost = 5;
            // The other combination has the lower cost, so the edited one moves to index 1.
            Host.Grid.Sort(Host.Grid.Columns["Cost"], ListSortDirection.Ascending);
            Assert.Equal(5, ((BradetoCombination)Host.Doc.GetTable(TableEnum.kCombs)[1]).Cost);
            Assert.True(Host.Doc.Notes.bSortCost);

            EditingTests.Show(Host, TableEnum.kProfs);
            Host.SetAllowEdit(false);
            // Turning editing off must also switch off sorting on the bound list.
            Assert.False(((IBindingList)Host.Doc.GetTable(TableEnum.kProfs)).SupportsSorting);
        }
    }

    [Fact]
    public void SortRangeBranches()
    {
        // 200 rows in reverse order (heights 200 down to 1) and 40 rows with equal heights drive
        // PropertySorter directly.
        double[] Desc = Enumerable.Range(0, 200).Select(i => 200.0 - i).ToArray();
        using (BradetoHost Host = IBeams(Desc))
        {
            PropertySorter.DoSort(Host.Doc.GetTable(TableEnum.kProfs), TypeDescriptor.GetProperties(typeof(BradetoProfileI))["H"]);
            Assert.Equal(Desc.OrderBy(h => h), Host.Doc.GetTable(TableEnum.kProfs).Cast<BradetoProfileI>().Select(p => p.H));
        }
        double[] Same = Enumerable.Repeat(1.0, 40).ToArray();
        using (BradetoHost Host = IBeams(Same))
        {
            PropertySorter.DoSort(Host.Doc.GetTable(TableEnum.kProfs), TypeDescriptor.GetProperties(typeof(BradetoProfileI))["H"]);
            // With every key equal, the stable sort must leave the creation order untouched.
            Assert.Equal(Enumerable.Range(0, 40).Select(i => "I" + i), Names(Host, TableEnum.kProfs));
        }
    }
}
