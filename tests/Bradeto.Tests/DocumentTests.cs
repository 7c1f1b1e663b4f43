/*
 * Exercises a catalogue document beyond single edits: undo and redo through the host's commands
 * and the Edit menu, saving and reopening a catalogue with its rows and cross-links, and refusing
 * files that are not catalogues. Each test builds a BradetoHost and drives it as a user would,
 * through menus and grid cells. It then checks the stored tables rather than only the grid. The
 * Menu and Type helpers are shared by the tests below.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class DocumentTests
{
    /// <summary>
    /// Walks the main menu one level per path entry, picking the first item whose text, with
    /// '&amp;' mnemonic markers removed, starts with that entry, then descending into its
    /// drop-down; First throws if a level has no match, e.g. ("Edit", "New line") finds Edit, then
    /// the item starting with "New line".
    /// </summary>
    internal static ToolStripMenuItem Menu(BradetoHost Host, params string[] Path)
    {
        ToolStripItemCollection Items = Host.MainMenuStrip.Items;
        ToolStripMenuItem Item = null;
        foreach (string Text in Path)
        {
            Item = Items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "").StartsWith(Text));
            Items = Item.DropDownItems;
        }
        return Item;
    }

    /// <summary>
    /// Makes the cell current, opens its editor, replaces the editor text and commits with EndEdit,
    /// so each call is one separate edit of the document; DoEvents then runs queued window messages
    /// before the next step.
    /// </summary>
    static void Type(BradetoHost Host, string Col, int iRow, string Text)
    {
        Host.Grid.CurrentCell = Host.Grid[Col, iRow];
        Host.Grid.BeginEdit(true);
        Host.Grid.EditingControl.Text = Text;
        Host.Grid.EndEdit();
        Application.DoEvents();
    }

    /// <summary>
    /// Reads H from the first profile object in the document, so the asserts check the stored
    /// value, not the grid's display.
    /// </summary>
    static double H(BradetoHost Host) { return ((BradetoProfileI)Host.Doc.GetTable(TableEnum.kProfs)[0]).H; }

    [Fact]
    public void UndoAndRedoStepByStep()
    {
        using (BradetoHost Host = EditingTests.NewHost(300))
        {
            Menu(Host, "Edit", "New line").PerformClick();
            // Ends any edit the New line command left open, so the three Type calls below each
            // begin a fresh edit.
            Host.Grid.EndEdit();
            Type(Host, "H", 0, "10");
            Type(Host, "H", 0, "20");
            Type(Host, "H", 0, "30");
            // Two undos revert 30 and then 20, leaving the first typed value, 10.
            Host.UndoCmd();
            Host.UndoCmd();
            Assert.Equal(10, H(Host));
            // Lets pending messages run so the Edit menu's second item shows the current redo
            // caption before it is read.
            Application.DoEvents();
            Assert.Equal("Redo Edit", Menu(Host, "Edit").DropDownItems[1].Text.Replace("&", ""));
            Host.RedoCmd();
            Assert.Equal(20, H(Host));
            Assert.Equal(1, Host.Undo.GetRedoStateCount());
            // A new edit after an undo discards the one remaining redo state, so the count drops
            // from 1 to 0.
            Type(Host, "H", 0, "25");
            Assert.Equal(0, Host.Undo.GetRedoStateCount());
            // Four undo states remain: the new line, 10, 20 and 25 (30 was discarded), so four
            // undos leave both the table and the grid empty.
            for (int i = 0; i < 4; i++)
                Host.UndoCmd();
            Assert.Empty(Host.Doc.GetTable(TableEnum.kProfs));
            Assert.Equal(0, Host.Grid.RowCount);
        }
    }

    [Fact]
    public void SavedCatalogueOpensWithItsRowsAndLinks()
    {
        // GetTempFileName creates the file; it is deleted once the reopened host is disposed.
        string Path = System.IO.Path.GetTempFileName();
        using (BradetoHost Host = EditingTests.NewHost(100))
        {
            EditingTests.AddLines(Host, "L 50", "L 63");
            EditingTests.Show(Host, TableEnum.kMats);
            EditingTests.AddLines(Host, "C245", "C345");
            ((BradetoCombination)Host.Doc.GetTable(TableEnum.kCombs)[3]).Allowed = true;
            Host.Doc.Notes.Sort = "Name";
            Host.SaveDocument(Path);
        }
        // Passing the path to the constructor opens the saved file in a fresh host.
        using (BradetoHost Host = new BradetoHost(new[] { Path }))
        {
            Assert.Equal(BradetoProfEnum.sptLeq, Host.Doc.Notes.eProfType);
            Assert.Equal("Name", Host.Doc.Notes.Sort);
            Assert.Equal(new[] { "L 50", "L 63" }, Host.Doc.GetTable(TableEnum.kProfs).Cast<object>().Select(o => o.ToString()));
            BradetoCombination Comb = (BradetoCombination)Host.Doc.GetTable(TableEnum.kCombs)[3];
            Assert.True(Comb.Allowed);
            // Assert.Same shows the reopened combination points at the reopened row objects
            // themselves, not at separate copies.
            Assert.Same(Host.Doc.GetTable(TableEnum.kProfs)[1], Comb.Profile);
            Assert.Same(Host.Doc.GetTable(TableEnum.kMats)[1], Comb.Material);
            Assert.Equal(2, Host.Grid.RowCount);
        }
        File.Delete(Path);
    }

    [Fact]
    public void AFileThatIsNoCatalogueIsRefused()
    {
        string Path = System.IO.Path.GetTempFileName();
        File.WriteAllText(Path, "not a catalogue, just text");
        // Plain text must make ReadDocument throw; any exception type is accepted.
        Assert.ThrowsAny<Exception>(() => BradetoHost.ReadDocument(Path));

        // An object of a type no catalogue holds is refused before it is made
        using (FileStream Stream = File.Create(Path))
        {
            // The object is written after a leading int, so the SerializationException asserted
            // below comes from reading the object itself.
            new BinaryWriter(Stream).Write(300);
            new BinaryFormatter().Serialize(Stream, new Foreign());
        }
        Assert.Throws<SerializationException>(() => BradetoHost.ReadDocument(Path));
        // OnDeserialized never ran, so no Foreign instance was completed before the read failed.
        Assert.False(Foreign.bMade);
        File.Delete(Path);
    }

    /// <summary>
    /// A serializable type that no catalogue contains; its static flag records whether
    /// deserialization ever finished building an instance.
    /// </summary>
    [Serializable]
    class Foreign
    {
        public static bool bMade;

        [OnDeserialized]
        void Made(StreamingContext Context) { bMade = true; }
    }
}
