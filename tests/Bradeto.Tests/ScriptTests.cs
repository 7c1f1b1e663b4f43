/*
 * Tests user scripts of a custom catalogue. The Validate, Autofill, Contours and UserData scripts
 * are set together, compiled, and then run by validation, autocomplete and the sketch.
 * SectionsWithMass builds a document with Mass and Total double columns and one row per mass
 * string. CompileScripts returns an empty string on success and the compiler's messages otherwise.
 * The tests show that scripts run only after a good compile still matching the current columns,
 * and that scripts and compiler options survive a reopen.
 */
using System.Collections.Generic;
using System.Linq;
using Bradeto;
using Xunit;

public class ScriptTests
{
    static BradetoHost SectionsWithMass(params string[] Masses)
    {
        BradetoHost Host = EditingTests.NewHost(0);
        Host.InsertColumn("Mass", "", ColumnEnum.kDouble, 1, null);
        Host.InsertColumn("Total", "", ColumnEnum.kDouble, 2, null);
        for (int i = 0; i < Masses.Length; i++)
        {
            // Each row is added through Host.Change under the name "New line", and its Mass is
            // typed as text.
            Host.Change("New line", Host.Handler.NewLine);
            CustomCatalogueTests.Type(Host, i, "Mass", Masses[i]);
        }
        return Host;
    }

    static string[] Scripts(string Validate, string Autofill = "", string Contours = "", string UserData = "")
    {
        // Positional order Validate, Autofill, Contours, UserData, as SetScripts takes them;
        // unused scripts stay empty.
        return new[] { Validate, Autofill, Contours, UserData };
    }

    [Fact]
    public unsafe void ScriptsValidateAutofillAndSketchTheChosenRows()
    {
        using (BradetoHost Host = SectionsWithMass("12.5", "-1"))
        {
            // UserData defines Twice, which Autofill calls: 12.5 becomes 25 and −1 becomes −2; in
            // Contours, ':' separates statements on a line, giving four points.
            Host.SetScripts(Scripts("If Mass <= 0 Then AddError(\"Mass\", \"Mass must be positive\")",
                "Total = Twice(Mass)",
                "AddPoint(0, 0) : AddPoint(10, 0) : AddPoint(10, 20)\nAddPoint(0, 20)",
                "Function Twice(X As Double) As Double\n  Return X * 2\nEnd Function"));
            Assert.Equal("", Host.CompileScripts());
            EditingTests.Select(Host, "Mass", 0, 1);
            Host.Handler.ValidateSelectedRows();
            Assert.Equal("", Host.Grid["Mass", 0].ErrorText);
            // Only the row with Mass −1 is flagged; the script's message gets the trailing "\n".
            Assert.Equal("Mass must be positive\n", Host.Grid["Mass", 1].ErrorText);
            Host.Change("Autocomplete", Host.Handler.AutoCompleteSelectedRows);
            Assert.Equal(new object[] { 25.0, -2.0 }, new[] { Host.Grid["Total", 0].Value, Host.Grid["Total", 1].Value });

            List<List<BradetoPoint>> Sketch = Host.Doc.GetSketch(Host.Doc.GetTable(TableEnum.kProfs)[0]);
            Assert.Equal(new[] { "0 0", "10 0", "10 20", "0 20" }, Sketch.Single().Select(p => p.x + " " + p.y));
            double Xn, Yn, Xp, Yp;
            // The sketch's bounds cover x 0 to 10 and y 0 to 20.
            Host.Doc.GetSketchMaxRect(&Xn, &Yn, &Xp, &Yp);
            Assert.Equal(new[] { 0.0, 0, 10, 20 }, new[] { Xn, Yn, Xp, Yp });
        }
    }

    [Fact]
    public void ScriptRules()
    {
        using (BradetoHost Host = SectionsWithMass("0"))
        {
            List<BradetoDbBase.Error> Errs = new List<BradetoDbBase.Error>();
            // Nothing runs before a good compile, nor after one that failed
            Host.Doc.Validate(TableEnum.kProfs, 0, Errs);
            Host.SetScripts(Scripts("If Mass <= 0 Then\n  AddEror(\"Mass\", \"x\")\nEnd If"));
            string Compiled = Host.CompileScripts();
            Assert.StartsWith("Validate(2): 'AddEror' is not declared", Compiled);
            Host.Doc.Validate(TableEnum.kProfs, 0, Errs);
            // One Str(500) error with no field from the validate before any compile, and one more
            // after the failed compile.
            Assert.Equal(new[] { Module1.Str(500), Module1.Str(500) }, Errs.Select(e => e.Text));
            Assert.All(Errs, e => Assert.Null(e.Field));

            // A missing script does nothing; an error on another table's column marks the row;
            // a script that throws says so, the Contours script in the sketch window; changed columns
            // need a new compile
            Host.SetScripts(Scripts("AddError(\"Total\", Table)\nIf Mass = 0 Then Throw New Exception(\"zero\")", "", "Dim a(2)\nAddPoint(a(5), 0)"));
            Assert.Equal("", Host.CompileScripts());
            Host.Grid.CurrentCell = Host.Grid["Mass", 0];
            GeometryTests.Menu(Host, "&View", "&Sketch");
            SketchView View = Host.OwnedForms.OfType<SketchView>().Single();
            Assert.StartsWith("The Contours script stopped: ", View.Message);
            Assert.Empty(View.Contours);
            Host.Handler.AutoCompleteSelectedRows();
            Errs.Clear();
            Host.Doc.Validate(TableEnum.kProfs, 0, Errs);
            // On sections the error lands on Total with "Sections"; the throw adds a field-less
            // "stopped" message.
            Assert.Equal(new[] { "Total: Sections", ": The Validate script stopped: zero" }, Errs.Select(e => e.Field + ": " + e.Text));
            EditingTests.Show(Host, TableEnum.kMats);
            Host.Change("New line", Host.Handler.NewLine);
            Errs.Clear();
            Host.Doc.Validate(TableEnum.kMats, 0, Errs);
            // On grades the Total error has no field and only marks the row, with "Grades" as its
            // text.
            Assert.Equal(new[] { ": Grades", ": The Validate script stopped: zero" }, Errs.Select(e => e.Field + ": " + e.Text));
            Host.InsertColumn("Norm", "", ColumnEnum.kString, 1, null);
            Errs.Clear();
            Host.Doc.Validate(TableEnum.kMats, 0, Errs);
            // Adding a column after the compile stops the scripts, leaving only Str(500) until
            // they are compiled again.
            Assert.Equal(Module1.Str(500), Errs.Single().Text);

            // A compiler that writes no assembly (C# knows no VB options) fails the compile, even after
            // a good one, and nothing runs
            Assert.Equal("", Host.CompileScripts());
            ((BradetoDbCust)Host.Doc).SetScriptOptions(new[] { "CSharp", "System.dll", "/optionexplicit-" });
            Assert.StartsWith("Compiler failed to produce the assembly", Host.CompileScripts());
            Errs.Clear();
            Host.Doc.Validate(TableEnum.kMats, 0, Errs);
            Assert.Equal(Module1.Str(500), Errs.Single().Text);

            // Scripts and their options are kept with the document
            ((BradetoDbCust)Host.Doc).SetScriptOptions(new[] { "VB", "System.dll, System.Xml.dll", "/optionstrict+" });
            // Reopen round-trips the document, and both options and script text come back
            // unchanged.
            CustomCatalogueTests.Reopen(Host);
            Assert.Equal(new[] { "VB", "System.dll, System.Xml.dll", "/optionstrict+" }, ((BradetoDbCust)Host.Doc).GetScriptOptions());
            Assert.StartsWith("AddError(\"Total\", Table)", Host.Doc.GetScript(ScriptEnum.kValidate));
        }
    }
}
