using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class EditingTests
{
    internal static BradetoHost NewHost(int iKind)
    {
        BradetoHost Host = new BradetoHost(new string[0]);
        Host.NewDocument(iKind);
        return Host;
    }

    internal static void Show(BradetoHost Host, TableEnum eT)
    {
        CatalogueViewTests.TableStrip(Host)[(int)eT].PerformClick();
    }

    internal static void AddLines(BradetoHost Host, params string[] Names)
    {
        foreach (string Name in Names)
        {
            Host.Handler.NewLine();
            Host.Grid.EditingControl.Text = Name;
            Host.Grid.EndEdit();
        }
    }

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
            Assert.Equal(6, Host.Grid.RowCount);
            Select(Host, "Allowed", 0, 1, 2, 3, 4, 5);
            Host.Handler.AllowSelectedCombs(true);
            Select(Host, "Allowed", 0);
            Host.Handler.AllowSelectedCombs(false);
            Host.Grid["Cost", 5].Value = 12.5;
            Show(Host, TableEnum.kProfs);
            Select(Host, "Name", 1);
            Host.Handler.DeleteSelectedRows();
            IList Combs = Table(Host, TableEnum.kCombs);
            Assert.Equal(4, Combs.Count);
            BradetoCombination Forbidden = Combs.Cast<BradetoCombination>().Single(c => !c.Allowed);
            Assert.Equal("L 50", Forbidden.Profile.Name);
            Assert.Equal(12.5, Combs.Cast<BradetoCombination>().Single(c => c.Cost != 0).Cost);
        }
    }
}
