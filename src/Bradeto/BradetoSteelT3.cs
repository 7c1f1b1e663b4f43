/*
 * Grade row adding a third range to BradetoSteelT2: a span Tmin3 to Tmax3 in dimension units and
 * four stress limits. ConvertToSteel and ConvertFromSteel map them to record slots 12 to 17, and
 * SetNewSteelPropCount copies them only between rows that both inherit this class.
 */
using System;
using System.Windows.Forms;

namespace Bradeto
{
  [Serializable]
  internal class BradetoSteelT3 : BradetoSteelT2
  {
    private double _Tmin3;
    /// <summary>
    /// ViewAttribute orders 14 to 19 continue after BradetoSteelT2's columns, so the table shows ranges
    /// in sequence.
    /// </summary>
    [ViewAttribute(14, 242)]
    [Units("Cross Section", "Dimensions")]
    public double Tmin3
    {
      get
      {
        return this._Tmin3;
      }
      set
      {
        this._Tmin3 = value;
      }
    }

    private double _Tmax3;
    [ViewAttribute(15, 243)]
    [Units("Cross Section", "Dimensions")]
    public double Tmax3
    {
      get
      {
        return this._Tmax3;
      }
      set
      {
        this._Tmax3 = value;
      }
    }

    /// <summary>
    /// Columns run Ry3, Ru3, Ryn3, Run3, but the record holds Ryn3, Run3, Ry3, Ru3 in slots 14 to
    /// 17, so column order does not follow slot order.
    /// </summary>
    private double _Ry3;
    [ViewAttribute(16, 244)]
    [Units("Material properties", "StressLimit")]
    public double Ry3
    {
      get
      {
        return this._Ry3;
      }
      set
      {
        this._Ry3 = value;
      }
    }

    private double _Ru3;
    [ViewAttribute(17, 245)]
    [Units("Material properties", "StressLimit")]
    public double Ru3
    {
      get
      {
        return this._Ru3;
      }
      set
      {
        this._Ru3 = value;
      }
    }

    private double _Ryn3;
    [ViewAttribute(18, 246)]
    [Units("Material properties", "StressLimit")]
    public double Ryn3
    {
      get
      {
        return this._Ryn3;
      }
      set
      {
        this._Ryn3 = value;
      }
    }

    private double _Run3;
    [ViewAttribute(19, 247)]
    [Units("Material properties", "StressLimit")]
    public double Run3
    {
      get
      {
        return this._Run3;
      }
      set
      {
        this._Run3 = value;
      }
    }
  }
}
