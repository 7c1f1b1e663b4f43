/*
 * Grade row with only a name and a norm: the new properties re-expose the base fields so
 * ViewAttribute can place them first, and ConvertToSteel fills nothing for it.
 */
using System;
using System.Windows.Forms;

namespace Bradeto
{
  [Serializable]
  internal class BradetoSteelR : BradetoSteelBase
  {
    [ViewAttribute(0, 0, 280)]
    public new string Name
    {
      get
      {
        return base.m_Name;
      }
      set
      {
        base.m_Name = value;
      }
    }

    [ViewAttribute(1, 240, 241)]
    public new string Norm
    {
      get
      {
        return base.m_Norm;
      }
      set
      {
        base.m_Norm = value;
      }
    }
  }
}
