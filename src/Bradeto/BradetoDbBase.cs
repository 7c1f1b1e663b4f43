/*
 * Holds a catalogue's three tables (profiles, materials and their combinations) and the notes
 * saved with the document, while each catalogue kind supplies its own columns, scripts, sketches,
 * validation and row types. CreateNew chooses the derived class from a numeric type code and can
 * build its empty tables. After profile or material rows are added, NormalizeCombs rebuilds the
 * combination table so it keeps one row per profile–material pair. SaveState and LoadState work as
 * a pair: the formatter writes the notes and tables, then the writer appends row positions that
 * LoadState reads back to reconnect each combination to its profile and material. Dispose releases
 * the table pictures and the two shared flags.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using cliext;
using Microsoft.VisualC.StlClr;

namespace Bradeto
{
    abstract class BradetoDbBase: IUndoable, IDisposable
    {
        /// <summary>
        /// One problem found while validating a row: Validate appends these to the caller's list,
        /// with Field naming the column and Text holding the message.
        /// </summary>
        public struct Error
        {
            public String Field;
            public String Text;
        }
        // Interface
        public BradetoDocNotes Notes;
        /// <summary>
        /// LoadState hands this flag's Ref to all three lists as their sort permission, so turning
        /// editing on or off also turns sorting on or off.
        /// </summary>
        public readonly ValueRefAuto<bool> bAllowEdit;
        public readonly ValueRefAuto<bool> bHandleModified;
        public bool bAutoCompleteMode;
        public bool bAutoValidateMode;
        // Tables
        protected IBindingList m_Profs;
        protected IBindingList m_Mats;
        protected IBindingList m_Combs;
        // Icons
        protected System.Drawing.Image[] m_Img;

        /// <summary>
        /// A catalogue starts with empty notes, editing off until the frame enters new mode,
        /// changes handled, and no table pictures.
        /// </summary>
        protected BradetoDbBase()
        {
            Notes = new BradetoDocNotes();
            bAllowEdit = new ValueRefAuto<bool>(false);
            bHandleModified = new ValueRefAuto<bool>(true);
            m_Img = new System.Drawing.Image[3];
        }

        // Methods
        public virtual unsafe void GetPOVState(int iTable, int* pTop, int* pLeft, int* pHideCols, int* pHideRows)
        {
            // Only tables 0 and 1 keep view state in Notes.Pov; for any higher table the
            // out-values stay as the caller set them.
            if (iTable >= 2) return;
            *pTop = Notes.Pov[iTable].top;
            *pLeft = Notes.Pov[iTable].left;
            *pHideCols = Notes.Pov[iTable].hidecols;
            *pHideRows = Notes.Pov[iTable].hiderows;
        }

        public virtual unsafe void SetPOVState(int iTable, int iTop, int iLeft, int iHideCols, int iHideRows)
        {
            // Higher tables keep no view state, so their values are ignored.
            if (iTable >= 2) return;
            Notes.Pov[iTable].top = iTop;
            Notes.Pov[iTable].left = iLeft;
            Notes.Pov[iTable].hidecols = iHideCols;
            Notes.Pov[iTable].hiderows = iHideRows;
        }

        public abstract Type GetColumnType(TableEnum eT, String Col);
        public abstract ViewAttribute GetViewAttributes(TableEnum eT, String Col);
        public abstract UnitsAttribute GetUnitsAttribute(TableEnum eT, String Col);
        public abstract bool AllowChangeMatPropCnt();
        public abstract System.Drawing.Image GetPicture(TableEnum eT);
        public abstract System.Drawing.Image CreateDefIcon();
        public abstract List<List<BradetoPoint>> GetSketch(Object Prof);
        public abstract unsafe void GetSketchMaxRect(double *pXneg, double *pYneg, double *pXpos, double *pYpos);
        public abstract void AutocompleteProf(int iRow);
        public abstract void SetNewSteelPropCount(int iNewCnt);
        public abstract bool CanCombBeAllowed();
        public abstract void AllowComb(int iRow, bool bAllow);
        public abstract bool SupportConstructorMode();
        public abstract void InsertColumn(TableEnum eT, String Title, String Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs);
        public abstract bool CanEditCol(TableEnum eT, int iOrder);
        public abstract unsafe void GetColumnData(TableEnum eT, int iCol, ref String Title, ref String Descr, ColumnEnum *eCol, ref UnitsAttribute Atrs);
        public abstract void SetColumnData(TableEnum eT, int iCol, String Title, String Descr, ColumnEnum eCol, UnitsAttribute Atrs);
        public abstract void DeleteColumn(TableEnum eT, int iCol);
        public abstract bool SetPictureFromClipboard(TableEnum eT);
        public abstract String GetScript(ScriptEnum eScr);
        public abstract void SetScript(ScriptEnum eScr, String Scr);
        public abstract void ScriptsCompile(ref String CompileErrors);
        public abstract void ScriptOptionsDlg();
        public abstract unsafe void OnFontChanged(tagLOGFONTW* NewFont);
        public abstract void Validate(TableEnum eT, int iRow, List<Error> Errs);
        public abstract void ValidationOptionsDlg();
        public abstract unsafe void SaveToFile(char* szPath);

        protected abstract void CreateNewProfContainer();
        protected abstract void CreateNewMatContainer();
        protected abstract void CreateNewCombContainer();
        protected abstract Object CreateCombObj(int iProf, int iMat);
        protected abstract Type GetProfType();
        protected abstract Type GetMatType();
        protected abstract Type GetCombType();

        /// <summary>
        /// Type codes go in steps of 100 from 100 to 1400; any other code, zero included, gives a
        /// custom catalogue.
        /// </summary>
        public static BradetoDbBase CreateNew(int iType, bool bInit)
        {
            BradetoDbBase Db;
            switch(iType) {
                case 100: Db = new BradetoDbStdLeq(); break;
                case 200: Db = new BradetoDbStdLun(); break;
                case 300: Db = new BradetoDbStdI(); break;
                case 400: Db = new BradetoDbStdChannel(); break;
                case 500: Db = new BradetoDbStdSheet(); break;
                case 600: Db = new BradetoDbStdTee(); break;
                case 700: Db = new BradetoDbStdPipe(); break;
                case 800: Db = new BradetoDbStdTubeSq(); break;
                case 900: Db = new BradetoDbStdTubeRc(); break;
                case 1000: Db = new BradetoDbStdClike(); break;
                case 1100: Db = new BradetoDbStdRound(); break;
                case 1200: Db = new BradetoDbStdSquare(); break;
                case 1300: Db = new BradetoDbStdRope(); break;
                case 1400: Db = new BradetoDbStdZ(); break;
                default: Db = new BradetoDbCust(); break;
            }
            // Without bInit, InitNew is skipped, so no font, containers or icon are made here;
            // LoadState is the other way the tables get filled.
            if(bInit) {
                Db.InitNew();
            }
            return Db;
        }

        public virtual IBindingList GetTable(TableEnum eTable)
        {
            switch(eTable)
            {
                case TableEnum.kProfs: return m_Profs;
                case TableEnum.kMats: return m_Mats;
                case TableEnum.kCombs: return m_Combs;
            }
            // Any other table value has no list.
            return null;
        }

        public virtual Type GetRowType(TableEnum eTable)
        {
            switch(eTable)
            {
                case TableEnum.kProfs: return GetProfType();
                case TableEnum.kMats: return GetMatType();
                case TableEnum.kCombs: return GetCombType();
            }
            return null;
        }

        public bool AllowAddRows(TableEnum eTable)
        {
            // Combination rows come only from NormalizeCombs, one per profile–material pair, so
            // the combinations table never takes rows directly.
            return eTable != TableEnum.kCombs;
        }

        public void AddRows(TableEnum eTable, int iCnt)
        {
            if(!AllowAddRows(eTable)) {
                throw new InvalidOperationException();
            }
            IBindingList Tbl = GetTable(eTable);
            // A zero or negative count adds no rows but still runs OnRowsCountChanged below.
            for(int i = iCnt; i > 0; --i)
                Tbl.AddNew();
            // For example, adding 2 profiles to a catalogue with 3 profiles and 2 materials grows
            // the combinations from 6 to 10 rows.
            OnRowsCountChanged(eTable);
        }

        public virtual bool OnSorted(TableEnum eT, String Col)
        {
            bool rc = true;
            // The stored sort name prefers the view name over the column name and puts a non-empty
            // description first: a column with name "C" and description "Price" is stored as
            // "Price, C".
            ViewAttribute Atrs = GetViewAttributes(eT, Col);
            String Name = Col;
            if (Atrs != null) {
                if (Atrs.GetName() != null) {
                    Name = Atrs.GetName();
                }
                if (Atrs.GetDescr() != null && Atrs.GetDescr().Length != 0) {
                    Name = Atrs.GetDescr() + ", " + Name;
                }
            }
            if (eT == TableEnum.kProfs) {
                Notes.Sort = Name;
                Notes.bSortCost = false;
                return rc;
            }
            // For combinations, only the raw column name "Cost" is accepted, whatever its view
            // name is; this sets bSortCost, while a profile sort clears it.
            if (eT == TableEnum.kCombs && Col == "Cost") {
                Notes.Sort = Name;
                Notes.bSortCost = true;
                return rc;
            }
            // Material sorts and other combination columns return false and leave Notes unchanged.
            return false;
        }

        public virtual void OnRowsCountChanged(TableEnum eTable)
        {
            // Changes to the combinations table itself do not trigger a rebuild, since the rebuild
            // removes and adds combination rows.
            if(eTable != TableEnum.kCombs) {
                NormalizeCombs();
            }
        }

        public virtual void SaveState(Stream Strm, BinaryFormatter Formatter, BinaryWriter Writer)
        {
            // LoadState reads these four objects back in exactly this order, and then the integers
            // written below.
            Formatter.Serialize(Strm, Notes);
            Formatter.Serialize(Strm, m_Profs);
            Formatter.Serialize(Strm, m_Mats);
            Formatter.Serialize(Strm, m_Combs);

            // Rows by their index, which LoadState maps back; two rows may share a hash code
            foreach(Object prof in m_Profs) {
                // One integer per profile and per material, followed by two per combination: the
                // positions of its profile and material.
                int iColVal = m_Profs.IndexOf(prof);
                Writer.Write(iColVal);
            }
            foreach(Object mat in m_Mats) {
                int iColVal = m_Mats.IndexOf(mat);
                Writer.Write(iColVal);
            }
            foreach(BradetoCombinationBase comb in m_Combs) {
                int iColProf = m_Profs.IndexOf(comb.m_Prof);
                int iColMat = m_Mats.IndexOf(comb.m_Mat);
                Writer.Write(iColProf);
                Writer.Write(iColMat);
            }
        }

        /// <summary>
        /// A document's stream binds only the types a catalogue holds: this program's own, values,
        /// and the lists, pictures and font of its tables and notes. Any other type refuses the file.
        /// </summary>
        class DocumentBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Enums are not primitive, so the font's style and unit enums are listed here by name.
            /// </summary>
            static readonly Type[] s_Known = { typeof(Object), typeof(String), typeof(List<>), typeof(System.Drawing.Image),
                typeof(System.Drawing.Bitmap), typeof(System.Drawing.Font), typeof(System.Drawing.FontStyle), typeof(System.Drawing.GraphicsUnit) };

            /// <summary>
            /// Arrays are checked by element type, and constructed generics by definition and every
            /// argument: List&lt;String&gt; passes, while Dictionary&lt;String,int&gt; fails
            /// because Dictionary&lt;,&gt; is not listed.
            /// </summary>
            static bool Known(Type T)
            {
                if(T.HasElementType)
                    return Known(T.GetElementType());
                if(T.IsGenericType && !T.IsGenericTypeDefinition)
                    return Known(T.GetGenericTypeDefinition()) && Array.TrueForAll(T.GetGenericArguments(), Known);
                return T.Assembly == typeof(BradetoDbBase).Assembly || T.IsPrimitive || Array.IndexOf(s_Known, T) >= 0;
            }

            public override Type BindToType(String AssemblyName, String TypeName)
            {
                // A name that resolves to no type, or to one that Known rejects, stops loading
                // with a SerializationException.
                Type T = Type.GetType(TypeName + ", " + AssemblyName);
                if(T == null || !Known(T))
                    throw new System.Runtime.Serialization.SerializationException(TypeName);
                return T;
            }
        }

        public virtual void LoadState(Stream Strm, BinaryFormatter Formatter,  BinaryReader Reader)
        {
            // The binder stays set on the caller's formatter after this method returns.
            Formatter.Binder = new DocumentBinder();
            Notes = (BradetoDocNotes) Formatter.Deserialize(Strm);
            m_Profs = (IBindingList) Formatter.Deserialize(Strm);
            m_Mats = (IBindingList) Formatter.Deserialize(Strm);
            // Each list must implement ISortAllowable, or the casts that follow throw
            // InvalidCastException.
            m_Combs = (IBindingList) Formatter.Deserialize(Strm);
            ((ISortAllowable) m_Profs).SetAllowSortRef(bAllowEdit.Ref);
            ((ISortAllowable) m_Mats).SetAllowSortRef(bAllowEdit.Ref);
            ((ISortAllowable) m_Combs).SetAllowSortRef(bAllowEdit.Ref);

            // Fixup comb cols
            Dictionary<int, int> dictProfMap = new Dictionary<int, int>();
            // The maps translate each saved position into the row's position after loading, so the
            // combinations can be rewired to the newly deserialized objects.
            Dictionary<int, int> dictMatMap = new Dictionary<int, int>();
            int iColVal;
            int iI;
            {
                // The Reader has to continue exactly where SaveState's Writer stopped, reading one
                // integer per loaded row.
                for(iI = 0; iI < m_Profs.Count; ++iI) {
                    iColVal = Reader.ReadInt32();
                    dictProfMap[iColVal] = iI;
                }
            }
            {
                for(iI = 0; iI < m_Mats.Count; ++iI) {
                    iColVal = Reader.ReadInt32();
                    dictMatMap[iColVal] = iI;
                }
            }
            // Combinations are read in table order, matching the order SaveState wrote them.
            foreach(BradetoCombinationBase comb in GetTable(TableEnum.kCombs)) {
                int iColProf = Reader.ReadInt32();
                int iColMat = Reader.ReadInt32();
                // A saved position with no entry in the map throws KeyNotFoundException and stops
                // the load.
                comb.m_Prof = (BradetoProfileBase) m_Profs[dictProfMap[iColProf]];
                comb.m_Mat = (BradetoMaterialBase) m_Mats[dictMatMap[iColMat]];
            }
        }

        /// <summary>
        /// Works in three passes: it first marks every pair as missing, then matches existing
        /// combinations to pairs by their keys and removes any whose profile or material is gone,
        /// and finally creates a combination for each pair still unmatched.
        /// </summary>
        public void NormalizeCombs()
        {
            // Restore all combinations
            IBindingList tblProfs = GetTable(TableEnum.kProfs);
            IBindingList tblMats  = GetTable(TableEnum.kMats);
            IBindingList tblCombs = GetTable(TableEnum.kCombs);
            using(CloneableTreeMap mapProfs = new CloneableTreeMap())
            using(MaterialIndexMap mapMats = new MaterialIndexMap())
            using(CombinationMap mapCombs = new CombinationMap())
            {
                // If two profiles share a key, the later row's index replaces the earlier one, so
                // that key yields only one pair.
                for(int i = 0; i < tblProfs.Count; ++i) {
                    mapProfs[new ProfileKey((BradetoProfileBase)tblProfs[i])] = i;
                }
                for(int i = 0; i < tblMats.Count; ++i) {
                    mapMats[new MaterialKey((BradetoMaterialBase)tblMats[i])] = i;
                }

                // Every profile with every material
                ProfileIterator itProf = mapProfs.begin();
                ProfileIterator itProfEnd = mapProfs.end();
                // Every entry starts as null, meaning that no combination row exists yet for this
                // pair.
                while(itProf.op_Inequality(ref itProfEnd)) {
                    MaterialIterator itMat = mapMats.begin();
                    MaterialIterator itMatEnd = mapMats.end();
                    while(itMat.op_Inequality(ref itMatEnd)) {
                        CombinationKey key = new CombinationKey(ProfileIterator.op_MemberSelection(ref itProf).second,
                                                                MaterialIterator.op_MemberSelection(ref itMat).second);
                        mapCombs[key] = null;
                        itMat = MaterialIterator.op_Increment(ref itMat);
                    }
                    itProf = ProfileIterator.op_Increment(ref itProf);
                }

                // Keep existing combinations, drop orphans
                int iIdx = 0;
                // iIdx advances only when a row is kept, because RemoveAt shifts the next row into
                // the same index.
                while(iIdx < m_Combs.Count) {
                    BradetoCombinationBase ccb = (BradetoCombinationBase) m_Combs[iIdx];
                    ProfileKey keyProf = new ProfileKey(ccb.m_Prof);
                    MaterialKey keyMat = new MaterialKey(ccb.m_Mat);
                    ProfileIterator itFoundProf = mapProfs.FindNode(keyProf);
                    ProfileIterator itEndProf = mapProfs.end();
                    if(itFoundProf.op_Inequality(ref itEndProf)) {
                        MaterialIterator itFoundMat = mapMats.find(keyMat);
                        MaterialIterator itEndMat = mapMats.end();
                        if(itFoundMat.op_Inequality(ref itEndMat)) {
                            mapCombs[new CombinationKey(mapProfs[keyProf], mapMats[keyMat])] = ccb;
                            ++iIdx;
                            continue;
                        }
                    }
                    // For example, with 2 profiles and 3 materials and one material then deleted,
                    // the two combinations that used it are removed here, the other 4 are kept,
                    // and none are created.
                    tblCombs.RemoveAt(iIdx);
                }

                // Add missing combinations
                CombinationIterator itComb = mapCombs.begin();
                CombinationIterator itCombEnd = mapCombs.end();
                // New combinations are appended at the end of the table in the map's key order,
                // built from the pair's row indices.
                while(itComb.op_Inequality(ref itCombEnd)) {
                    if(CombinationIterator.op_MemberSelection(ref itComb).second == null) {
                        CombinationKey key = CombinationIterator.op_MemberSelection(ref itComb).first;
                        Object comb = CreateCombObj(key.ProfIndex, key.MatIndex);
                        tblCombs.Add(comb);
                    }
                    itComb = CombinationIterator.op_Increment(ref itComb);
                }
            }
        }

        private void ReleaseImages()
        {
            if(m_Img[0] != null) {
                m_Img[0].Dispose();
            }
            if(m_Img[1] != null) {
                m_Img[1].Dispose();
            }
            if(m_Img[2] != null) {
                m_Img[2].Dispose();
            }
            // The array is set to null after its images are disposed.
            m_Img = null;
        }

        protected virtual void InitNew()
        {
            // The charset value is passed to the Font constructor as given.
            Notes.Font = new System.Drawing.Font("Tahoma", 11, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 204);
            // CreateNew calls this when bInit is set; after the containers it also gives the notes
            // a default small icon.
            CreateNewProfContainer();
            CreateNewMatContainer();
            CreateNewCombContainer();
            Notes.SmallIcon = CreateDefIcon();
        }

        protected virtual void Dispose(bool bDisposing) 
        {
            if(bDisposing)
            {
                // The nested finally blocks make sure each flag is disposed even if releasing the
                // images or the first flag throws.
                try
                {
                    ReleaseImages();
                }
                finally
                {
                    try
                    {
                        ((IDisposable)bHandleModified).Dispose();
                    }
                    finally
                    {
                        ((IDisposable)bAllowEdit).Dispose();
                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The class declares no finalizer, so this call only tells the runtime to skip
            // finalization for this object.
            GC.SuppressFinalize(this);
        }
    }
}
