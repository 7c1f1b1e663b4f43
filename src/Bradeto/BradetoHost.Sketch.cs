using System;

namespace Bradeto
{
    partial class BradetoHost
    {
        public void ShowSketch() { throw new NotImplementedException(); }
    }
}
