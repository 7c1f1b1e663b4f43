/*
 * Checks the computed section properties and the validation rules of standard catalogues. Each
 * test types dimensions into a new row, runs Autocomplete or Validate, and compares results.
 * Hand-computed expected values appear inline as formulas. Worked examples show dimensions entered
 * in millimetres and areas read in square centimetres: a 200 × 100 box with 5 mm walls gives 200 −
 * 19·9 = 29.00. Near compares with a relative tolerance, and Errors and Fields read what Validate
 * reports for one row of the table being shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class GeometryTests
{
    /// <summary>
    /// A new catalogue of the kind with a row typed into the table shown, cell by cell, in the
    /// units of the headers.
    /// </summary>
    internal static BradetoHost Make(int iKind, params object[] Cells)
    {
        BradetoHost Host = new BradetoHost(new string[0]);
        Host.NewDocument(iKind);
        Type(Host, Cells);
        return Host;
    }

    /// <summary>
    /// Cells alternates column name and value, so its length must be even; each value is converted
    /// to double. The new row is appended to the table the handler currently shows, and its first
    /// cell is made current.
    /// </summary>
    internal static void Type(BradetoHost Host, params object[] Cells)
    {
        Host.Doc.AddRows(Host.Handler.eMode, 1);
        DataGridViewRow Row = Host.Grid.Rows[Host.Grid.RowCount - 1];
        for (int i = 0; i < Cells.Length; i += 2)
            Row.Cells[(string)Cells[i]].Value = Convert.ToDouble(Cells[i + 1]);
        Host.Grid.CurrentCell = Row.Cells[0];
    }

    /// <summary>
    /// Matches menu texts exactly, '&amp;' mnemonics included, unlike DocumentTests.Menu; Single
    /// throws if no item or several items match.
    /// </summary>
    internal static void Menu(BradetoHost Host, string Top, string Item)
    {
        ToolStripMenuItem Menu = Host.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == Top);
        Menu.DropDownItems.OfType<ToolStripMenuItem>().Single(m => m.Text == Item).PerformClick();
    }

    static double Val(BradetoHost Host, string Col, int iRow = 0)
    {
        return (double)Host.Grid.Rows[iRow].Cells[Col].Value;
    }

    /// <summary>
    /// The band is Expected ± |Expected|·Tol, 1 % by default, e.g. 19.24 accepts 19.048 to 19.432;
    /// an Expected of 0 leaves a zero-width band.
    /// </summary>
    static void Near(double Expected, double Actual, double Tol = 0.01)
    {
        Assert.InRange(Actual, Expected - Math.Abs(Expected) * Tol, Expected + Math.Abs(Expected) * Tol);
    }

    static List<BradetoDbBase.Error> Errors(BradetoHost Host, int iRow = 0)
    {
        List<BradetoDbBase.Error> Errs = new List<BradetoDbBase.Error>();
        // Validate adds to the list the errors of row iRow in the table currently shown.
        Host.Doc.Validate(Host.Handler.eMode, iRow, Errs);
        return Errs;
    }

    static string Fields(BradetoHost Host, int iRow = 0)
    {
        // Error fields joined by spaces in reported order, e.g. "R Tf".
        return string.Join(" ", Errors(Host, iRow).Select(e => e.Field));
    }

    [Fact]
    public void AutocompleteFillsTheSelectedRowFromItsDimensionsAndAnEditedRowInAutoMode()
    {
        using (BradetoHost Host = Make(100, "Bf", 100, "Tf", 10, "R", 12, "Rbf", 4))
        {
            // Selecting one cell is enough for Autocomplete to fill the whole row; the entered Bf
            // is left at 100.
            Host.Grid.Rows[0].Cells["Bf"].Selected = true;
            Menu(Host, "&Table", "&Autocomplete");
            Near(19.24, Val(Host, "A"));
            Near(179.5, Val(Host, "I"));
            Near(74.3, Val(Host, "Iv"));
            Near(28.3, Val(Host, "Zo"));
            Near(0.148, Val(Host, "Wt"));
            Assert.Equal(100, Val(Host, "Bf"));

            // In auto mode, editing Tf to 8 recomputes A at once, from about 19.24 to about 15.6.
            Host.Doc.bAutoCompleteMode = true;
            Host.Grid.Rows[0].Cells["Tf"].Value = 8.0;
            Near(15.6, Val(Host, "A"));
        }
    }

    [Fact]
    public void ValidateMarksTheErrorsOfTheSelectedRowsAndClearsThemWhenFixed()
    {
        using (BradetoHost Host = Make(300, "H", 200, "Bf", 100, "Tw", 5.6, "Tf", 0))
        {
            Host.Grid.Rows[0].Selected = true;
            Menu(Host, "&Table", "&Validate");
            // Each message in a cell's ErrorText ends with "\n"; the valid H cell stays empty.
            Assert.Equal("Must be greater than zero.\n", Host.Grid.Rows[0].Cells["Tf"].ErrorText);
            Assert.Equal("", Host.Grid.Rows[0].Cells["H"].ErrorText);

            Host.SetSteelRanges(1);
            Host.Handler.SetMode(TableEnum.kMats);
            // Tmin1 20 is above Tmax1 10, so both cells are marked.
            Type(Host, "Tmin1", 20, "Tmax1", 10, "Ry1", 240, "Ru1", 360, "Ryn1", 245, "Run1", 370);
            DataGridViewRow Row = Host.Grid.Rows[0];
            Row.Selected = true;
            Menu(Host, "&Table", "&Validate");
            Assert.Equal(new[] { "Tmin1", "Tmax1" }, Row.Cells.Cast<DataGridViewCell>().Where(c => c.ErrorText != "").Select(c => c.OwningColumn.Name));
            Assert.Contains(Module1.Str(186), Row.ErrorText);

            // Raising Tmax1 to 30 and validating again clears every cell error and the row error.
            Row.Cells["Tmax1"].Value = 30.0;
            Menu(Host, "&Table", "&Validate");
            Assert.True(Row.Cells.Cast<DataGridViewCell>().All(c => c.ErrorText == ""));
            Assert.Equal("", Row.ErrorText);
        }
    }

    [Fact]
    public void ValidationOptionsSetTheToleranceAndWhichPropertiesAreCompared()
    {
        using (BradetoHost Host = Make(1100, "H", 20))
        {
            Host.Doc.AutocompleteProf(0);
            // Autocomplete gives A as about 3.1416; 2 % above that exceeds the default 1 %
            // tolerance, and the message quotes both numbers.
            Host.Grid.Rows[0].Cells["A"].Value = Val(Host, "A") * 1.02;
            Assert.Equal("Differs from the computed value 3.1416 by more than 1 %.", Errors(Host).Single().Text);

            BradetoValidationDlg Dlg = ((BradetoDbStdBase)Host.Doc).ValidationOptions;
            // The options dialog is modal, so the menu click blocks; a 10 ms timer fires inside
            // the dialog's message loop, disposes itself so it runs once, applies the change and
            // presses OK.
            Action<Action> Set = delegate (Action Change)
            {
                Timer Click = new Timer { Interval = 10 };
                Click.Tick += delegate { Click.Dispose(); Change(); Dlg.m_Ok.PerformClick(); };
                Click.Start();
                Menu(Host, "&Table", "Validation &options...");
            };
            // A tolerance typed over the field's text, as the keyboard puts it, each time.
            Action<string> Typed = delegate (string Text) { Dlg.m_Tol.Controls.OfType<TextBox>().Single().Text = Text; };
            // At 5 % tolerance the 2 % deviation passes.
            Set(delegate { Typed("5"); });
            Assert.Empty(Errors(Host));
            // With the tolerance back at 1 % but A listed in m_Except, A is no longer compared, so
            // there is still no error.
            Set(delegate { Typed("1"); Dlg.m_Check[2].Checked = true; Dlg.m_Except.Text = "Z, A"; });
            Assert.Equal(1, Dlg.fTolerance);
            Assert.True(Dlg.m_Except.Enabled && !Dlg.m_Only.Enabled);
            Assert.Empty(Errors(Host));
            // m_Only set to lowercase "a" still selects column A, and the 2 % deviation on A is
            // reported again.
            Set(delegate { Dlg.m_Check[1].Checked = true; Dlg.m_Only.Text = "a"; });
            Assert.Equal("A", Fields(Host));
        }
    }

    [Fact]
    public void OpenSectionsGetPrincipalAndPlasticPropertiesAndThinWalledConstants()
    {
        // Unequal angle 100 x 63 x 8 of GOST 8510.
        using (BradetoHost Host = Make(200, "H", 100, "Bf", 63, "Tw", 8, "Tf", 8, "R", 10, "Rbf", 3.3))
        {
            Host.Doc.AutocompleteProf(0);
            Near(126.96, Val(Host, "Ix"));
            Near(39.21, Val(Host, "Iy"));
            Near(23.38, Val(Host, "Iv"));
            Near(15.0, Val(Host, "Xo"));
            Near(33.2, Val(Host, "Yo"));
            Near(0.391, Val(Host, "tgA"));
        }
        // A tee whose plastic axis lies in the flange, and an I-beam, both without fillets.
        using (BradetoHost Host = Make(600, "Height", 100, "Bf", 200, "Tw", 8, "Tf", 12))
        {
            Host.Doc.AutocompleteProf(0);
            Near(41.78, Val(Host, "Zx"), 0.001);
            // Sum of b·t³/3 in centimetres: flange 20 × 1.2, plus web 10 − 1.2 = 8.8 high and 0.8
            // thick.
            Near((20 * 1.2 * 1.2 * 1.2 + 8.8 * 0.8 * 0.8 * 0.8) / 3, Val(Host, "TorsionalConstant"), 0.05);
        }
        using (BradetoHost Host = Make(300, "H", 200, "Bf", 100, "Tw", 10, "Tf", 10))
        {
            Host.Doc.AutocompleteProf(0);
            Near(271, Val(Host, "Zx"), 0.001);
            // Iy of the flanges, 2·1·10³/12, times h0²/4 with h0 = 20 − 1 = 19 cm, gives
            // 1000·19²/24 ≈ 15041.
            Near(1 * 1000 * 19 * 19 / 24.0, Val(Host, "Cw"), 0.001);
            // Two heights, four flange half-widths and two flange edges less the web: 400 + 400 −
            // 20 = 760 mm.
            Near(2 * 200 + 4 * 100 - 2 * 10, Val(Host, "Per"), 0.001);
        }
    }

    [Fact]
    public void ClosedSectionsTakeTheirHoleAndTorsionOfTheClosedWall()
    {
        using (BradetoHost Host = Make(900, "Height", 200, "FlangeWidth", 100, "WebThickness", 5, "FlangeThickness", 5))
        {
            Host.Doc.AutocompleteProf(0);
            Near(29.00, Val(Host, "Area"), 0.001);
            Near(1522.4, Val(Host, "MomentOfInertiaX"), 0.001);
        }
        using (BradetoHost Host = Make(800, "Height", 100, "WallThickness", 4, "Radius", 8))
        {
            Host.Doc.AutocompleteProf(0);
            // Square tube 10 × 10 less 9.2 × 9.2 = 15.36 cm², minus the four rounded corners, (4 −
            // π)·(0.8² − 0.4²).
            Near(15.36 - (4 - Math.PI) * (0.64 - 0.16), Val(Host, "Area"), 0.001);
            // 4·Am²·t over the midline length: Am = 91.851, t = 0.4, midline 4·9.6 = 38.4 less the
            // corner correction (8 − 2π) at midline radius 0.6.
            Near(4 * 91.851 * 91.851 * 0.4 / (38.4 - (8 - 2 * Math.PI) * 0.6), Val(Host, "TorsionalConstant"), 0.001);
            // Perimeter is compared after dividing by 10, so it is stored in millimetres against
            // this centimetre formula.
            Near(4 * 10 - 4 * (2 - Math.PI / 2) * 0.8, Val(Host, "Perimeter") / 10, 0.001);
        }
        using (BradetoHost Host = Make(700, "Height", 100, "Tw", 5))
        {
            Host.Doc.AutocompleteProf(0);
            // π(D⁴ − d⁴)/32 with D = 10 and d = 10 − 2·0.5 = 9 cm.
            Near(Math.PI * (10000 - 6561) / 32, Val(Host, "TorsionalConstant"), 0.001);
        }
    }

    [Fact]
    public void SolidSectionsAreComputedAndARopeKeepsWhatWasEntered()
    {
        using (BradetoHost Host = Make(1100, "H", 20))
        {
            Host.Doc.AutocompleteProf(0);
            // A = π·1² ≈ 3.142 and I = π·2⁴/64 ≈ 0.785 for the 20 mm entry.
            Near(3.142, Val(Host, "A"), 0.001);
            Near(0.785, Val(Host, "I"), 0.001);
        }
        using (BradetoHost Host = Make(1200, "H", 20))
        {
            Host.Doc.AutocompleteProf(0);
            // 0.1406·a⁴ with a = 2 cm gives about 2.25.
            Near(0.1406 * 16, Val(Host, "J"));
        }
        using (BradetoHost Host = Make(1300, "Height", 20, "Area", 2))
        {
            Host.Doc.AutocompleteProf(0);
            // The entered Area of 2 is kept unchanged by Autocomplete and raises no error.
            Assert.Equal(2, Val(Host, "Area"));
            Assert.Empty(Errors(Host));
        }
    }

    [Fact]
    public void SectionRules()
    {
        using (BradetoHost Host = Make(300, "H", 200, "Bf", 100, "Tw", 5.6, "Tf", 100, "R", -1))
        {
            // Make added row 0; these two calls add rows 1 and 2 to the same table, and each row
            // below is validated separately.
            Type(Host, "H", 200, "Bf", 5, "Tw", 6, "Tf", 8, "R", 0);
            Type(Host, "H", 200, "Bf", 100, "Tw", 6, "Tf", 8, "R", 50);
            // Row 0 reports two messages, while its fields come out as "R Tf".
            Assert.Equal(new[] { Module1.Str(401), Module1.Str(402) }, Errors(Host, 0).Select(e => e.Text));
            Assert.Equal("R Tf", Fields(Host, 0));
            Assert.Equal("Tw", Fields(Host, 1));
            Assert.Equal(Module1.Str(403), Errors(Host, 1)[0].Text);
            Assert.Equal("R", Fields(Host, 2));
            Assert.Equal(Module1.Str(404), Errors(Host, 2)[0].Text);
        }
        using (BradetoHost Host = Make(1000, "Height", 200, "Bf", 75, "Thickness", 2, "Radius", 3, "Depth", 150))
        {
            Assert.Equal("Depth", Fields(Host));
            Assert.Equal(Module1.Str(405), Errors(Host)[0].Text);
        }
    }

    [Fact]
    public void GradeAndCombinationRules()
    {
        // Make with no cells adds one empty section row, so the grade row typed below yields one
        // combination.
        using (BradetoHost Host = Make(300))
        {
            Host.Handler.SetMode(TableEnum.kMats);
            // Tmin1 is zero, range 2 starts inside range 1, Ru2 is below Ry2, Ryn2 is zero; ranges 3
            // and 4 are not used.
            Type(Host, "Tmin1", 0, "Tmax1", 10, "Ry1", 240, "Ru1", 360, "Ryn1", 240, "Run1", 360,
                "Tmin2", 8, "Tmax2", 20, "Ry2", 240, "Ru2", 230, "Ryn2", 0, "Run2", 360);
            Assert.Equal("Tmin1 Tmin2 Ry2 Ru2 Ryn2", Fields(Host));
            // Message ids follow the field order above; Ry2 and Ru2 share the same message.
            Assert.Equal(new[] { 400, 408, 409, 409, 400 }.Select(Module1.Str), Errors(Host).Select(e => e.Text));

            Host.Handler.SetMode(TableEnum.kCombs);
            Host.Grid.Rows[0].Cells["Cost"].Value = -1.0;
            // A negative cost is reported on the Cost field of the combination row.
            Assert.Equal("Cost", Fields(Host));
        }
    }
}
