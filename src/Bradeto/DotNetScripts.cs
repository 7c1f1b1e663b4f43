/*
 * Compiles script source text at run time through a CodeDom provider and then drives an object
 * from the result by reflection. The steps must run in order. First SetLanguage or
 * SetDefaultVbScriptOptions creates the provider, and SetRefs and SetCompilerOptions fill the
 * shared compiler parameters. Next, Compile returns the error text, which is empty on success.
 * CreateInstance then builds a named type from that assembly. Only after that can SetFieldValue,
 * GetFieldValue and CallFunction reach the instance. Each new Compile drops the previous instance,
 * so CreateInstance must run again after it.
 */
using System;
using System.Text;
using System.CodeDom.Compiler;
using System.Reflection;
using System.CodeDom;
using Microsoft.CSharp;
using System.Collections.Specialized;
using Microsoft.VisualBasic;

namespace Bradeto
{
    class DotNetScripts
    {
        private String m_Language;
        private CodeDomProvider     m_Cl;
        private CompilerParameters  m_ClParams;
        /// <summary>
        /// Stays null until a compile runs, and is reset to null when the provider throws.
        /// CreateInstance and IsCompiled test it.
        /// </summary>
        private CompilerResults     m_ClRes;
        private Object m_ScriptObj;
        private Type m_ScriptObjT;


        public DotNetScripts() 
        {
            m_ClParams = new System.CodeDom.Compiler.CompilerParameters();

            // The compiled assembly is kept in memory and reached through CompiledAssembly, not
            // through a file path.
            m_ClParams.GenerateInMemory = true;
        }

        private string m_Ops;
        public void SetDefaultVbScriptOptions()
        {

            SetLanguage("VB");
            StringCollection Refs = new StringCollection();
            Refs.Add("System.dll");
            SetRefs(Refs);
            // These options turn off VB's Option Explicit and import System, System.Math and
            // Microsoft.VisualBasic. Scripts can then use undeclared variables and call Math
            // functions without qualification.
            SetCompilerOptions("/optionexplicit- /imports:System,System.Math,Microsoft.VisualBasic");
        }

        public String GetLanguage ()
        {
            return m_Language;
        }
        public void SetLanguage (String DotNetLanguage) 
        {
            // The provider is created before the name is stored, so a name that CreateProvider
            // rejects leaves m_Language unchanged.
            m_Cl=CodeDomProvider.CreateProvider(DotNetLanguage);
            m_Language=DotNetLanguage;
        }

        public void SetRefs(StringCollection Refs)
        {
            // The list replaces the previous references rather than adding to them. Null and blank
            // entries are skipped, and the others are trimmed, so " System.dll " becomes
            // "System.dll".
            m_ClParams.ReferencedAssemblies.Clear();
            foreach (string s in Refs)
            {
                if (s == null)
                    continue;
                string S = s.Trim();
                if (S.Length == 0)
                    continue;
                m_ClParams.ReferencedAssemblies.Add(S);

            }
        }

        public StringCollection GetRefs()
        {
            // A new collection is returned, so a caller changing it does not alter the compiler
            // parameters.
            StringCollection Refs = new StringCollection();
            foreach (string s in m_ClParams.ReferencedAssemblies)
            {
                Refs.Add(s);
            }

            return Refs;
        }

        public void SetCompilerOptions(String Ops)
        {
            m_ClParams.CompilerOptions=Ops;
        }

        public String GetCompilerOptions()
        {
            return m_ClParams.CompilerOptions;
        }

        public String Compile(String SrcCode)
        {
            // Dropping the old instance here means a later field or method call cannot reach an
            // object from a previous script.
            m_ScriptObjT = null;
            m_ScriptObj = null;
            // Mono's providers keep their output file in the parameters, and load an earlier compile's file when a compiler writes none
            m_ClParams.OutputAssembly = null;
            try
            {
                m_ClRes=m_Cl.CompileAssemblyFromSource(m_ClParams, new string[] { SrcCode });
            }
            catch (Exception Ex)
            {
                // Mono's providers throw when the compiler produced no assembly: that is the compile's error
                m_ClRes = null;
                return Ex.Message + "\r\n";
            }

            StringBuilder Err = new StringBuilder();
             if (m_ClRes.Errors.HasErrors) 
            { 
                int iEr;
                int iCount = m_ClRes.Errors.Count;
                for (iEr=0;iEr<iCount;iEr++)
                {
                    // Mono's CompilerError.ToString doubles the level ("error error BC30451") and
                    // puts a script's name in the temporary folder: the name, line and text plainly.
                    CompilerError E = m_ClRes.Errors[iEr];
                    Err.Append(E.FileName.Length > 0 ? System.IO.Path.GetFileName(E.FileName) + "(" + E.Line + "): " + E.ErrorText : E.ErrorText);
                    Err.Append("\r\n");
                }
            }


            return Err.ToString();     

        }

        public bool IsCompiled()
        {
            // True after a Compile call whose compiler ran, even one with errors.
            return m_ClRes != null;
        }

        public void CreateInstance(String TypeName)
        {
            // A compile that ran but reported errors is refused here just like a missing compile.
            if (m_ClRes != null && m_ClRes.Errors.HasErrors == false)
            {
                // If the name is not in the assembly, GetType with false returns null and
                // CreateInstance also gives null, so both stay null.
                m_ScriptObjT = m_ClRes.CompiledAssembly.GetType(TypeName, false);
                m_ScriptObj = m_ClRes.CompiledAssembly.CreateInstance(TypeName);

            }
            else
            {
                throw new Exception("Compile before run!");
            }

        }

        public void SetFieldValue(string FieldName, object Value)
        {

            // Type.GetField(string) finds only public fields, and the value must be assignable to
            // the field's type.
            m_ScriptObjT.GetField(FieldName).SetValue(m_ScriptObj, Value);
        }

        public object GetFieldValue(string FieldName)
        {

            return m_ScriptObjT.GetField(FieldName).GetValue(m_ScriptObj);
        }

        public object CallFunction(String Name, object[] Params)
        {

            // Type.GetMethod(string) finds only public methods and throws AmbiguousMatchException
            // for an overloaded name. Params must match the method's parameters in count and type.
            return m_ScriptObjT.GetMethod(Name).Invoke(m_ScriptObj, Params);
        }

    }
}
