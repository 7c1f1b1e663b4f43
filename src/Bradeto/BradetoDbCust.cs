using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// Custom catalogue: every table starts with its fixed columns and takes user columns; its
    /// validation, autofill and contours come from the catalogue's scripts.
    /// </summary>
    class BradetoDbCust : BradetoDbBase
    {
        // Source text of each ScriptEnum kind but kAll
        String[] m_Scripts = { "", "", "", "" };
        DotNetScripts m_Scr;
        // The script fields the last good compile declared; null when there was none
        String m_CompiledFields;
        // Bounds of the sketches made so far (x-, y-, x+, y+); null before the first
        double[] m_Rect;

        /// <summary>
        /// Mono's VB provider starts a compiler named vbnc found on PATH: the build puts Roslyn's vbc
        /// under that name in the roslyn folder beside the program (and beside the tests).
        /// </summary>
        static BradetoDbCust()
        {
            String Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "roslyn");
            Environment.SetEnvironmentVariable("PATH", Dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public BradetoDbCust()
        {
            m_Scr = new DotNetScripts();
            m_Scr.SetDefaultVbScriptOptions();
        }

        ITableCust Tbl(TableEnum eT) { return (ITableCust)GetTable(eT); }

        int BaseCount(TableEnum eT) { return Tbl(eT).GetElemBasePropertyCount(); }

        public override Type GetColumnType(TableEnum eT, String Col)
        {
            PropertyListItemDescriptor D = Tbl(eT).GetPropertyData(Col);
            if (D != null)
                return D.GetValueType();
            PropertyInfo Info = GetRowType(eT).GetProperty(Col);
            return Info != null ? Info.PropertyType : null;
        }

        /// <summary>
        /// A user column shows at its position with its own name and description.
        /// </summary>
        public override ViewAttribute GetViewAttributes(TableEnum eT, String Col)
        {
            PropertyListItemDescriptor D = Tbl(eT).GetPropertyData(Col);
            if (D != null)
                return new ViewAttribute(D.m_Data.iOrd, D.m_Data.Name, D.m_Data.Descr);
            PropertyInfo Info = GetRowType(eT).GetProperty(Col);
            return Info != null ? ViewAttribute.Find(Info.GetCustomAttributes(false)) : null;
        }

        public override UnitsAttribute GetUnitsAttribute(TableEnum eT, String Col)
        {
            PropertyListItemDescriptor D = Tbl(eT).GetPropertyData(Col);
            return D != null ? D.m_Data.XData as UnitsAttribute : null;
        }

        public override bool AllowChangeMatPropCnt() { return false; }

        public override System.Drawing.Image GetPicture(TableEnum eT) { return m_Img[(int)eT]; }

        public override System.Drawing.Image CreateDefIcon() { return Module1.LoadArt("Icon14"); }

        /// <summary>
        /// The contours script's points, a new contour at each NewContour; the bounds of every sketch
        /// made so far grow to hold them. What kept the script from running or ending is thrown.
        /// </summary>
        public override List<List<BradetoPoint>> GetSketch(Object Prof)
        {
            List<List<BradetoPoint>> Sketch = new List<List<BradetoPoint>>();
            String Err = RunScript(TableEnum.kProfs, Prof, ScriptEnum.kContours);
            if (Err != null)
                throw new InvalidOperationException(Err);
            List<BradetoPoint> Contour = null;
            foreach (double[] Pt in (List<double[]>)m_Scr.GetFieldValue("PointList"))
            {
                if (Pt == null || Contour == null)
                    Sketch.Add(Contour = new List<BradetoPoint>());
                if (Pt == null)
                    continue;
                Contour.Add(new BradetoPoint { x = Pt[0], y = Pt[1] });
                if (m_Rect == null)
                    m_Rect = new double[] { Pt[0], Pt[1], Pt[0], Pt[1] };
                m_Rect[0] = Math.Min(m_Rect[0], Pt[0]);
                m_Rect[1] = Math.Min(m_Rect[1], Pt[1]);
                m_Rect[2] = Math.Max(m_Rect[2], Pt[0]);
                m_Rect[3] = Math.Max(m_Rect[3], Pt[1]);
            }
            return Sketch;
        }

        /// <summary>
        /// A unit square about the origin until a sketch has points.
        /// </summary>
        public override unsafe void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos)
        {
            double[] R = m_Rect ?? new double[] { -0.5, -0.5, 0.5, 0.5 };
            *pXneg = R[0];
            *pYneg = R[1];
            *pXpos = R[2];
            *pYpos = R[3];
        }

        /// <summary>
        /// The autofill script sets the section's values; a script that cannot run says why, once
        /// for the rows of one command (until the program is idle again).
        /// </summary>
        public override void AutocompleteProf(int iRow)
        {
            Object Row = m_Profs[iRow];
            String Err = RunScript(TableEnum.kProfs, Row, ScriptEnum.kAutofill);
            try
            {
                foreach (PropertyDescriptor Pd in Err == null ? TypeDescriptor.GetProperties(Row) : PropertyDescriptorCollection.Empty)
                {
                    Object Val = ScriptField(Pd.Name) != null ? m_Scr.GetFieldValue(Pd.Name) : null;
                    if (Val != null)
                        Pd.SetValue(Row, Convert.ChangeType(Val, Pd.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            catch (Exception Ex)
            {
                Err = Module1.Format(501, ScriptName(ScriptEnum.kAutofill), Ex.Message);
            }
            if (Err != null && !m_bSaid)
            {
                MessageBox.Show(Err);
                m_bSaid = true;
                Application.Idle += OnIdle;
            }
        }

        bool m_bSaid;

        void OnIdle(Object Sender, EventArgs e)
        {
            m_bSaid = false;
            Application.Idle -= OnIdle;
        }

        public override void SetNewSteelPropCount(int iNewCnt) { throw new InvalidOperationException(); }
        public override bool CanCombBeAllowed() { return false; }
        public override void AllowComb(int iRow, bool bAllow) { throw new InvalidOperationException(); }
        public override bool SupportConstructorMode() { return true; }

        /// <summary>
        /// iOrder is the column's place among all the table's columns, so it is past the fixed
        /// ones; units are kept for a decimal column only.
        /// </summary>
        public override void InsertColumn(TableEnum eT, String Title, String Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs)
        {
            int iBase = BaseCount(eT);
            Tbl(eT).InsertProperty(new PropertyData(Title, Descr, eType, iOrder - iBase, iOrder, eType == ColumnEnum.kDouble ? Atrs : null));
        }

        public override bool CanEditCol(TableEnum eT, int iOrder)
        {
            return iOrder >= BaseCount(eT) && iOrder < Tbl(eT).GetNames().Count;
        }

        public override unsafe void GetColumnData(TableEnum eT, int iCol, ref String Title, ref String Descr, ColumnEnum* eCol, ref UnitsAttribute Atrs)
        {
            PropertyData D = Tbl(eT).GetPropertyData(iCol).m_Data;
            Title = D.Name;
            Descr = D.Descr;
            *eCol = D.eType;
            Atrs = D.XData as UnitsAttribute;
        }

        /// <summary>
        /// A new name must not be taken; a new type converts the values of the column.
        /// </summary>
        public override void SetColumnData(TableEnum eT, int iCol, String Title, String Descr, ColumnEnum eCol, UnitsAttribute Atrs)
        {
            PropertyData D = new PropertyData(Tbl(eT).GetPropertyData(iCol).m_Data);
            if (Title != D.Name && Tbl(eT).GetNames().Contains(Title))
                throw new Exception(Module1.Format(172, Title));
            D.Name = Title;
            D.Descr = Descr;
            D.eType = eCol;
            D.XData = eCol == ColumnEnum.kDouble ? Atrs : null;
            Tbl(eT).SetPropertyData(D);
        }

        public override void DeleteColumn(TableEnum eT, int iCol)
        {
            if (!CanEditCol(eT, iCol))
                throw new InvalidOperationException(Module1.Str(503));
            Tbl(eT).DeleteProperty(iCol - BaseCount(eT));
        }

        public override bool SetPictureFromClipboard(TableEnum eT)
        {
            Type X11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            System.Drawing.Image Img = X11 != null ? X11ClipboardImage(X11) : Clipboard.ContainsImage() ? Clipboard.GetImage() : null;
            if (Img == null)
                return false;
            m_Img[(int)eT] = Img;
            return true;
        }

        /// <summary>
        /// Mono's X11 clipboard hands out text only (its Clipboard.GetImage fails on another program's
        /// image and ends the process). An image the program put there is taken from
        /// the driver's own clipboard data; one that another program holds is read through GTK (a
        /// library Mono's Windows Forms depends on), as PNG.
        /// </summary>
        static System.Drawing.Image X11ClipboardImage(Type X11)
        {
            Func<String, Object> Field = Name => X11.GetField(Name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (XGetSelectionOwner((IntPtr)Field("DisplayHandle"), (IntPtr)Field("CLIPBOARD")) == (IntPtr)Field("FosterParent"))
            {
                Object Data = Field("Clipboard");
                return (bool)Data.GetType().GetProperty("IsSourceImage").GetValue(Data, null)
                    ? (System.Drawing.Image)Data.GetType().GetMethod("GetImage").Invoke(Data, null) : null;
            }
            int iArgs = 0;
            IntPtr Args = IntPtr.Zero, Buf, Err;
            UIntPtr Size;
            try
            {
                if (!gtk_init_check(ref iArgs, ref Args))
                    return null;
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            IntPtr Pixbuf = gtk_clipboard_wait_for_image(gtk_clipboard_get(gdk_atom_intern("CLIPBOARD", false)));
            if (Pixbuf == IntPtr.Zero)
                return null;
            byte[] Png = new byte[0];
            if (gdk_pixbuf_save_to_bufferv(Pixbuf, out Buf, out Size, "png", IntPtr.Zero, IntPtr.Zero, out Err))
            {
                Png = new byte[(int)Size];
                System.Runtime.InteropServices.Marshal.Copy(Buf, Png, 0, Png.Length);
                g_free(Buf);
            }
            g_object_unref(Pixbuf);
            return Png.Length > 0 ? new System.Drawing.Bitmap(new MemoryStream(Png)) : null;
        }

        [DllImport("libX11")] static extern IntPtr XGetSelectionOwner(IntPtr Display, IntPtr Selection);
        [DllImport("libgtk-x11-2.0.so.0")] static extern bool gtk_init_check(ref int Argc, ref IntPtr Argv);
        [DllImport("libgdk-x11-2.0.so.0")] static extern IntPtr gdk_atom_intern(String Name, bool bOnlyIfExists);
        [DllImport("libgtk-x11-2.0.so.0")] static extern IntPtr gtk_clipboard_get(IntPtr Selection);
        [DllImport("libgtk-x11-2.0.so.0")] static extern IntPtr gtk_clipboard_wait_for_image(IntPtr Clipboard);
        [DllImport("libgdk_pixbuf-2.0.so.0")] static extern bool gdk_pixbuf_save_to_bufferv(IntPtr Pixbuf, out IntPtr Buf, out UIntPtr Size, String Type, IntPtr Keys, IntPtr Values, out IntPtr Error);
        [DllImport("libglib-2.0.so.0")] static extern void g_free(IntPtr Mem);
        [DllImport("libgobject-2.0.so.0")] static extern void g_object_unref(IntPtr Obj);

        /// <summary>
        /// kAll gives the whole source that Compile scripts compiles.
        /// </summary>
        public override String GetScript(ScriptEnum eScr)
        {
            return eScr == ScriptEnum.kAll ? Source() : m_Scripts[(int)eScr];
        }

        public override void SetScript(ScriptEnum eScr, String Scr) { m_Scripts[(int)eScr] = Scr ?? ""; }

        /// <summary>
        /// The errors, one per line, name the script and the line in it; none when the compile
        /// succeeded.
        /// </summary>
        public override void ScriptsCompile(ref String CompileErrors)
        {
            String Fields = ScriptFields();
            CompileErrors = m_Scr.Compile(Source());
            m_CompiledFields = CompileErrors.Length == 0 ? Fields : null;
        }

        public override void ScriptOptionsDlg()
        {
            using (ScriptOptionsForm Dlg = new ScriptOptionsForm(GetScriptOptions()))
                if (Dlg.ShowDialog() == DialogResult.OK)
                    SetScriptOptions(Dlg.Options);
        }

        /// <summary>
        /// The language, the references separated by commas, and the compiler options.
        /// </summary>
        public String[] GetScriptOptions()
        {
            String[] Refs = new String[m_Scr.GetRefs().Count];
            m_Scr.GetRefs().CopyTo(Refs, 0);
            return new String[] { m_Scr.GetLanguage(), String.Join(", ", Refs), m_Scr.GetCompilerOptions() };
        }

        public void SetScriptOptions(String[] Ops)
        {
            if (Ops[0] != m_Scr.GetLanguage())
                m_Scr.SetLanguage(Ops[0]);
            StringCollection Refs = new StringCollection();
            Refs.AddRange(Ops[1].Split(','));
            m_Scr.SetRefs(Refs);
            m_Scr.SetCompilerOptions(Ops[2]);
        }

        public override unsafe void OnFontChanged(tagLOGFONTW* NewFont)
        {
            Notes.Font = Module1.FontFromLogFont(NewFont);
        }

        /// <summary>
        /// The validate script's errors; an error on a field the table lacks, or what kept the
        /// script from running or ending, marks the whole row.
        /// </summary>
        public override void Validate(TableEnum eT, int iRow, List<Error> Errs)
        {
            String Err = RunScript(eT, GetTable(eT)[iRow], ScriptEnum.kValidate);
            if (Err != Module1.Str(500))
                foreach (String[] E in (List<String[]>)m_Scr.GetFieldValue("ErrorList"))
                    Errs.Add(new Error { Field = Tbl(eT).GetNames().Contains(E[0]) ? E[0] : null, Text = E[1] });
            if (Err != null)
                Errs.Add(new Error { Text = Err });
        }

        public override void ValidationOptionsDlg() { }
        public override unsafe void SaveToFile(char* szPath) { throw new InvalidOperationException(); }

        /// <summary>
        /// After the tables: the pictures, the scripts and the script options.
        /// </summary>
        public override void SaveState(Stream Strm, BinaryFormatter Formatter, BinaryWriter Writer)
        {
            base.SaveState(Strm, Formatter, Writer);
            Formatter.Serialize(Strm, m_Img);
            Formatter.Serialize(Strm, m_Scripts);
            Formatter.Serialize(Strm, GetScriptOptions());
        }

        public override void LoadState(Stream Strm, BinaryFormatter Formatter, BinaryReader Reader)
        {
            base.LoadState(Strm, Formatter, Reader);
            ((SortableBindingListCust<BradetoProfileCust>)m_Profs).RestoreDescriptions();
            ((SortableBindingListCust<BradetoMaterialCust>)m_Mats).RestoreDescriptions();
            ((SortableBindingListCust<BradetoCombinationCust>)m_Combs).RestoreDescriptions();
            m_Img = (System.Drawing.Image[])Formatter.Deserialize(Strm);
            m_Scripts = (String[])Formatter.Deserialize(Strm);
            SetScriptOptions((String[])Formatter.Deserialize(Strm));
        }

        protected override void CreateNewProfContainer() { m_Profs = new BradetoTableCust<BradetoProfileCust>(bAllowEdit.Ref); }
        protected override void CreateNewMatContainer() { m_Mats = new BradetoTableCust<BradetoMaterialCust>(bAllowEdit.Ref); }
        protected override void CreateNewCombContainer() { m_Combs = new BradetoTableCust<BradetoCombinationCust>(bAllowEdit.Ref); }

        protected override Object CreateCombObj(int iProf, int iMat)
        {
            BradetoCombinationCust Comb = ((SortableBindingListCust<BradetoCombinationCust>)m_Combs).NewElem();
            Comb.m_Prof = (BradetoProfileBase)m_Profs[iProf];
            Comb.m_Mat = (BradetoMaterialBase)m_Mats[iMat];
            return Comb;
        }

        protected override Type GetProfType() { return typeof(BradetoProfileCust); }
        protected override Type GetMatType() { return typeof(BradetoMaterialCust); }
        protected override Type GetCombType() { return typeof(BradetoCombinationCust); }

        // Scripts

        static readonly String[] s_TableNames = { "Sections", "Grades", "Combinations" };

        static String ScriptName(ScriptEnum eScr) { return eScr.ToString().Substring(1); }

        /// <summary>
        /// The script's field for a column: text, integer and decimal columns keep their type,
        /// others (a combination's section and grade) are text; a name that two tables give
        /// different types is an Object; a name that is no identifier has no field.
        /// </summary>
        Dictionary<String, Type> ScriptFieldTypes()
        {
            Dictionary<String, Type> Fields = new Dictionary<String, Type>();
            for (TableEnum eT = TableEnum.kProfs; eT <= TableEnum.kCombs; ++eT)
            {
                StringCollection Names = Tbl(eT).GetNames();
                List<Type> Types = Tbl(eT).GetTypes();
                for (int i = 0; i < Names.Count; ++i)
                {
                    Type T = Types[i] == typeof(int) || Types[i] == typeof(double) ? Types[i] : typeof(String);
                    if (CodeGenerator.IsValidLanguageIndependentIdentifier(Names[i]))
                        Fields[Names[i]] = Fields.ContainsKey(Names[i]) && Fields[Names[i]] != T ? typeof(Object) : T;
                }
            }
            return Fields;
        }

        String ScriptFields()
        {
            String Res = "";
            foreach (KeyValuePair<String, Type> F in ScriptFieldTypes())
                Res += F.Key + " " + F.Value + ";";
            return Res;
        }

        Type ScriptField(String Name)
        {
            Type T;
            return ScriptFieldTypes().TryGetValue(Name, out T) ? T : null;
        }

        /// <summary>
        /// One class Row in the scripts' language: Table, a field per column, the lists that
        /// AddError, AddPoint and NewContour fill, the user data script as members, and a method per
        /// script, each script's lines marked as its own.
        /// </summary>
        String Source()
        {
            CodeTypeDeclaration Row = new CodeTypeDeclaration("Row");
            Row.Members.Add(new CodeMemberField(typeof(String), "Table") { Attributes = MemberAttributes.Public });
            foreach (KeyValuePair<String, Type> F in ScriptFieldTypes())
                Row.Members.Add(new CodeMemberField(F.Value, F.Key) { Attributes = MemberAttributes.Public });
            AddList(Row, "ErrorList", typeof(String[]), "AddError", "Field", "Text");
            AddList(Row, "PointList", typeof(double[]), "AddPoint", "X", "Y");
            CodeMemberMethod NewContour = new CodeMemberMethod { Name = "NewContour", Attributes = MemberAttributes.Public | MemberAttributes.Final };
            NewContour.Statements.Add(new CodeMethodInvokeExpression(new CodeFieldReferenceExpression(null, "PointList"), "Add", new CodePrimitiveExpression(null)));
            Row.Members.Add(NewContour);
            Row.Members.Add(new CodeSnippetTypeMember(m_Scripts[(int)ScriptEnum.kUserData]) { LinePragma = new CodeLinePragma(ScriptName(ScriptEnum.kUserData), 1) });
            for (ScriptEnum eScr = ScriptEnum.kValidate; eScr <= ScriptEnum.kContours; ++eScr)
            {
                CodeMemberMethod Sub = new CodeMemberMethod { Name = ScriptName(eScr), Attributes = MemberAttributes.Public | MemberAttributes.Final };
                Sub.Statements.Add(new CodeSnippetStatement(m_Scripts[(int)eScr]) { LinePragma = new CodeLinePragma(ScriptName(eScr), 1) });
                Row.Members.Add(Sub);
            }
            CodeNamespace Ns = new CodeNamespace();
            Ns.Types.Add(Row);
            CodeCompileUnit Unit = new CodeCompileUnit();
            // VB source states Option Explicit: as the compiler options say
            Unit.UserData["RequireVariableDeclaration"] = !m_Scr.GetCompilerOptions().Contains("/optionexplicit-");
            Unit.Namespaces.Add(Ns);
            StringWriter Src = new StringWriter();
            CodeDomProvider.CreateProvider(m_Scr.GetLanguage()).GenerateCodeFromCompileUnit(Unit, Src, new CodeGeneratorOptions());
            return Src.ToString();
        }

        /// <summary>
        /// A public list of T, and a method adding a T made of its two parameters.
        /// </summary>
        static void AddList(CodeTypeDeclaration Row, String List, Type T, String Add, String P1, String P2)
        {
            CodeTypeReference ListT = new CodeTypeReference(typeof(List<>).FullName, new CodeTypeReference(T));
            Row.Members.Add(new CodeMemberField(ListT, List) { Attributes = MemberAttributes.Public, InitExpression = new CodeObjectCreateExpression(ListT) });
            CodeMemberMethod M = new CodeMemberMethod { Name = Add, Attributes = MemberAttributes.Public | MemberAttributes.Final };
            M.Parameters.Add(new CodeParameterDeclarationExpression(T.GetElementType(), P1));
            M.Parameters.Add(new CodeParameterDeclarationExpression(T.GetElementType(), P2));
            M.Statements.Add(new CodeMethodInvokeExpression(new CodeFieldReferenceExpression(null, List), "Add",
                new CodeArrayCreateExpression(T, new CodeArgumentReferenceExpression(P1), new CodeArgumentReferenceExpression(P2))));
            Row.Members.Add(M);
        }

        /// <summary>
        /// Gives a new script object Row's values and runs one script on it; the text of what kept
        /// it from running, or null.
        /// </summary>
        String RunScript(TableEnum eT, Object Row, ScriptEnum eScr)
        {
            if (m_CompiledFields == null || m_CompiledFields != ScriptFields())
                return Module1.Str(500);
            m_Scr.CreateInstance("Row");
            m_Scr.SetFieldValue("Table", s_TableNames[(int)eT]);
            foreach (PropertyDescriptor Pd in TypeDescriptor.GetProperties(Row))
            {
                Type T = ScriptField(Pd.Name);
                Object Val = Pd.GetValue(Row);
                if (T != null)
                    m_Scr.SetFieldValue(Pd.Name, T == typeof(String) ? Convert.ToString(Val) : Val);
            }
            try
            {
                m_Scr.CallFunction(ScriptName(eScr), null);
            }
            catch (TargetInvocationException Ex)
            {
                return Module1.Format(501, ScriptName(eScr), Ex.InnerException.Message);
            }
            return null;
        }
    }

    /// <summary>
    /// A custom table gives the grid its columns, user columns too, as a row of its own has them:
    /// Mono's binding takes a list's columns from its item type unless the list is an ITypedList.
    /// </summary>
    [Serializable]
    class BradetoTableCust<Telem> : SortableBindingListCust<Telem>, ITypedList where Telem : class, IPropertyList, new()
    {
        public BradetoTableCust(ValueRef<bool> AllowBradeto) : base(AllowBradeto) { }

        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return ((ICustomTypeDescriptor)NewElem()).GetProperties();
        }

        public String GetListName(PropertyDescriptor[] listAccessors) { return typeof(Telem).Name; }
    }
}
