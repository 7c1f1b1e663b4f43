/*
 * Widest grade row, adding a fourth range to BradetoSteelT3; it is the row class for a count of
 * four, the count a new BradetoDbStdBaseNoRope starts with, and only rows of this class reach
 * record slots 18 to 23.
 */
using System;
using System.Windows.Forms;

namespace Bradeto
{
  [Serializable]
  internal class BradetoSteelT4 : BradetoSteelT3
  {
    private double _Tmin4;
    /// <summary>
    /// Orders 20 to 25 follow BradetoSteelT3's 14 to 19; the second numbers 242 to 247 repeat per
    /// range, so columns of each range share the same texts.
    /// </summary>
    [ViewAttribute(20, 242)]
    [Units("Cross Section", "Dimensions")]
    public double Tmin4
    {
      get
      {
        return this._Tmin4;
      }
      set
      {
        this._Tmin4 = value;
      }
    }

    private double _Tmax4;
    [ViewAttribute(21, 243)]
    [Units("Cross Section", "Dimensions")]
    public double Tmax4
    {
      get
      {
        return this._Tmax4;
      }
      set
      {
        this._Tmax4 = value;
      }
    }

    /// <summary>
    /// Stress values go to slots 22 (Ry4), 23 (Ru4), 20 (Ryn4) and 21 (Run4), scaled by kN_cm2,
    /// while Tmin4 and Tmax4 take slots 18 and 19, scaled by cm.
    /// </summary>
    private double _Ry4;
    [ViewAttribute(22, 244)]
    [Units("Material properties", "StressLimit")]
    public double Ry4
    {
      get
      {
        return this._Ry4;
      }
      set
      {
        this._Ry4 = value;
      }
    }

    private double _Ru4;
    [ViewAttribute(23, 245)]
    [Units("Material properties", "StressLimit")]
    public double Ru4
    {
      get
      {
        return this._Ru4;
      }
      set
      {
        this._Ru4 = value;
      }
    }

    private double _Ryn4;
    [ViewAttribute(24, 246)]
    [Units("Material properties", "StressLimit")]
    public double Ryn4
    {
      get
      {
        return this._Ryn4;
      }
      set
      {
        this._Ryn4 = value;
      }
    }

    private double _Run4;
    [ViewAttribute(25, 247)]
    [Units("Material properties", "StressLimit")]
    public double Run4
    {
      get
      {
        return this._Run4;
      }
      set
      {
        this._Run4 = value;
      }
    }
  }
}
