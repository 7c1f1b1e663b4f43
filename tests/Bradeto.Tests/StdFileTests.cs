/*
 * Round-trips documents through standard files. Fill puts distinct values in every writable number
 * and text column, and Values snapshots them. The tests export the document, replace it with a new
 * document of another kind and import the file. The snapshot must come back and the combinations
 * must point at the imported rows. Refused imports and exports must show a message box, which
 * ShowsMessage closes from a timer, and must leave Host.Doc as the same object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class StdFileTests
{
    /// <summary>
    /// One table order shared by Fill and Values, so the two snapshots line up entry by entry.
    /// </summary>
    static readonly TableEnum[] s_Tables = { TableEnum.kProfs, TableEnum.kMats, TableEnum.kCombs };

    /// <summary>
    /// Fills every number and text column of every row with distinct values.
    /// </summary>
    static void Fill(BradetoDbBase Db)
    {
        // Val grows at every write, so each column gets a new value. Text gets the property name
        // plus a number, and numbers step by 1.37 before conversion, so a short column gets the
        // rounded value.
        double Val = 1;
        foreach (TableEnum T in s_Tables)
            foreach (object Row in Db.GetTable(T))
                foreach (PropertyInfo P in Db.GetRowType(T).GetProperties())
                    if (P.CanWrite && (P.PropertyType == typeof(double) || P.PropertyType == typeof(short) || P.PropertyType == typeof(string)))
                        P.SetValue(Row, P.PropertyType == typeof(string) ? P.Name + (Val += 1) : Convert.ChangeType(Val += 1.37, P.PropertyType));
    }

    /// <summary>
    /// Every column of every row, by name; a combination's section and grade by their names.
    /// </summary>
    static List<object> Values(BradetoDbBase Db)
    {
        // Alternates property name and value. AssertSame relies on this to name the column in its
        // failure message.
        List<object> Vals = new List<object>();
        foreach (TableEnum T in s_Tables)
            foreach (object Row in Db.GetTable(T))
                foreach (PropertyInfo P in Db.GetRowType(T).GetProperties())
                {
                    object Val = P.GetValue(Row);
                    Vals.Add(P.Name);
                    // Imported sections and grades are new objects, so they are compared by their
                    // text.
                    Vals.Add(Val is BradetoProfileBase || Val is BradetoMaterialBase ? Val.ToString() : Val);
                }
        return Vals;
    }

    /// <summary>
    /// Equal values, numbers to float precision.
    /// </summary>
    static void AssertSame(List<object> Expected, List<object> Actual)
    {
        // The counts are checked first so that the loop cannot index past Actual. A zero double
        // must match exactly, because the relative tolerance is then zero.
        Assert.Equal(Expected.Count, Actual.Count);
        for (int i = 0; i < Expected.Count; i++)
            if (Expected[i] is double)
                Assert.True(Math.Abs((double)Expected[i] - (double)Actual[i]) <= 1e-6 * Math.Abs((double)Expected[i]), Expected[i - 1] + ": " + Expected[i] + " != " + Actual[i]);
            else
                Assert.Equal(Expected[i], Actual[i]);
    }

    /// <summary>
    /// Runs Act and closes the message box it shows; true when one showed.
    /// </summary>
    static bool ShowsMessage(Action Act)
    {
        bool bShown = false;
        // A WinForms timer fires only while messages are pumped. During Act that happens inside a
        // modal box's loop, so the tick can close the box and let Act return.
        using (Timer Closer = new Timer { Interval = 20 })
        {
            Closer.Tick += delegate
            {
                Form Box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (Box != null)
                {
                    bShown = true;
                    Box.Close();
                }
            };
            Closer.Start();
            Act();
        }
        // True only if a box was found while Act ran. Leaving the using block disposes the timer.
        return bShown;
    }

    static string NewDir()
    {
        // A fresh folder per test, named by a Guid and deleted at the end.
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "stdfile-" + Guid.NewGuid())).FullName;
    }

    [Fact]
    public void ChannelCatalogueComesBackFromItsStandardFile()
    {
        string Dir = NewDir(), File1 = Path.Combine(Dir, "channels.std");
        using (BradetoHost Host = new BradetoHost(new string[0]))
        {
            Host.NewDocument(400);
            Host.Doc.AddRows(TableEnum.kProfs, 3);
            Host.Doc.AddRows(TableEnum.kMats, 2);
            Fill(Host.Doc);
            var Combs = Host.Doc.GetTable(TableEnum.kCombs).Cast<BradetoCombination>().ToList();
            // 3 profiles × 2 materials = 6 combinations.
            Assert.Equal(6, Combs.Count);
            Combs.ForEach(c => c.Allowed = c != Combs[1]);
            Combs[2].Cost = 12.5;
            List<object> Before = Values(Host.Doc);

            Host.ExportStdFile(File1);
            // The new document is of a different kind, so the title and the material row type must
            // come from the file.
            Host.NewDocument(100);
            Host.ImportStdFile(File1);

            Assert.Equal("Bradeto - Channels", Host.Text);
            Assert.Equal(typeof(BradetoSteelT4), Host.Doc.GetRowType(TableEnum.kMats));
            AssertSame(Before, Values(Host.Doc));
            Combs = Host.Doc.GetTable(TableEnum.kCombs).Cast<BradetoCombination>().ToList();
            Assert.False(Combs[1].Allowed);
            Assert.Equal(12.5, Combs[2].Cost);
            // Combinations must reference the imported rows themselves, not copies. Index 1 pairs
            // profile 0 with material 1.
            Assert.Same(Host.Doc.GetTable(TableEnum.kProfs)[0], Combs[0].m_Prof);
            Assert.Same(Host.Doc.GetTable(TableEnum.kMats)[1], Combs[1].m_Mat);
        }
        Directory.Delete(Dir, true);
    }

    /// <summary>
    /// Each kind reads its own record layout: a rope's combinations have forces and no allowed
    /// flag, its grades no ranges; another kind keeps the grades' range count.
    /// </summary>
    [Theory]
    [InlineData(1300, 0, "Bradeto - Ropes")]
    [InlineData(700, 1, "Bradeto - Pipes")]
    public void KindAndRangeCountComeFromTheFile(int iKind, int iRanges, string Title)
    {
        string Dir = NewDir(), File1 = Path.Combine(Dir, "kind.std");
        using (BradetoHost Host = new BradetoHost(new string[0]))
        {
            Host.NewDocument(iKind);
            // Only the pipe case sets a range count. The rope case keeps 0.
            if (iRanges > 0)
                Host.SetSteelRanges(iRanges);
            Host.Doc.AddRows(TableEnum.kProfs, 2);
            Host.Doc.AddRows(TableEnum.kMats, 2);
            Fill(Host.Doc);
            List<object> Before = Values(Host.Doc);
            Type MatType = Host.Doc.GetRowType(TableEnum.kMats);

            Host.ExportStdFile(File1);
            Host.NewDocument(400);
            Host.ImportStdFile(File1);

            Assert.Equal(Title, Host.Text);
            Assert.Equal(MatType, Host.Doc.GetRowType(TableEnum.kMats));
            AssertSame(Before, Values(Host.Doc));
        }
        Directory.Delete(Dir, true);
    }

    [Fact]
    public void RefusedFilesShowAMessageAndChangeNothing()
    {
        string Dir = NewDir();
        using (BradetoHost Host = new BradetoHost(new string[0]))
        {
            Host.NewDocument(400);
            Host.ExportStdFile(Path.Combine(Dir, "channels.std"));
            byte[] Bytes = File.ReadAllBytes(Path.Combine(Dir, "channels.std"));
            // Writes a zero int at byte offset 8 of a valid export, giving the file that must be
            // refused.
            BitConverter.GetBytes(0).CopyTo(Bytes, 8);
            File.WriteAllBytes(Path.Combine(Dir, "custom-kind.std"), Bytes);
            Host.SaveDocument(Path.Combine(Dir, "document.brd"));
            BradetoDbBase Shown = Host.Doc;
            // A missing file, a saved document and the altered export are each refused, with Doc
            // left as the same instance.
            foreach (string Name in new[] { "missing.std", "document.brd", "custom-kind.std" })
            {
                Assert.True(ShowsMessage(() => Host.ImportStdFile(Path.Combine(Dir, Name))), Name);
                Assert.Same(Shown, Host.Doc);
            }

            // A custom catalogue, which no standard file can hold, is refused.
            Host.Doc = BradetoDbBase.CreateNew(0, true);
            Assert.True(ShowsMessage(() => Host.ExportStdFile(Path.Combine(Dir, "custom.std"))));
            // The refused export must not leave a file behind.
            Assert.False(File.Exists(Path.Combine(Dir, "custom.std")));
        }
        Directory.Delete(Dir, true);
    }
}
