/*
 * Catalogue base whose section and grade pairs carry a cost and an allowed flag and whose grades
 * hold one to four ranges. Notes.iSteelPropCount drives CreateNewSteel, CreateNewMatContainer and
 * GetMatType alike, so the list, its row class and new rows match, and a count outside 1 to 4
 * makes each of them throw. SetNewSteelPropCount rebuilds the grade list for a new count and
 * re-points the pairs, and pair records are read and written at fixed byte offsets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bradeto
{
  /// <summary>
  /// Catalogue whose pairs use BradetoCombination; the grade's range count in Notes.iSteelPropCount
  /// selects the row class BradetoSteelT1 to BradetoSteelT4.
  /// </summary>
  internal abstract class BradetoDbStdBaseNoRope : BradetoDbStdBase
  {
    public BradetoDbStdBaseNoRope()
      : base()
    {
      // Set after the base constructor runs, so a new catalogue starts with four ranges and
      // BradetoSteelT4 rows.
      Notes.iSteelPropCount = 4;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool AllowChangeMatPropCnt()
    {
      return true;
    }

    public override void SetNewSteelPropCount(int iNewCnt)
    {
      // Kept because CreateNewMatContainer replaces m_Mats with a new list of the new row class.
      IBindingList oldMats = this.m_Mats;
      // The cast wraps, so 65537 becomes 1; a value outside 1 to 4 then makes
      // CreateNewMatContainer throw.
      Notes.iSteelPropCount = unchecked((short)iNewCnt);
      this.CreateNewMatContainer();
      // Maps each old grade to its replacement so the pairs can be re-pointed once copying is
      // done.
      Dictionary<BradetoMaterialBase, BradetoMaterialBase> dictionary = new Dictionary<BradetoMaterialBase, BradetoMaterialBase>();
      foreach (BradetoSteelBase oldSteel in oldMats)
      {
        BradetoSteelBase newSteel = this.CreateNewSteel();
        this.m_Mats.Add(newSteel);
        dictionary[oldSteel] = newSteel;
        newSteel.m_Name = oldSteel.m_Name;
        newSteel.m_Norm = oldSteel.m_Norm;
        // A range is copied only when both rows have it: going from four to two keeps ranges 1 and
        // 2, and going from two to four leaves ranges 3 and 4 at the new rows' defaults.
        if (oldSteel is BradetoSteelT1 && newSteel is BradetoSteelT1)
        {
          BradetoSteelT1 Src1 = (BradetoSteelT1)oldSteel;
          BradetoSteelT1 Dst1 = (BradetoSteelT1)newSteel;
          Dst1.Tmin1 = Src1.Tmin1;
          Dst1.Tmax1 = Src1.Tmax1;
          Dst1.Ry1 = Src1.Ry1;
          Dst1.Ru1 = Src1.Ru1;
          Dst1.Ryn1 = Src1.Ryn1;
          Dst1.Run1 = Src1.Run1;
        }
        if (oldSteel is BradetoSteelT2 && newSteel is BradetoSteelT2)
        {
          BradetoSteelT2 Src2 = (BradetoSteelT2)oldSteel;
          BradetoSteelT2 Dst2 = (BradetoSteelT2)newSteel;
          Dst2.Tmin2 = Src2.Tmin2;
          Dst2.Tmax2 = Src2.Tmax2;
          Dst2.Ry2 = Src2.Ry2;
          Dst2.Ru2 = Src2.Ru2;
          Dst2.Ryn2 = Src2.Ryn2;
          Dst2.Run2 = Src2.Run2;
        }
        if (oldSteel is BradetoSteelT3 && newSteel is BradetoSteelT3)
        {
          BradetoSteelT3 Src3 = (BradetoSteelT3)oldSteel;
          BradetoSteelT3 Dst3 = (BradetoSteelT3)newSteel;
          Dst3.Tmin3 = Src3.Tmin3;
          Dst3.Tmax3 = Src3.Tmax3;
          Dst3.Ry3 = Src3.Ry3;
          Dst3.Ru3 = Src3.Ru3;
          Dst3.Ryn3 = Src3.Ryn3;
          Dst3.Run3 = Src3.Run3;
        }
        if (oldSteel is BradetoSteelT4 && newSteel is BradetoSteelT4)
        {
          BradetoSteelT4 Src4 = (BradetoSteelT4)oldSteel;
          BradetoSteelT4 Dst4 = (BradetoSteelT4)newSteel;
          Dst4.Tmin4 = Src4.Tmin4;
          Dst4.Tmax4 = Src4.Tmax4;
          Dst4.Ry4 = Src4.Ry4;
          Dst4.Ru4 = Src4.Ru4;
          Dst4.Ryn4 = Src4.Ryn4;
          Dst4.Run4 = Src4.Run4;
        }
      }
      foreach (BradetoCombinationBase bradetoCombinationBase in this.m_Combs)
      {
        // Each pair's grade has to be one of the old rows; any other makes the indexer throw
        // KeyNotFoundException.
        bradetoCombinationBase.m_Mat = dictionary[bradetoCombinationBase.m_Mat];
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool CanCombBeAllowed()
    {
      return this.bAllowEdit.op_Implicit();
    }

    /// <summary>
    /// The cast holds because CreateNewCombContainer makes a list of BradetoCombination; iRow has
    /// to be a valid index.
    /// </summary>
    public override void AllowComb(int iRow, [MarshalAs(UnmanagedType.U1)] bool bAllow)
    {
      ((BradetoCombination)this.m_Combs[iRow]).Allowed = bAllow;
    }

    protected override unsafe void ConvertToComb(BradetoProfSteelComb* From, BradetoCombinationBase To)
    {
      // The flag is a short at byte 20, where any nonzero value means allowed; the cost is a float
      // at byte 8 and, unlike grade values, is taken without a unit factor.
      byte* data = (byte*)From;
      ((BradetoCombination)To).Allowed = *(short*)(data + 20) != 0;
      ((BradetoCombination)To).Cost = Module1.FloatToDouble(*(float*)(data + 8));
    }

    protected override void CreateNewCombContainer()
    {
      this.m_Combs = new SortableBindingList<BradetoCombination>(this.bAllowEdit.Ref);
    }

    protected override BradetoSteelBase CreateNewSteel()
    {
      // The same switch as in CreateNewMatContainer and GetMatType, so rows added to m_Mats match
      // the list's element type.
      switch (Notes.iSteelPropCount)
      {
        case 1:
          return new BradetoSteelT1();
        case 2:
          return new BradetoSteelT2();
        case 3:
          return new BradetoSteelT3();
        case 4:
          return new BradetoSteelT4();
        default:
          throw new InvalidOperationException();
      }
    }

    protected override BradetoCombinationBase CreateNewComb()
    {
      return new BradetoCombination();
    }

    protected override void CreateNewMatContainer()
    {
      switch (Notes.iSteelPropCount)
      {
        case 1:
          this.m_Mats = new SortableBindingList<BradetoSteelT1>(this.bAllowEdit.Ref);
          return;
        case 2:
          this.m_Mats = new SortableBindingList<BradetoSteelT2>(this.bAllowEdit.Ref);
          return;
        case 3:
          this.m_Mats = new SortableBindingList<BradetoSteelT3>(this.bAllowEdit.Ref);
          return;
        case 4:
          this.m_Mats = new SortableBindingList<BradetoSteelT4>(this.bAllowEdit.Ref);
          return;
        default:
          throw new InvalidOperationException();
      }
    }

    protected override Type GetMatType()
    {
      switch (Notes.iSteelPropCount)
      {
        case 1:
          return typeof(BradetoSteelT1);
        case 2:
          return typeof(BradetoSteelT2);
        case 3:
          return typeof(BradetoSteelT3);
        case 4:
          return typeof(BradetoSteelT4);
        default:
          throw new InvalidOperationException();
      }
    }

    protected override Type GetCombType()
    {
      return typeof(BradetoCombination);
    }

    protected override unsafe void ConvertFromComb(BradetoCombinationBase From, BradetoProfSteelComb* To)
    {
      // True is written as -1, all bits set, and false as 0; ConvertToComb reads any nonzero short
      // back as true. The cost is narrowed to float without scaling.
      byte* data = (byte*)To;
      *(short*)(data + 20) = (short)(((BradetoCombination)From).Allowed ? -1 : 0);
      *(float*)(data + 8) = (float)((BradetoCombination)From).Cost;
    }
  }
}
