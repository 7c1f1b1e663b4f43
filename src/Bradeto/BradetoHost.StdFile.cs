using System;

namespace Bradeto
{
    partial class BradetoHost
    {
        public void ExportStdFile() { throw new NotImplementedException(); }
        public void ImportStdFile() { throw new NotImplementedException(); }
    }
}
