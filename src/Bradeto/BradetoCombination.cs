using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bradeto
{
  /// <summary>
  /// Section and grade pair with a cost and an allowed flag, used by BradetoDbStdBaseNoRope.
  /// </summary>
  [Serializable]
  internal class BradetoCombination : BradetoCombinationBase
  {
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

    private bool _Allowed;
    [ViewAttribute(3, 252, 253)]
    public bool Allowed
    {
      // U1 marshals the flag as a single byte for native callers.
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this._Allowed;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this._Allowed = value;
      }
    }
  }
}
