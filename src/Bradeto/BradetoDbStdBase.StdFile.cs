using System;

namespace Bradeto
{
  internal abstract partial class BradetoDbStdBase
  {
    public override unsafe void SaveToFile(char* szPath)
    {
      throw new NotImplementedException();
    }
  }
}
