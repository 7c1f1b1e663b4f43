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
      // Setting the count to four before any container is built makes new catalogues start with
      // all four ranges.
      Notes.iSteelPropCount = 4;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool AllowChangeMatPropCnt()
    {
      return true;
    }

    /// <summary>
    /// Rebuilds every grade as the row class for the new count and copies only the ranges both
    /// classes have; ranges that are dropped are lost, ranges that are added start at zero. A count
    /// outside 1 to 4 throws in CreateNewMatContainer after Notes.iSteelPropCount has already
    /// changed.
    /// </summary>
    public override void SetNewSteelPropCount(int iNewCnt)
    {
      IBindingList oldMats = this.m_Mats;
      Notes.iSteelPropCount = unchecked((short)iNewCnt);
      this.CreateNewMatContainer();
      // Maps each old grade to its replacement so that existing pairs can be moved onto the new
      // objects below.
      Dictionary<BradetoMaterialBase, BradetoMaterialBase> dictionary = new Dictionary<BradetoMaterialBase, BradetoMaterialBase>();
      foreach (BradetoSteelBase oldSteel in oldMats)
      {
        BradetoSteelBase newSteel = this.CreateNewSteel();
        this.m_Mats.Add(newSteel);
        dictionary[oldSteel] = newSteel;
        newSteel.m_Name = oldSteel.m_Name;
        newSteel.m_Norm = oldSteel.m_Norm;
        if (oldSteel is BradetoSteelT1 && newSteel is BradetoSteelT1)
        {
          BradetoSteelT1 bradetoSteelT1_1 = (BradetoSteelT1)oldSteel;
          BradetoSteelT1 bradetoSteelT1_2 = (BradetoSteelT1)newSteel;
          bradetoSteelT1_2.Tmin1 = bradetoSteelT1_1.Tmin1;
          bradetoSteelT1_2.Tmax1 = bradetoSteelT1_1.Tmax1;
          bradetoSteelT1_2.Ry1 = bradetoSteelT1_1.Ry1;
          bradetoSteelT1_2.Ru1 = bradetoSteelT1_1.Ru1;
          bradetoSteelT1_2.Ryn1 = bradetoSteelT1_1.Ryn1;
          bradetoSteelT1_2.Run1 = bradetoSteelT1_1.Run1;
        }
        if (oldSteel is BradetoSteelT2 && newSteel is BradetoSteelT2)
        {
          BradetoSteelT2 bradetoSteelT2_1 = (BradetoSteelT2)oldSteel;
          BradetoSteelT2 bradetoSteelT2_2 = (BradetoSteelT2)newSteel;
          bradetoSteelT2_2.Tmin2 = bradetoSteelT2_1.Tmin2;
          bradetoSteelT2_2.Tmax2 = bradetoSteelT2_1.Tmax2;
          bradetoSteelT2_2.Ry2 = bradetoSteelT2_1.Ry2;
          bradetoSteelT2_2.Ru2 = bradetoSteelT2_1.Ru2;
          bradetoSteelT2_2.Ryn2 = bradetoSteelT2_1.Ryn2;
          bradetoSteelT2_2.Run2 = bradetoSteelT2_1.Run2;
        }
        if (oldSteel is BradetoSteelT3 && newSteel is BradetoSteelT3)
        {
          BradetoSteelT3 bradetoSteelT3_1 = (BradetoSteelT3)oldSteel;
          BradetoSteelT3 bradetoSteelT3_2 = (BradetoSteelT3)newSteel;
          bradetoSteelT3_2.Tmin3 = bradetoSteelT3_1.Tmin3;
          bradetoSteelT3_2.Tmax3 = bradetoSteelT3_1.Tmax3;
          bradetoSteelT3_2.Ry3 = bradetoSteelT3_1.Ry3;
          bradetoSteelT3_2.Ru3 = bradetoSteelT3_1.Ru3;
          bradetoSteelT3_2.Ryn3 = bradetoSteelT3_1.Ryn3;
          bradetoSteelT3_2.Run3 = bradetoSteelT3_1.Run3;
        }
        if (oldSteel is BradetoSteelT4 && newSteel is BradetoSteelT4)
        {
          BradetoSteelT4 bradetoSteelT4_1 = (BradetoSteelT4)oldSteel;
          BradetoSteelT4 bradetoSteelT4_2 = (BradetoSteelT4)newSteel;
          bradetoSteelT4_2.Tmin4 = bradetoSteelT4_1.Tmin4;
          bradetoSteelT4_2.Tmax4 = bradetoSteelT4_1.Tmax4;
          bradetoSteelT4_2.Ry4 = bradetoSteelT4_1.Ry4;
          bradetoSteelT4_2.Ru4 = bradetoSteelT4_1.Ru4;
          bradetoSteelT4_2.Ryn4 = bradetoSteelT4_1.Ryn4;
          bradetoSteelT4_2.Run4 = bradetoSteelT4_1.Run4;
        }
      }
      // Every pair must refer to a grade from the old list, otherwise the dictionary lookup
      // throws.
      foreach (BradetoCombinationBase bradetoCombinationBase in this.m_Combs)
      {
        bradetoCombinationBase.m_Mat = dictionary[bradetoCombinationBase.m_Mat];
      }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool CanCombBeAllowed()
    {
      return this.bAllowEdit.op_Implicit();
    }

    public override void AllowComb(int iRow, [MarshalAs(UnmanagedType.U1)] bool bAllow)
    {
      ((BradetoCombination)this.m_Combs[iRow]).Allowed = bAllow;
    }

    /// <summary>
    /// The allowed flag is a short at byte 20, where any non-zero value means allowed; the cost is
    /// a float at byte 8 and takes no unit factor.
    /// </summary>
    protected override unsafe void ConvertToComb(BradetoProfSteelComb* From, BradetoCombinationBase To)
    {
      byte* data = (byte*)From;
      ((BradetoCombination)To).Allowed = *(short*)(data + 20) != 0;
      ((BradetoCombination)To).Cost = Module1.dbi(*(float*)(data + 8));
    }

    protected override void CreateNewCombContainer()
    {
      this.m_Combs = new SortableBindingList<BradetoCombination>(this.bAllowEdit.Ref);
    }

    /// <summary>
    /// Cases must match CreateNewMatContainer and GetMatType so rows fit the list type.
    /// </summary>
    protected override BradetoSteelBase CreateNewSteel()
    {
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

    /// <summary>
    /// True is written as -1, so all bits are set in the short; ConvertToComb reads any non-zero
    /// value back as true.
    /// </summary>
    protected override unsafe void ConvertFromComb(BradetoCombinationBase From, BradetoProfSteelComb* To)
    {
      byte* data = (byte*)To;
      *(short*)(data + 20) = (short)(((BradetoCombination)From).Allowed ? -1 : 0);
      *(float*)(data + 8) = (float)((BradetoCombination)From).Cost;
    }
  }
}
