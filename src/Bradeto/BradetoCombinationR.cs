/*
 * Row for a section and grade pair that holds a cost and two force values, N and Nn; their Units
 * attribute selects the ForceLimit unit, which GetUnitsAttribute finds through reflection.
 */
using System;
using System.Windows.Forms;

namespace Bradeto
{
  [Serializable]
  internal class BradetoCombinationR : BradetoCombinationBase
  {
    /// <summary>
    /// Cost has no Units attribute, so GetUnitsAttribute falls back to the attributes of type
    /// double and returns null for it.
    /// </summary>
    private double _Cost;
    [ViewAttribute(2, 254, 255)]
    public double Cost
    {
      get
      {
        return this._Cost;
      }
      set
      {
        this._Cost = value;
      }
    }

    private double _N;
    [ViewAttribute(3, 282)]
    [Units("Material properties", "ForceLimit")]
    public double N
    {
      get
      {
        return this._N;
      }
      set
      {
        this._N = value;
      }
    }

    private double _Nn;
    [ViewAttribute(4, 281)]
    [Units("Material properties", "ForceLimit")]
    public double Nn
    {
      get
      {
        return this._Nn;
      }
      set
      {
        this._Nn = value;
      }
    }
  }
}
