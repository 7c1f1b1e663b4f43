using System;

namespace Bradeto
{
    partial class BradetoHost
    {
        public void InsertColumnCmd() { throw new NotImplementedException(); }
        public void EditColumnCmd() { throw new NotImplementedException(); }
        public void DeleteColumnCmd() { throw new NotImplementedException(); }
        public void ScriptsCmd() { throw new NotImplementedException(); }
        public void CompileScriptsCmd() { throw new NotImplementedException(); }
        public void ScriptOptionsCmd() { throw new NotImplementedException(); }
    }
}
