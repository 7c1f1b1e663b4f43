using System;
using System.Collections.Generic;

namespace Bradeto
{
  internal abstract partial class BradetoDbStdBase
  {
    public override List<List<BradetoPoint>> GetSketch(object Prof)
    {
      throw new NotImplementedException();
    }

    public override void AutocompleteProf(int iRow)
    {
      throw new NotImplementedException();
    }

    public override void Validate(TableEnum eT, int iRow, List<BradetoDbBase.Error> Errs)
    {
      throw new NotImplementedException();
    }

    public override void ValidationOptionsDlg()
    {
      throw new NotImplementedException();
    }

    protected virtual unsafe void ConvertProfToDims(BradetoProfData2* Src, BradetoProfDims* Dst)
    {
      throw new NotImplementedException();
    }
  }
}
