/*
 * Shared base for the steel catalogue databases: it holds the static unit factors and the two
 * unmanaged reader and writer blocks, answers column questions by reflection over each table's row
 * class, and converts grade records between a flat float layout and the BradetoSteelT1 to
 * BradetoSteelT4 rows. Reading multiplies by the unit factors and writing divides by them, so
 * display and stored values differ only in scale and float precision. Subclasses supply the
 * section and pair conversions and the factories that choose row classes. The tolerant Equal
 * overloads compare records slot by slot. Column-editing and script members return false or null,
 * do nothing, or throw.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bradeto
{
  internal abstract partial class BradetoDbStdBase : BradetoDbBase
  {
    /// <summary>
    /// Default sketch frame is the square from -0.5 to 0.5 on both axes; GetSketchMaxRect reports
    /// these fields as they stand, so a subclass can widen the frame by assigning them.
    /// </summary>
    public double fSketchXneg = -0.5;
    public double fSketchXpos = 0.5;
    public double fSketchYneg = -0.5;
    public double fSketchYpos = 0.5;
    /// <summary>
    /// Shared by every instance; the static constructor gives each one an unmanaged block the size
    /// of its structure.
    /// </summary>
    public static unsafe IBradetoReader2* s_pContGen;
    public static unsafe IBradetoWriter2* s_pWriter;
    /// <summary>
    /// Record-to-display factors: reads multiply by them and writes divide, so with cm = 10 a
    /// stored 2.5 shows as 25 and is stored back as 2.5.
    /// </summary>
    public static double cm;
    public static double cm2;
    public static double cm3;
    public static double cm4;
    public static double cm6;
    public static double kNcm;
    public static double kN_cm2;
    public static double kN;
    /// <summary>
    /// Subclass hooks: conversions for section and pair records, factories for new rows, and the
    /// numbers that GetPicture and CreateDefIcon append to art names.
    /// </summary>
    protected abstract unsafe void ConvertToProf(BradetoProfData2* From, BradetoProfileStdBase To);
    protected abstract unsafe void ConvertToComb(BradetoProfSteelComb* From, BradetoCombinationBase To);
    protected abstract BradetoProfileStdBase CreateNewProf();
    protected abstract BradetoCombinationBase CreateNewComb();
    protected abstract BradetoSteelBase CreateNewSteel();
    protected abstract int GetPicIdb();
    protected abstract int GetImgListIcon();
    protected abstract unsafe void ConvertFromProf(BradetoProfileStdBase From, BradetoProfData2* To);
    protected abstract unsafe void ConvertFromComb(BradetoCombinationBase From, BradetoProfSteelComb* To);

    /// <summary>
    /// The factors take record units (cm, cm2, cm3, cm4, cm6, kN/cm, kN/cm2, kN) to the units the
    /// column headers show, from the one units table that Module1.UnitName reads; the catalogue
    /// library's reader (which also makes contours) and writer are made once.
    /// </summary>
    static unsafe BradetoDbStdBase()
    {
      // Runs once, before the type is first used, so the factors hold the unit settings read at
      // that moment unless they are reassigned later.
      cm = Module1.UnitFactor("Cross Section", "Dimensions");
      cm2 = Module1.UnitFactor("Cross Section", "Properties2");
      cm3 = Module1.UnitFactor("Cross Section", "Properties3");
      cm4 = Module1.UnitFactor("Cross Section", "Properties4");
      cm6 = Module1.UnitFactor("Cross Section", "Properties6");
      kNcm = Module1.UnitFactor("Cross Section", "LinearWt");
      kN_cm2 = Module1.UnitFactor("Material properties", "StressLimit");
      kN = Module1.UnitFactor("Material properties", "ForceLimit");
      s_pContGen = (IBradetoReader2*)Marshal.AllocHGlobal(sizeof(IBradetoReader2));
      s_pWriter = (IBradetoWriter2*)Marshal.AllocHGlobal(sizeof(IBradetoWriter2));
    }

    public BradetoDbStdBase()
      : base()
    {
      // Tables start as null; CreateCombObj and SetNewSteelPropCount index or enumerate them, so a
      // subclass has to build the containers before those run.
      this.m_Profs = null;
      this.m_Mats = null;
      this.m_Combs = null;
    }

    /// <summary>
    /// Col is matched case-sensitively against the public properties of the table's row class; an
    /// unknown name gives a null PropertyInfo, and the next call then throws
    /// NullReferenceException.
    /// </summary>
    public override ViewAttribute GetViewAttributes(TableEnum eT, string Col)
    {
      Type rowType = this.GetRowType(eT);
      System.Reflection.PropertyInfo info = rowType.GetProperty(Col);
      return ViewAttribute.Find(info.GetCustomAttributes(false));
    }

    /// <summary>
    /// An attribute on the property wins; otherwise the property's own type is searched, and null
    /// comes back when neither has one.
    /// </summary>
    public override UnitsAttribute GetUnitsAttribute(TableEnum eT, string Col)
    {
      UnitsAttribute unitsAttribute;
      Type rowType = this.GetRowType(eT);
      System.Reflection.PropertyInfo info = rowType.GetProperty(Col);
      unitsAttribute = UnitsAttribute.Find(info.GetCustomAttributes(false));
      if (unitsAttribute == null)
      {
        unitsAttribute = UnitsAttribute.Find(info.PropertyType.GetCustomAttributes(false));
      }
      return unitsAttribute;
    }

    public override Type GetColumnType(TableEnum eT, string Col)
    {
      Type rowType = this.GetRowType(eT);
      System.Reflection.PropertyInfo info = rowType.GetProperty(Col);
      return info.PropertyType;
    }

    /// <summary>
    /// The pointers arrive in Xneg, Yneg, Xpos, Ypos order, unlike the field order, and each must
    /// point to writable memory.
    /// </summary>
    public override unsafe void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos)
    {
      *pXneg = this.fSketchXneg;
      *pYneg = this.fSketchYneg;
      *pXpos = this.fSketchXpos;
      *pYpos = this.fSketchYpos;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool SupportConstructorMode()
    {
      return false;
    }

    /// <summary>
    /// Columns here are the row classes' properties, so inserting one throws
    /// InvalidOperationException, while the column members below return false or leave their
    /// arguments untouched.
    /// </summary>
    public override void InsertColumn(TableEnum eT, string Title, string Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs)
    {
      throw new InvalidOperationException();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool CanEditCol(TableEnum eT, int iOrder)
    {
      return false;
    }

    public override unsafe void GetColumnData(TableEnum eT, int iCol, ref string Title, ref string Descr, ColumnEnum* eCol, ref UnitsAttribute Atrs)
    {
    }

    public override void SetColumnData(TableEnum eT, int iCol, string Title, string Descr, ColumnEnum eCol, UnitsAttribute Atrs)
    {
    }

    public override void DeleteColumn(TableEnum eT, int iCol)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool SetPictureFromClipboard(TableEnum eT)
    {
      return false;
    }

    /// <summary>
    /// No scripts are kept: GetScript returns null, SetScript drops its text and ScriptsCompile
    /// leaves CompileErrors unchanged.
    /// </summary>
    public override string GetScript(ScriptEnum eScr)
    {
      return null;
    }

    public override void SetScript(ScriptEnum eScr, string Scr)
    {
    }

    public override void ScriptsCompile(ref string CompileErrors)
    {
    }

    public override void ScriptOptionsDlg()
    {
    }

    /// <summary>
    /// Example: GetImgListIcon returning 3 loads the art named Icon3.
    /// </summary>
    public override System.Drawing.Image CreateDefIcon()
    {
      return Module1.LoadArt("Icon" + this.GetImgListIcon());
    }

    /// <summary>
    /// The picture of the catalogue's kind belongs to its sections; the other tables have none.
    /// </summary>
    public override System.Drawing.Image GetPicture(TableEnum eT)
    {
      if (eT != TableEnum.kProfs)
        return null;
      // The first load is cached in m_Img[0]; if LoadArt returns null, the next call tries again.
      if (this.m_Img[0] == null)
        this.m_Img[0] = Module1.LoadArt("Pic" + this.GetPicIdb());
      return this.m_Img[0];
    }

    public override unsafe void OnFontChanged(tagLOGFONTW* NewFont)
    {
      Notes.Font = Module1.FontFromLogFont(NewFont);
    }

    /// <summary>
    /// Fills as many ranges as the target type holds, six floats per range: Tmin, Tmax, Ryn, Run,
    /// Ry, Ru. Because each Tn class inherits from the one before, the checks are cumulative; a
    /// BradetoSteelT3 takes slots 0 to 17 and leaves 18 to 23 unread.
    /// </summary>
    protected virtual unsafe void ConvertToSteel(BradetoSteelData4* From, BradetoSteelBase To)
    {
      // The record is read as a flat float array; span values scale by cm and stresses by kN_cm2.
      // Example: data[4] = 24 with kN_cm2 = 10 sets Ry1 to 240. A row outside the T1 chain, such
      // as BradetoSteelR, is left unchanged.
      float* data = (float*)From;
      if (To is BradetoSteelT1)
      {
        ((BradetoSteelT1)To).Ru1 = Module1.FloatToDouble(data[5]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT1)To).Ry1 = Module1.FloatToDouble(data[4]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT1)To).Run1 = Module1.FloatToDouble(data[3]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT1)To).Ryn1 = Module1.FloatToDouble(data[2]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT1)To).Tmax1 = Module1.FloatToDouble(data[1]) * BradetoDbStdBase.cm;
        ((BradetoSteelT1)To).Tmin1 = Module1.FloatToDouble(data[0]) * BradetoDbStdBase.cm;
      }
      // A BradetoSteelT2 has already passed the T1 test above, so slots 0 to 5 are filled before
      // this block fills 6 to 11.
      if (To is BradetoSteelT2)
      {
        ((BradetoSteelT2)To).Ru2 = Module1.FloatToDouble(data[11]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT2)To).Ry2 = Module1.FloatToDouble(data[10]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT2)To).Run2 = Module1.FloatToDouble(data[9]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT2)To).Ryn2 = Module1.FloatToDouble(data[8]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT2)To).Tmax2 = Module1.FloatToDouble(data[7]) * BradetoDbStdBase.cm;
        ((BradetoSteelT2)To).Tmin2 = Module1.FloatToDouble(data[6]) * BradetoDbStdBase.cm;
      }
      if (To is BradetoSteelT3)
      {
        ((BradetoSteelT3)To).Ru3 = Module1.FloatToDouble(data[17]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT3)To).Ry3 = Module1.FloatToDouble(data[16]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT3)To).Run3 = Module1.FloatToDouble(data[15]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT3)To).Ryn3 = Module1.FloatToDouble(data[14]) * BradetoDbStdBase.kN_cm2;
        ((BradetoSteelT3)To).Tmax3 = Module1.FloatToDouble(data[13]) * BradetoDbStdBase.cm;
        ((BradetoSteelT3)To).Tmin3 = Module1.FloatToDouble(data[12]) * BradetoDbStdBase.cm;
      }
      // Only BradetoSteelT4 reaches the last range.
      if (!(To is BradetoSteelT4))
        return;
      ((BradetoSteelT4)To).Ru4 = Module1.FloatToDouble(data[23]) * BradetoDbStdBase.kN_cm2;
      ((BradetoSteelT4)To).Ry4 = Module1.FloatToDouble(data[22]) * BradetoDbStdBase.kN_cm2;
      ((BradetoSteelT4)To).Run4 = Module1.FloatToDouble(data[21]) * BradetoDbStdBase.kN_cm2;
      ((BradetoSteelT4)To).Ryn4 = Module1.FloatToDouble(data[20]) * BradetoDbStdBase.kN_cm2;
      ((BradetoSteelT4)To).Tmax4 = Module1.FloatToDouble(data[19]) * BradetoDbStdBase.cm;
      ((BradetoSteelT4)To).Tmin4 = Module1.FloatToDouble(data[18]) * BradetoDbStdBase.cm;
    }

    /// <summary>
    /// The pair refers to the existing section and grade objects rather than copies; the casts
    /// throw InvalidCastException if those tables hold other row classes.
    /// </summary>
    protected override object CreateCombObj(int iProf, int iMat)
    {
      BradetoCombinationBase bradetoCombinationBase = this.CreateNewComb();
      bradetoCombinationBase.m_Prof = (BradetoProfileStdBase)this.m_Profs[iProf];
      bradetoCombinationBase.m_Mat = (BradetoSteelBase)this.m_Mats[iMat];
      return bradetoCombinationBase;
    }

    /// <summary>
    /// Inverse of ConvertToSteel: each value is divided by its factor and narrowed to float, so Ry1
    /// = 240 with kN_cm2 = 10 stores 24; slots past the row's last range keep whatever the record
    /// held.
    /// </summary>
    protected virtual unsafe void ConvertFromSteel(BradetoSteelBase From, BradetoSteelData4* To)
    {
      float* data = (float*)To;
      if (From is BradetoSteelT1)
      {
        data[5] = (float)(((BradetoSteelT1)From).Ru1 / BradetoDbStdBase.kN_cm2);
        data[4] = (float)(((BradetoSteelT1)From).Ry1 / BradetoDbStdBase.kN_cm2);
        data[3] = (float)(((BradetoSteelT1)From).Run1 / BradetoDbStdBase.kN_cm2);
        data[2] = (float)(((BradetoSteelT1)From).Ryn1 / BradetoDbStdBase.kN_cm2);
        data[1] = (float)(((BradetoSteelT1)From).Tmax1 / BradetoDbStdBase.cm);
        data[0] = (float)(((BradetoSteelT1)From).Tmin1 / BradetoDbStdBase.cm);
      }
      if (From is BradetoSteelT2)
      {
        data[11] = (float)(((BradetoSteelT2)From).Ru2 / BradetoDbStdBase.kN_cm2);
        data[10] = (float)(((BradetoSteelT2)From).Ry2 / BradetoDbStdBase.kN_cm2);
        data[9] = (float)(((BradetoSteelT2)From).Run2 / BradetoDbStdBase.kN_cm2);
        data[8] = (float)(((BradetoSteelT2)From).Ryn2 / BradetoDbStdBase.kN_cm2);
        data[7] = (float)(((BradetoSteelT2)From).Tmax2 / BradetoDbStdBase.cm);
        data[6] = (float)(((BradetoSteelT2)From).Tmin2 / BradetoDbStdBase.cm);
      }
      if (From is BradetoSteelT3)
      {
        data[17] = (float)(((BradetoSteelT3)From).Ru3 / BradetoDbStdBase.kN_cm2);
        data[16] = (float)(((BradetoSteelT3)From).Ry3 / BradetoDbStdBase.kN_cm2);
        data[15] = (float)(((BradetoSteelT3)From).Run3 / BradetoDbStdBase.kN_cm2);
        data[14] = (float)(((BradetoSteelT3)From).Ryn3 / BradetoDbStdBase.kN_cm2);
        data[13] = (float)(((BradetoSteelT3)From).Tmax3 / BradetoDbStdBase.cm);
        data[12] = (float)(((BradetoSteelT3)From).Tmin3 / BradetoDbStdBase.cm);
      }
      if (!(From is BradetoSteelT4))
        return;
      data[23] = (float)(((BradetoSteelT4)From).Ru4 / BradetoDbStdBase.kN_cm2);
      data[22] = (float)(((BradetoSteelT4)From).Ry4 / BradetoDbStdBase.kN_cm2);
      data[21] = (float)(((BradetoSteelT4)From).Run4 / BradetoDbStdBase.kN_cm2);
      data[20] = (float)(((BradetoSteelT4)From).Ryn4 / BradetoDbStdBase.kN_cm2);
      data[19] = (float)(((BradetoSteelT4)From).Tmax4 / BradetoDbStdBase.cm);
      data[18] = (float)(((BradetoSteelT4)From).Tmin4 / BradetoDbStdBase.cm);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected static bool Equal(double A, double B)
    {
      // Relative test: the gap is measured against the mean of A and B and must be under one
      // millionth. Example: 100 and 100.00005 give 5E-05 / 100.000025, about 5E-07, so they match.
      // When A + B is zero, only exact equality counts, so 3 and -3 differ. NaN on either side
      // gives false.
      double Sum = A + B;
      if (Sum == 0.0)
        return A == B;
      return Math.Abs(A - B) / Math.Abs(Sum * 0.5) < 1E-06;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected static unsafe bool Equal(BradetoSteelData4* a, BradetoSteelData4* b)
    {
      // All 24 slots, four ranges of six values, are compared with the tolerance above after
      // widening to double.
      float* dataA = (float*)a;
      float* dataB = (float*)b;
      for (int i = 0; i < 24; i++)
      {
        if (!BradetoDbStdBase.Equal(dataA[i], dataB[i]))
          return false;
      }
      return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected static unsafe bool Equal(BradetoProfData2* a, BradetoProfData2* b)
    {
      // Slots 0 to 28, 30 to 36 and 38 to 41 are compared with the tolerance; slot 29 is not
      // compared at all, so records differing only there count as equal.
      float* dataA = (float*)a;
      float* dataB = (float*)b;
      for (int i = 0; i < 29; i++)
      {
        if (!BradetoDbStdBase.Equal(dataA[i], dataB[i]))
          return false;
      }
      for (int i = 30; i < 37; i++)
      {
        if (!BradetoDbStdBase.Equal(dataA[i], dataB[i]))
          return false;
      }
      // Slot 37 is read as a 16-bit integer from its first two bytes and must match exactly.
      if (*(short*)(dataA + 37) != *(short*)(dataB + 37))
        return false;
      for (int i = 38; i < 42; i++)
      {
        if (!BradetoDbStdBase.Equal(dataA[i], dataB[i]))
          return false;
      }
      return true;
    }
  }
}
