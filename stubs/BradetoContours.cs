// Stand-in for the contour generator of the maker's native catalogue library: the outline of a
// section from its dimensions in millimetres, arcs stepped as the native curves view steps them
// (Module1.ComputeCircleRadius, Module1.ComputeApproxAngStep).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Bradeto;

/// <summary>
/// Dimensions of a section in millimetres, as the contour generator takes them: height, width
/// (overall width for Z-sections), second width (lower flange of a Z-section), thickness of the
/// web or wall, of the flange, root or bend radius, flange edge radius, lips (upper, lower) and
/// the kind (BradetoProfEnum).
/// </summary>
[StructLayout(LayoutKind.Sequential), NativeCppClass]
internal struct BradetoProfDims
{
    public float db_h, db_w, db_w_n, db_s_w, db_s_f, db_r, db_r_1, db_t_0, db_t_1;
    public int db_type;
}

internal partial struct IBradetoReader2
{
    /// <summary>
    /// The closed contours of the section (the outer one first, then the inner one of a pipe or
    /// tube, or the strands of a rope), centred on the middle of their bounds, no chord further
    /// than fPrecision from its arc. None when a dimension the kind needs is not positive or the
    /// walls do not fit; radii too large for their edges are cut to fit.
    /// </summary>
    public unsafe List<List<BradetoPoint>> GetContours(BradetoProfDims* pDims, double fPrecision)
    {
        BradetoProfDims d = *pDims;
        double h = d.db_h, w = d.db_w, wn = d.db_w_n, tw = d.db_s_w, tf = d.db_s_f, R = d.db_r, r = d.db_r_1;
        double l0 = d.db_t_0, l1 = d.db_t_1, Ro = R + tw, xl = (w - tw) / 2, xr = (w + tw) / 2;
        List<List<BradetoPoint>> C = new List<List<BradetoPoint>>();
        bool bOpen = h > 0 && w > 0 && tw > 0 && tf > 0 && tw < w;
        switch ((BradetoProfEnum)d.db_type)
        {
            case BradetoProfEnum.sptI:
                if (bOpen && 2 * tf < h)
                    C.Add(Contour(fPrecision, 0, 0, 0, w, 0, 0, w, tf, r, xr, tf, R, xr, h - tf, R, w, h - tf, r,
                        w, h, 0, 0, h, 0, 0, h - tf, r, xl, h - tf, R, xl, tf, R, 0, tf, r));
                break;
            case BradetoProfEnum.Channel:
                if (bOpen && 2 * tf < h)
                    C.Add(Contour(fPrecision, 0, 0, 0, w, 0, 0, w, tf, r, tw, tf, R, tw, h - tf, R, w, h - tf, r, w, h, 0, 0, h, 0));
                break;
            case BradetoProfEnum.Tee:
                if (bOpen && tf < h)
                    C.Add(Contour(fPrecision, xl, 0, 0, xr, 0, 0, xr, h - tf, R, w, h - tf, r, w, h, 0, 0, h, 0, 0, h - tf, r, xl, h - tf, R));
                break;
            case BradetoProfEnum.sptLeq:
            case BradetoProfEnum.sptLun:
                if (bOpen && tf < h)
                    C.Add(Contour(fPrecision, 0, 0, 0, w, 0, 0, w, tf, r, tw, tf, R, tw, h, r, 0, h, 0));
                break;
            case BradetoProfEnum.spt_bsLight:
                if (h > 0 && tw > 0)
                    C.Add(Contour(fPrecision, 0, 0, 0, tw, 0, 0, tw, h, 0, 0, h, 0));
                break;
            case BradetoProfEnum.spt_RSquare:
                if (h > 0)
                    C.Add(Contour(fPrecision, 0, 0, 0, h, 0, 0, h, h, 0, 0, h, 0));
                break;
            case BradetoProfEnum.TubeSq:
            case BradetoProfEnum.TubeRc:
                if (h > 0 && w > 0 && tw > 0 && tf > 0 && 2 * tw < w && 2 * tf < h)
                {
                    double ri = Math.Max(R - Math.Max(tw, tf), 0);
                    C.Add(Contour(fPrecision, 0, 0, R, w, 0, R, w, h, R, 0, h, R));
                    C.Add(Contour(fPrecision, tw, tf, ri, tw, h - tf, ri, w - tw, h - tf, ri, w - tw, tf, ri));
                }
                break;
            case BradetoProfEnum.Pipe:
                if (h > 0 && tw > 0 && 2 * tw < h)
                {
                    C.Add(Ring(0, 0, h / 2, fPrecision));
                    C.Add(Ring(0, 0, h / 2 - tw, fPrecision));
                }
                break;
            case BradetoProfEnum.spt_RRound:
                if (h > 0)
                    C.Add(Ring(0, 0, h / 2, fPrecision));
                break;
            case BradetoProfEnum.Rope:
                // A core and six strands, each a third of the diameter.
                if (h > 0)
                    for (int i = -1; i < 6; i++)
                        C.Add(Ring(i < 0 ? 0 : h / 3 * Math.Cos(i * Math.PI / 3), i < 0 ? 0 : h / 3 * Math.Sin(i * Math.PI / 3), h / 6, fPrecision));
                break;
            case BradetoProfEnum.Clike:
                // Web on the left, lips of length l0 turned in; bends of inner radius R, outer R + t.
                if (h > 0 && w > 0 && tw > 0 && 2 * tw < h && 2 * tw < w && (l0 <= 0 || l0 > tw))
                    C.Add(l0 > 0
                        ? Contour(fPrecision, 0, 0, Ro, w, 0, Ro, w, l0, 0, w - tw, l0, 0, w - tw, tw, R, tw, tw, R, tw, h - tw, R,
                            w - tw, h - tw, R, w - tw, h - l0, 0, w, h - l0, 0, w, h, Ro, 0, h, Ro)
                        : Contour(fPrecision, 0, 0, Ro, w, 0, 0, w, tw, 0, tw, tw, R, tw, h - tw, R, w, h - tw, 0, w, h, 0, 0, h, Ro));
                break;
            case BradetoProfEnum.sptZ:
                // Lower flange wn to the left of the web's right face, upper flange to the right up
                // to the overall width w; the upper lip l0 turns down, the lower lip l1 up.
                if (h > 0 && w > wn && wn > tw && tw > 0 && 2 * tw < h && (l0 <= 0 || l0 > tw) && (l1 <= 0 || l1 > tw))
                {
                    List<double> V = new List<double> { 0, 0, l1 > 0 ? Ro : 0, wn, 0, Ro, wn, h - tw, R };
                    V.AddRange(l0 > 0 ? new double[] { w - tw, h - tw, R, w - tw, h - l0, 0, w, h - l0, 0, w, h, Ro }
                        : new double[] { w, h - tw, 0, w, h, 0 });
                    V.AddRange(new double[] { wn - tw, h, Ro, wn - tw, tw, R });
                    V.AddRange(l1 > 0 ? new double[] { tw, tw, R, tw, l1, 0, 0, l1, 0 } : new double[] { 0, tw, 0 });
                    C.Add(Contour(fPrecision, V.ToArray()));
                }
                break;
        }
        double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue;
        foreach (List<BradetoPoint> Path in C)
            foreach (BradetoPoint P in Path)
            {
                x0 = Math.Min(x0, P.x); x1 = Math.Max(x1, P.x);
                y0 = Math.Min(y0, P.y); y1 = Math.Max(y1, P.y);
            }
        foreach (List<BradetoPoint> Path in C)
            for (int i = 0; i < Path.Count; i++)
                Path[i] = Pt(Path[i].x - (x0 + x1) / 2, Path[i].y - (y0 + y1) / 2);
        return C;
    }

    static BradetoPoint Pt(double x, double y)
    {
        BradetoPoint P = new BradetoPoint();
        P.x = x;
        P.y = y;
        return P;
    }

    /// <summary>
    /// Angle step of an arc of radius R, in degrees, as the curves view steps it; never finer than
    /// a degree.
    /// </summary>
    static double ArcStep(double R, double fPrecision)
    {
        return Math.Max(Module1.ComputeApproxAngStep(R, fPrecision), 1.0);
    }

    static List<BradetoPoint> Ring(double x, double y, double r, double fPrecision)
    {
        List<BradetoPoint> Path = new List<BradetoPoint>();
        int n = (int)Math.Ceiling(360 / ArcStep(r, fPrecision));
        for (int i = 0; i < n; i++)
            Path.Add(Pt(x + r * Math.Cos(2 * Math.PI * i / n), y + r * Math.Sin(2 * Math.PI * i / n)));
        return Path;
    }

    /// <summary>
    /// A closed polygon from (x, y, radius) triples; a corner with a radius becomes an arc tangent
    /// to both edges, its radius cut to half the shorter edge.
    /// </summary>
    static List<BradetoPoint> Contour(double fPrecision, params double[] V)
    {
        List<BradetoPoint> Path = new List<BradetoPoint>();
        int n = V.Length / 3;
        for (int i = 0; i < n; i++)
        {
            double x = V[3 * i], y = V[3 * i + 1];
            int ip = 3 * ((i + n - 1) % n), iN = 3 * ((i + 1) % n);
            double ax = V[ip] - x, ay = V[ip + 1] - y, bx = V[iN] - x, by = V[iN + 1] - y;
            double la = Math.Sqrt(ax * ax + ay * ay), lb = Math.Sqrt(bx * bx + by * by);
            double r = Math.Min(V[3 * i + 2], Math.Min(la, lb) / 2);
            double th = la > 0 && lb > 0 ? Math.Acos(Math.Max(-1, Math.Min(1, (ax * bx + ay * by) / la / lb))) : Math.PI;
            if (r <= 0 || th > Math.PI - 1e-9)
            {
                Path.Add(Pt(x, y));
                continue;
            }
            ax /= la; ay /= la; bx /= lb; by /= lb;
            // Tangent points at r / tan(th/2) along each edge; the centre on the bisector.
            double t = r / Math.Tan(th / 2), c = r / Math.Sin(th / 2), m = Math.Sqrt((ax + bx) * (ax + bx) + (ay + by) * (ay + by));
            double cx = x + (ax + bx) / m * c, cy = y + (ay + by) / m * c;
            double f1 = Math.Atan2(y + ay * t - cy, x + ax * t - cx), f2 = Math.Atan2(y + by * t - cy, x + bx * t - cx);
            double df = Math.IEEERemainder(f2 - f1, 2 * Math.PI), deg = Math.Abs(df) * 180 / Math.PI;
            double Rc = Module1.ComputeCircleRadius(deg / 2, 2 * t * Math.Sin(th / 2));
            int k = (int)Math.Ceiling(deg / ArcStep(Rc, fPrecision));
            for (int j = 0; j <= k; j++)
                Path.Add(Pt(cx + Rc * Math.Cos(f1 + df * j / k), cy + Rc * Math.Sin(f1 + df * j / k)));
        }
        return Path;
    }
}
