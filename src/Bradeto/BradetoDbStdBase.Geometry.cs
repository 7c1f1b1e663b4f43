using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Bradeto
{
  /// <summary>
  /// Sketch, autocomplete and validation of the standard sections. A row goes to the record with
  /// ConvertFromProf, to its dimensions with ConvertProfToDims, and its geometry (Section) fills the
  /// derived slots of the record, which ConvertToProf brings back in the units the columns show.
  /// </summary>
  internal abstract partial class BradetoDbStdBase
  {
    /// <summary>
    /// Record slots that autocomplete computes: weight, perimeter, Yo of tees (14) and of angles
    /// and Z-sections (15), tg a, area, Ix, Iy, Xo or Zo, elastic moduli S, Sy, at the flange tip
    /// (24) and at the leg tip (25), plastic moduli, e, Iv, J, Cw. The last three come from
    /// thin-walled formulas and are checked with the second tolerance.
    /// </summary>
    static readonly int[] s_Computed = { 0, 1, 14, 15, 16, 17, 18, 19, 20, 22, 23, 24, 25, 26, 27, 30, 31, 32, 35 };
    static readonly int[] s_Thin = { 30, 32, 35 };
    static readonly Dictionary<Type, RowMap> s_Maps = new Dictionary<Type, RowMap>();
    BradetoValidationDlg m_ValidationDlg;

    /// <summary>
    /// What a row type shows of the geometry: the property behind each dimension of
    /// BradetoProfDims, and the derived properties (those of the computed slots).
    /// </summary>
    class RowMap
    {
      public string[] Dims = new string[9];
      public List<PropertyInfo> Derived = new List<PropertyInfo>();
      public List<PropertyInfo> Thin = new List<PropertyInfo>();
    }

    /// <summary>
    /// The options Validate reads, kept by the catalogue from one showing of the dialog to the next.
    /// </summary>
    public BradetoValidationDlg ValidationOptions
    {
      get { return m_ValidationDlg ?? (m_ValidationDlg = new BradetoValidationDlg()); }
    }

    public override unsafe List<List<BradetoPoint>> GetSketch(object Prof)
    {
      BradetoProfData2 Rec = new BradetoProfData2();
      BradetoProfDims Dims = new BradetoProfDims();
      ConvertFromProf((BradetoProfileStdBase)Prof, &Rec);
      ConvertProfToDims(&Rec, &Dims);
      List<List<BradetoPoint>> Sketch = s_pContGen->GetContours(&Dims, Math.Max(Dims.db_h, Dims.db_w) / 1000.0);
      // The generator works in millimetres; the document shows record centimetres times cm.
      double k = cm / 10;
      fSketchXneg = fSketchYneg = -0.5;
      fSketchXpos = fSketchYpos = 0.5;
      bool bFirst = true;
      foreach (List<BradetoPoint> Path in Sketch)
        for (int i = 0; i < Path.Count; i++)
        {
          BradetoPoint P = Path[i];
          P.x *= k;
          P.y *= k;
          Path[i] = P;
          fSketchXneg = bFirst ? P.x : Math.Min(fSketchXneg, P.x);
          fSketchXpos = bFirst ? P.x : Math.Max(fSketchXpos, P.x);
          fSketchYneg = bFirst ? P.y : Math.Min(fSketchYneg, P.y);
          fSketchYpos = bFirst ? P.y : Math.Max(fSketchYpos, P.y);
          bFirst = false;
        }
      return Sketch;
    }

    /// <summary>
    /// Fills the derived properties of the row from its dimensions; a row whose dimensions do not
    /// make a section, or a rope, keeps them as they are.
    /// </summary>
    public override void AutocompleteProf(int iRow)
    {
      object Row = m_Profs[iRow];
      BradetoProfileStdBase Calc = Compute((BradetoProfileStdBase)Row, null);
      if (Calc != null)
        foreach (PropertyInfo P in GetMap().Derived)
          P.SetValue(Row, P.GetValue(Calc, null), null);
    }

    public override void Validate(TableEnum eT, int iRow, List<BradetoDbBase.Error> Errs)
    {
      object Row = GetTable(eT)[iRow];
      BradetoValidationDlg Opt = ValidationOptions;
      if (eT == TableEnum.kProfs)
      {
        RowMap Map = GetMap();
        BradetoProfileStdBase Calc = Compute((BradetoProfileStdBase)Row, Errs);
        if (Calc == null)
          return;
        foreach (PropertyInfo P in Map.Derived)
        {
          double fIn = (double)P.GetValue(Row, null), fCalc = (double)P.GetValue(Calc, null);
          double fTol = Map.Thin.Contains(P) ? Opt.fThinTolerance : Opt.fTolerance;
          if (fIn != 0 && Opt.Checks(P.Name, GetViewAttributes(eT, P.Name)) && Math.Abs(fIn - fCalc) > fTol / 100 * Math.Abs(fCalc))
            AddError(Errs, P.Name, Module1.Format(406, fCalc.ToString("0.####", CultureInfo.InvariantCulture), fTol));
        }
      }
      else if (eT == TableEnum.kMats)
      {
        double fPrevMax = 0;
        for (int i = 1; Row.GetType().GetProperty("Tmin" + i) != null; i++)
        {
          string[] N = { "Tmin" + i, "Tmax" + i, "Ry" + i, "Ru" + i, "Ryn" + i, "Run" + i };
          double[] V = new double[6];
          for (int j = 0; j < 6; j++)
            V[j] = (double)Row.GetType().GetProperty(N[j]).GetValue(Row, null);
          // A range left all zero is not used.
          if (Array.TrueForAll(V, delegate (double v) { return v == 0; }))
            continue;
          if (!(V[0] > 0))
            AddError(Errs, N[0], Module1.Str(400));
          if (!(V[1] > V[0]))
          {
            AddError(Errs, N[0], Module1.Str(407));
            AddError(Errs, N[1], Module1.Str(407));
          }
          if (V[0] < fPrevMax)
            AddError(Errs, N[0], Module1.Str(408));
          fPrevMax = Math.Max(fPrevMax, V[1]);
          for (int j = 2; j < 6; j += 2)
          {
            if (!(V[j] > 0))
              AddError(Errs, N[j], Module1.Str(400));
            if (V[j + 1] < V[j])
            {
              AddError(Errs, N[j], Module1.Str(409));
              AddError(Errs, N[j + 1], Module1.Str(409));
            }
          }
        }
      }
      else if ((double)Row.GetType().GetProperty("Cost").GetValue(Row, null) < 0)
        AddError(Errs, "Cost", Module1.Str(401));
    }

    public override void ValidationOptionsDlg()
    {
      ValidationOptions.Edit();
    }

    /// <summary>
    /// Record centimetres to the generator's millimetres: height, width, web or wall and flange
    /// thickness, radii and lip by their slots (2, 3, 6, 7, 11, 12, 28). Kinds that keep a
    /// dimension elsewhere override this.
    /// </summary>
    protected virtual unsafe void ConvertProfToDims(BradetoProfData2* Src, BradetoProfDims* Dst)
    {
      float* f = (float*)Src;
      Dst->db_type = (int)Notes.eProfType;
      Dst->db_h = f[2] * 10f;
      Dst->db_w = f[3] * 10f;
      Dst->db_s_w = f[6] * 10f;
      Dst->db_s_f = f[7] * 10f;
      Dst->db_r = f[11] * 10f;
      Dst->db_r_1 = f[12] * 10f;
      Dst->db_t_0 = f[28] * 10f;
    }

    static void AddError(List<BradetoDbBase.Error> Errs, string Field, string Text)
    {
      BradetoDbBase.Error Err = new BradetoDbBase.Error();
      Err.Field = Field;
      Err.Text = Text;
      Errs.Add(Err);
    }

    /// <summary>
    /// Found once per row type by setting one property of a blank row at a time and seeing which
    /// dimension and which record slot it reaches; a dimension reached by several properties
    /// belongs to the first.
    /// </summary>
    unsafe RowMap GetMap()
    {
      RowMap Map;
      if (s_Maps.TryGetValue(GetProfType(), out Map))
        return Map;
      Map = new RowMap();
      foreach (PropertyInfo P in GetProfType().GetProperties())
      {
        if (P.PropertyType != typeof(double) || !P.CanWrite)
          continue;
        BradetoProfileStdBase Probe = CreateNewProf();
        P.SetValue(Probe, 1.0, null);
        BradetoProfData2 Rec = new BradetoProfData2();
        BradetoProfDims Dims = new BradetoProfDims();
        ConvertFromProf(Probe, &Rec);
        ConvertProfToDims(&Rec, &Dims);
        float* f = (float*)&Rec, d = (float*)&Dims;
        for (int i = 0; i < 9; i++)
          if (d[i] != 0 && Map.Dims[i] == null)
            Map.Dims[i] = P.Name;
        int iSlot = 0;
        while (iSlot < 42 && f[iSlot] == 0)
          iSlot++;
        if (Array.IndexOf(s_Computed, iSlot) >= 0)
          Map.Derived.Add(P);
        if (Array.IndexOf(s_Thin, iSlot) >= 0)
          Map.Thin.Add(P);
      }
      s_Maps[GetProfType()] = Map;
      return Map;
    }

    /// <summary>
    /// A row of this kind holding the properties computed from the dimensions of Prof, or null
    /// when they do not make a section (the reasons go to Errs) or the kind has no geometry.
    /// </summary>
    unsafe BradetoProfileStdBase Compute(BradetoProfileStdBase Prof, List<BradetoDbBase.Error> Errs)
    {
      BradetoProfData2 Rec = new BradetoProfData2();
      BradetoProfDims Dims = new BradetoProfDims();
      ConvertFromProf(Prof, &Rec);
      ConvertProfToDims(&Rec, &Dims);
      Section S = new Section(&Dims, Errs, GetMap().Dims);
      if (!S.Build())
        return null;
      S.Store((float*)&Rec);
      BradetoProfileStdBase Calc = CreateNewProf();
      ConvertToProf(&Rec, Calc);
      return Calc;
    }

    /// <summary>
    /// A section in cm, x to the right and y up, as signed blocks: rectangles and quarter discs. A
    /// circle is four quarter discs; a fillet adds, and a rounded corner takes away, a square less
    /// a quarter disc. Open sections lie with the back of the web or leg on x = 0 and the flange of
    /// a tee or an angle on top, so Xo is the centroid's x and Yo its depth under the top.
    /// </summary>
    unsafe class Section
    {
      struct Block
      {
        // A rectangle from (X, Y) to (U, V), or a quarter disc centred on (X, Y) whose signed
        // radii U, V point into its quadrant; S is +1 or -1.
        public bool Q;
        public double X, Y, U, V, S;
      }

      const double K = 2 - Math.PI / 2;          // a rounded right corner shortens the outline by K r
      const double Gamma = 7.85e-3 * 9.80665e-3; // weight of steel (7850 kg/m3), kN/cm3
      readonly List<Block> m_B = new List<Block>();
      readonly List<BradetoDbBase.Error> m_Errs;
      readonly string[] m_Names;
      readonly double[] D = new double[9];
      readonly BradetoProfEnum m_Kind;
      bool m_bBad, m_bPolar;
      double m_Per, m_J, m_Cw, m_Xs;

      public Section(BradetoProfDims* Dims, List<BradetoDbBase.Error> Errs, string[] Names)
      {
        for (int i = 0; i < 9; i++)
          D[i] = ((float*)Dims)[i] / 10.0;
        m_Kind = (BradetoProfEnum)Dims->db_type;
        m_Errs = Errs;
        m_Names = Names;
      }

      /// <summary>
      /// Checks the dimensions (once per field, first failure only) and, when they fit, lays out
      /// the blocks, the perimeter and the thin-walled J, Cw and shear centre.
      /// </summary>
      public bool Build()
      {
        double h = D[0], w = D[1], wn = D[2], tw = D[3], tf = D[4], R = D[5], r = D[6], l0 = D[7], l1 = D[8];
        switch (m_Kind)
        {
          case BradetoProfEnum.sptI:
          case BradetoProfEnum.Channel:
          case BradetoProfEnum.Tee:
          case BradetoProfEnum.sptLeq:
          case BradetoProfEnum.sptLun:
            Pos(0, 1, 3, 4);
            NonNeg(5, 6);
            bool bI = m_Kind == BradetoProfEnum.sptI, bC = m_Kind == BradetoProfEnum.Channel, bT = m_Kind == BradetoProfEnum.Tee;
            int nF = bI || bC ? 2 : 1, nW = bI || bT ? 2 : 1;
            Need(nF * tf < h, 4, 402);
            Need(tw < w, 3, 403);
            Fit(tw + nW * R <= w && nF * (tf + R) <= h, 5, 404);
            Fit(r <= tf && (nW == 2 || bC || r <= tw) && tw + nW * (R + r) <= w && (nW == 2 || tf + R + r <= h), 6, 404);
            if (m_bBad)
              return false;
            if (bI || bC)
            {
              double x = bI ? (w - tw) / 2 : 0, y = h - tf;
              Plate(0, 0, w, tf);
              Plate(0, y, w, h);
              Plate(x, tf, x + tw, y);
              Spandrel(x + tw, tf, 1, 1, R);
              Spandrel(x + tw, y, 1, -1, R);
              Spandrel(w, tf, -1, -1, -r);
              Spandrel(w, y, -1, 1, -r);
              if (bI)
              {
                Spandrel(x, tf, -1, 1, R);
                Spandrel(x, y, -1, -1, R);
                Spandrel(0, tf, 1, -1, -r);
                Spandrel(0, y, 1, 1, -r);
                m_Cw = tf * w * w * w * y * y / 24;
              }
              else
              {
                // Shear centre behind the web (thin-walled channel).
                double b = w - tw / 2, d = 6 * b * tf + y * tw;
                m_Xs = tw / 2 - 3 * b * b * tf / d;
                m_Cw = tf * b * b * b * y * y * (3 * b * tf + 2 * y * tw) / (12 * d);
              }
              m_Per = 2 * h + 4 * w - 2 * tw - K * nF * nW * (R + r);
            }
            else
            {
              // A tee's stem in the middle, an angle's leg at the left, under the flange.
              double x = bT ? (w - tw) / 2 : 0, y = h - tf;
              Plate(0, y, w, h);
              Plate(x, 0, x + tw, y);
              Spandrel(x + tw, y, 1, -1, R);
              Spandrel(w, y, -1, 1, -r);
              if (bT)
              {
                Spandrel(x, y, -1, -1, R);
                Spandrel(0, y, 1, 1, -r);
              }
              else
                Spandrel(tw, 0, -1, 1, -r);
              m_Per = 2 * h + 2 * w - K * (nW * R + 2 * r);
            }
            return true;
          case BradetoProfEnum.Clike:
          case BradetoProfEnum.sptZ:
            {
              // Cold-formed, one thickness tw, bends of inner radius R. A Z-section's upper flange
              // runs from the web to the right, its lower flange wn to the left.
              bool bZ = m_Kind == BradetoProfEnum.sptZ;
              double bf = bZ ? w - wn + tw : w, bn = bZ ? wn : w, lb = bZ ? l1 : l0, x0 = bZ ? tw - wn : w - tw;
              Pos(0, 1, 3);
              if (bZ)
                Pos(2);
              NonNeg(5, 7, 8);
              Need(bf > 0, 1, 400);
              Need(2 * tw < h, 3, 402);
              Need(bZ ? tw < bf && tw < bn : 2 * tw < w, 3, 403);
              Fit(2 * (R + tw) <= h && (l0 > 0 ? 2 : 1) * (R + tw) <= bf && (lb > 0 ? 2 : 1) * (R + tw) <= bn, 5, 404);
              Fit(l0 == 0 || l0 >= R + tw && l0 <= h / 2, 7, 405);
              Fit(l1 == 0 || l1 >= R + tw && l1 <= h / 2, 8, 405);
              if (m_bBad)
                return false;
              Plate(bZ ? x0 : 0, 0, bZ ? tw : w, tw);
              Plate(0, h - tw, bf, h);
              Plate(0, tw, tw, h - tw);
              Bend(bZ ? 0 : tw, tw, bZ ? tw : 0, 0, bZ ? -1 : 1, 1);
              Bend(tw, h - tw, 0, h, 1, -1);
              int nBends = 2;
              if (l0 > 0)
              {
                Plate(bf - tw, h - l0, bf, h - tw);
                Bend(bf - tw, h - tw, bf, h, -1, -1);
                nBends++;
              }
              if (lb > 0)
              {
                double xl = bZ ? x0 : w - tw, dx = bZ ? 1 : -1;
                Plate(xl, tw, xl + tw, lb);
                Bend(bZ ? xl + tw : xl, tw, bZ ? xl : w, 0, dx, 1);
                nBends++;
              }
              m_Per = 2 * h + 2 * (bf + bn) - 2 * tw + 2 * Math.Max(l0 - tw, 0) + 2 * Math.Max(lb - tw, 0)
                - K * nBends * (2 * R + tw);
              if (!bZ)
              {
                // Shear centre and warping constant of a lipped channel on its midline.
                double a = h - tw, b = w - tw, c = l0 > 0 ? l0 - tw / 2 : 0;
                m_Xs = tw / 2 - b * (3 * a * a * b + c * (6 * a * a - 8 * c * c)) / (a * a * a + 6 * a * a * b + c * (8 * c * c - 12 * a * c + 6 * a * a));
                m_Cw = tw * a * a * b * b / 12 * (2 * a * a * a * b + 3 * a * a * b * b + 48 * Math.Pow(c, 4) + 112 * b * c * c * c + 8 * a * c * c * c
                  + 48 * a * b * c * c + 12 * a * a * c * c + 12 * a * a * b * c + 6 * a * a * a * c) / (6 * a * a * b + Math.Pow(a + 2 * c, 3) - 24 * a * c * c);
              }
              return true;
            }
          case BradetoProfEnum.spt_bsLight:
            Pos(0, 3);
            if (m_bBad)
              return false;
            Plate(0, 0, tw, h);
            m_Per = 2 * (h + tw);
            return true;
          case BradetoProfEnum.spt_RSquare:
            Pos(0);
            if (m_bBad)
              return false;
            Plate(0, 0, h, h);
            m_Per = 4 * h;
            return true;
          case BradetoProfEnum.Pipe:
          case BradetoProfEnum.spt_RRound:
            Pos(0);
            if (m_Kind == BradetoProfEnum.Pipe)
            {
              Pos(3);
              Need(2 * tw < h, 3, 402);
            }
            if (m_bBad)
              return false;
            Circle(h / 2, 1);
            if (m_Kind == BradetoProfEnum.Pipe)
              Circle(h / 2 - tw, -1);
            m_Per = Math.PI * h;
            m_bPolar = true;
            return true;
          case BradetoProfEnum.TubeSq:
          case BradetoProfEnum.TubeRc:
            {
              Pos(0, 1, 3, 4);
              NonNeg(5);
              Need(2 * tf < h, 4, 402);
              Need(2 * tw < w, 3, 403);
              Fit(2 * R <= Math.Min(h, w), 5, 404);
              if (m_bBad)
                return false;
              double ri = Math.Max(R - Math.Max(tw, tf), 0), rm = Math.Max(R - (tw + tf) / 4, 0);
              Add(false, 0, 0, w, h, 1);
              Add(false, tw, tf, w - tw, h - tf, -1);
              for (int i = 0; i < 4; i++)
              {
                double dx = i % 2 == 0 ? 1 : -1, dy = i < 2 ? 1 : -1;
                Spandrel(i % 2 == 0 ? 0 : w, i < 2 ? 0 : h, dx, dy, -R);
                Spandrel(i % 2 == 0 ? tw : w - tw, i < 2 ? tf : h - tf, dx, dy, ri);
              }
              // Bredt on the midline.
              double Am = (w - tw) * (h - tf) - (4 - Math.PI) * rm * rm;
              m_J = 4 * Am * Am / ((2 * (w - tw) - (4 - Math.PI) * rm) / tf + (2 * (h - tf) - (4 - Math.PI) * rm) / tw);
              m_Per = 2 * (h + w) - 4 * K * R;
              return true;
            }
          default:
            // A rope has no geometry beyond its diameter.
            Pos(0);
            return false;
        }
      }

      void Need(bool bOk, int iDim, int iIds)
      {
        if (bOk)
          return;
        m_bBad = true;
        string Field = m_Names[iDim];
        if (m_Errs != null && !m_Errs.Exists(delegate (BradetoDbBase.Error E) { return E.Field == Field; }))
          AddError(m_Errs, Field, Module1.Str(iIds));
      }

      /// <summary>
      /// Radii and lips are checked only on walls that fit.
      /// </summary>
      void Fit(bool bOk, int iDim, int iIds)
      {
        if (!m_bBad)
          Need(bOk, iDim, iIds);
      }

      void Pos(params int[] Dims)
      {
        foreach (int i in Dims)
          Need(D[i] > 0, i, 400);
      }

      void NonNeg(params int[] Dims)
      {
        foreach (int i in Dims)
          Need(D[i] >= 0, i, 401);
      }

      void Add(bool Q, double X, double Y, double U, double V, double S)
      {
        Block B = new Block();
        B.Q = Q;
        B.X = Q ? X : Math.Min(X, U);
        B.Y = Q ? Y : Math.Min(Y, V);
        B.U = Q ? U : Math.Max(X, U);
        B.V = Q ? V : Math.Max(Y, V);
        B.S = S;
        m_B.Add(B);
      }

      /// <summary>
      /// A plate of the open section, whose torsion constant is added as a rectangle's (Roark).
      /// </summary>
      void Plate(double X, double Y, double U, double V)
      {
        Add(false, X, Y, U, V, 1);
        double L = Math.Max(Math.Abs(U - X), Math.Abs(V - Y)), t = Math.Min(Math.Abs(U - X), Math.Abs(V - Y)), q = t / L;
        m_J += L * t * t * t * (1.0 / 3 - 0.21 * q * (1 - q * q * q * q / 12));
      }

      /// <summary>
      /// The square of side |r| from the corner (X, Y) towards (dx, dy) less the quarter disc
      /// rounding it: a fillet in a re-entrant corner for r > 0, a rounded corner taken off for r &lt; 0.
      /// </summary>
      void Spandrel(double X, double Y, double dx, double dy, double r)
      {
        double a = Math.Abs(r), s = Math.Sign(r);
        if (a == 0)
          return;
        Add(false, X, Y, X + dx * a, Y + dy * a, s);
        Add(true, X + dx * a, Y + dy * a, -dx * a, -dy * a, -s);
      }

      /// <summary>
      /// A bend of the cold-formed wall: the fillet of radius R at its inner corner and the rounding
      /// of radius R + t at its outer one, both towards (dx, dy).
      /// </summary>
      void Bend(double Xi, double Yi, double Xo, double Yo, double dx, double dy)
      {
        Spandrel(Xi, Yi, dx, dy, D[5]);
        Spandrel(Xo, Yo, dx, dy, -(D[5] + D[3]));
      }

      void Circle(double r, double S)
      {
        for (int i = 0; i < 4; i++)
          Add(true, D[0] / 2, D[0] / 2, i % 2 == 0 ? r : -r, i < 2 ? r : -r, S);
      }

      /// <summary>
      /// Area (k = -1) or the block's integrals of 1, t and t^2 (n = 0, 1, 2) over the part with
      /// coordinate t below T along axis k (0 = x, 1 = y).
      /// </summary>
      static double Part(Block B, int k, double T, int n)
      {
        double c = k == 0 ? B.X : B.Y, e = k == 0 ? B.U : B.V;
        if (!B.Q)
        {
          double wd = k == 0 ? B.V - B.Y : B.U - B.X, t = Math.Max(c, Math.Min(e, T));
          return B.S * wd * (Math.Pow(t, n + 1) - Math.Pow(c, n + 1)) / (n + 1);
        }
        double r = Math.Abs(e), lo = Math.Min(0, e), s = Math.Max(lo, Math.Min(Math.Max(0, e), T - c));
        return B.S * (QPart(r, s, n, c) - QPart(r, lo, n, c));
      }

      /// <summary>
      /// Antiderivatives over u of w, (c + u) w and (c + u)^2 w, with w = sqrt(r^2 - u^2).
      /// </summary>
      static double QPart(double r, double u, int n, double c)
      {
        double q = Math.Sqrt(Math.Max(r * r - u * u, 0)), P0 = (u * q + r * r * Math.Asin(u / r)) / 2, P1 = -q * q * q / 3;
        double P2 = (u * (2 * u * u - r * r) * q + r * r * r * r * Math.Asin(u / r)) / 8;
        return n == 0 ? P0 : n == 1 ? c * P0 + P1 : c * c * P0 + 2 * c * P1 + P2;
      }

      double Sum(int k, double T, int n)
      {
        double f = 0;
        foreach (Block B in m_B)
          f += Part(B, k, T, n);
        return f;
      }

      /// <summary>
      /// Plastic modulus for bending across axis k: the first moments of the two halves of the
      /// area about the line that splits it.
      /// </summary>
      double Plastic(int k, double Lo, double Hi)
      {
        double A = Sum(k, Hi, 0), a = Lo, b = Hi;
        for (int i = 0; i < 100; i++)
          if (Sum(k, (a + b) / 2, 0) < A / 2)
            a = (a + b) / 2;
          else
            b = (a + b) / 2;
        return Sum(k, Hi, 1) - 2 * Sum(k, (a + b) / 2, 1);
      }

      /// <summary>
      /// Writes the computed slots of the record (cm units).
      /// </summary>
      public void Store(float* f)
      {
        double x0 = double.MaxValue, y0 = double.MaxValue, x1 = double.MinValue, y1 = double.MinValue, Ixy = 0;
        foreach (Block B in m_B)
        {
          x0 = Math.Min(x0, B.Q ? B.X + Math.Min(B.U, 0) : B.X);
          x1 = Math.Max(x1, B.Q ? B.X + Math.Max(B.U, 0) : B.U);
          y0 = Math.Min(y0, B.Q ? B.Y + Math.Min(B.V, 0) : B.Y);
          y1 = Math.Max(y1, B.Q ? B.Y + Math.Max(B.V, 0) : B.V);
          double A = B.Q ? Math.PI * B.U * B.U / 4 : (B.U - B.X) * (B.V - B.Y);
          Ixy += B.S * (B.Q ? B.X * B.Y * A + ((B.X * B.V + B.Y * B.U) / 3 + B.U * B.V / 8) * B.U * B.U
            : A * (B.X + B.U) * (B.Y + B.V) / 4);
        }
        double Ar = Sum(0, x1, 0), xc = Sum(0, x1, 1) / Ar, yc = Sum(1, y1, 1) / Ar;
        double Ix = Sum(1, y1, 2) - Ar * yc * yc, Iy = Sum(0, x1, 2) - Ar * xc * xc;
        Ixy -= Ar * xc * yc;
        f[0] = (float)(Ar * Gamma);
        f[1] = (float)m_Per;
        f[14] = f[15] = (float)(y1 - yc);
        f[16] = (float)Math.Abs(Math.Tan(Math.Atan2(-2 * Ixy, Ix - Iy) / 2));
        f[17] = (float)Ar;
        f[18] = (float)Ix;
        f[19] = (float)Iy;
        f[20] = (float)xc;
        f[22] = (float)(Ix / Math.Max(y1 - yc, yc - y0));
        f[23] = (float)(Iy / Math.Max(x1 - xc, xc - x0));
        f[24] = (float)(Iy / (x1 - xc));
        f[25] = (float)(Ix / (yc - y0));
        f[26] = (float)Plastic(1, y0, y1);
        f[27] = (float)Plastic(0, x0, x1);
        f[30] = (float)(xc - m_Xs);
        f[31] = (float)((Ix + Iy) / 2 - Math.Sqrt((Ix - Iy) * (Ix - Iy) / 4 + Ixy * Ixy));
        f[32] = (float)(m_bPolar ? Ix + Iy : m_J);
        f[35] = (float)m_Cw;
      }
    }
  }
}
