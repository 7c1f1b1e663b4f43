/*
 * Checks the outlines drawn for a section. Each test builds a host with GeometryTests.Make and
 * reads the contours of one profile row through Doc.GetSketch. It then measures them with the
 * bounding-box, shoelace-area and point-lookup helpers. The sketch view test also follows the
 * grid's current cell and its edits, and pumps messages so the view can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Bradeto;
using Xunit;

public class SketchTests
{
    /// <summary>
    /// Returns every contour of profile row iRow, each as a point list. The default is the first
    /// row.
    /// </summary>
    static List<List<BradetoPoint>> Sketch(BradetoHost Host, int iRow = 0)
    {
        return Host.Doc.GetSketch(Host.Doc.GetTable(TableEnum.kProfs)[iRow]);
    }

    /// <summary>
    /// Extent along x. Max and Min throw on an empty path, so callers must pass a contour that has
    /// points.
    /// </summary>
    static double Width(List<BradetoPoint> Path) { return Path.Max(p => p.x) - Path.Min(p => p.x); }

    static double Height(List<BradetoPoint> Path) { return Path.Max(p => p.y) - Path.Min(p => p.y); }

    /// <summary>
    /// Shoelace formula. The modulo wraps the last point back to the first, and Abs makes the
    /// result independent of winding direction. For example, the square (0,0),(10,0),(10,10),(0,10)
    /// gives terms 0+100+100+0, so 200/2 = 100.
    /// </summary>
    static double Area(List<BradetoPoint> Path)
    {
        double a = 0;
        for (int i = 0; i < Path.Count; i++)
            a += Path[i].x * Path[(i + 1) % Path.Count].y - Path[(i + 1) % Path.Count].x * Path[i].y;
        return Math.Abs(a / 2);
    }

    /// <summary>
    /// True when some point matches both coordinates within 1e-6. This absorbs rounding in computed
    /// fillet points.
    /// </summary>
    static bool Has(List<BradetoPoint> Path, double x, double y)
    {
        return Path.Any(p => Math.Abs(p.x - x) < 1e-6 && Math.Abs(p.y - y) < 1e-6);
    }

    [Fact]
    public void SketchViewShowsTheCurrentSectionAndFollowsItsEdits()
    {
        using (BradetoHost Host = GeometryTests.Make(300, "H", 200, "Bf", 100, "Tw", 5.6, "Tf", 8.5, "R", 12))
        {
            GeometryTests.Type(Host);
            // The view shows the current row, so the current cell is placed on row 0 before the
            // view opens.
            Host.Grid.CurrentCell = Host.Grid.Rows[0].Cells["H"];
            GeometryTests.Menu(Host, "&View", "&Sketch");
            // Single fails unless the menu opened exactly one sketch view owned by the host.
            SketchView View = Host.OwnedForms.OfType<SketchView>().Single();
            Assert.Equal(200, Height(View.Contours.Single()), 6);

            Host.Grid.Rows[0].Cells["H"].Value = 300.0;
            // Pumps messages so the cell edit reaches the open view before its contours are read.
            Application.DoEvents();
            Assert.Equal(300, Height(View.Contours.Single()), 6);

            // Moving to row 1 must clear the view. This shows it tracks the current row rather
            // than always drawing row 0.
            Host.Grid.CurrentCell = Host.Grid.Rows[1].Cells["H"];
            Application.DoEvents();
            Assert.Empty(View.Contours);
        }
    }

    [Fact]
    public unsafe void OpenSectionsAreOneContourWithFilletsWhoseAreaIsAutocompletes()
    {
        using (BradetoHost Host = GeometryTests.Make(300, "H", 200, "Bf", 100, "Tw", 5.6, "Tf", 8.5, "R", 12))
        {
            // An open section is one contour, so Single fails if the flanges or the web were drawn
            // separately.
            List<BradetoPoint> I = Sketch(Host).Single();
            Assert.Equal(100, Width(I), 6);
            Assert.Equal(200, Height(I), 6);
            // Double symmetry: each point's mirror across the y axis and across the x axis must
            // also lie on the outline.
            Assert.All(I, p => Assert.True(Has(I, -p.x, p.y) && Has(I, p.x, -p.y)));
            double x0, y0, x1, y1;
            // The method takes pointers to its four outputs, hence the unsafe context. The
            // expected rectangle is centred on the origin: half of width 100 and height 200.
            Host.Doc.GetSketchMaxRect(&x0, &y0, &x1, &y1);
            Assert.Equal(new[] { -50.0, -100, 50, 100 }, new[] { x0, y0, x1, y1 });
        }
        using (BradetoHost Host = GeometryTests.Make(100, "Bf", 100, "Tf", 10, "R", 12, "Rbf", 4))
        {
            List<BradetoPoint> L = Sketch(Host).Single();
            // Three corners of a 100 by 100 box, leaving the legs along the bottom and left edges.
            Assert.True(Has(L, -50, -50) && Has(L, 50, -50) && Has(L, -50, 50));
            Host.Doc.AutocompleteProf(0);
            // The autocompleted A is scaled by 100 and must match the shoelace area of the drawn
            // outline within 1%.
            double A = (double)Host.Grid.Rows[0].Cells["A"].Value * 100;
            Assert.InRange(Area(L), A * 0.99, A * 1.01);
        }
    }

    [Fact]
    public void PipesAndTubesHaveAnInnerContour()
    {
        using (BradetoHost Host = GeometryTests.Make(700, "Height", 100, "Tw", 5))
        {
            List<List<BradetoPoint>> C = Sketch(Host);
            // An outer circle and an inner circle.
            Assert.Equal(2, C.Count);
            // Outer radius 50 = Height 100 / 2, and inner radius 45 = 50 - Tw 5.
            Assert.All(C[0], p => Assert.Equal(50, Math.Sqrt(p.x * p.x + p.y * p.y), 6));
            Assert.All(C[1], p => Assert.Equal(45, Math.Sqrt(p.x * p.x + p.y * p.y), 6));
        }
    }

    [Fact]
    public void SolidSectionsAreOneContourAndARowWithoutDimensionsNone()
    {
        using (BradetoHost Host = GeometryTests.Make(1200, "H", 20))
        {
            GeometryTests.Type(Host);
            // A solid section of H 20 draws as one contour of area 20 × 20 = 400. Row 1 has no
            // dimensions, so it yields an empty list.
            Assert.Equal(400, Area(Sketch(Host).Single()), 6);
            Assert.Empty(Sketch(Host, 1));
        }
    }

    [Fact]
    public void ARopeIsACoreAndSixStrands()
    {
        using (BradetoHost Host = GeometryTests.Make(1300, "Height", 30))
        {
            List<List<BradetoPoint>> C = Sketch(Host);
            // Seven contours, and each is 10 wide, a third of the 30 overall.
            Assert.Equal(7, C.Count);
            Assert.All(C, c => Assert.Equal(10, Width(c), 1));
            // The overall width spans all contours, so three 10-wide contours must line up across
            // the 30.
            Assert.Equal(30, C.Max(c => c.Max(p => p.x)) - C.Min(c => c.Min(p => p.x)), 1);
        }
    }
}
