using System;
using System.Collections.Generic;

namespace Bradeto
{
    /// <summary>
    /// Custom catalogue: every table starts with its fixed columns and takes user columns; its
    /// validation, autofill and contours come from the catalogue's scripts.
    /// </summary>
    class BradetoDbCust : BradetoDbBase
    {
        public override Type GetColumnType(TableEnum eT, String Col) { throw new NotImplementedException(); }
        public override ViewAttribute GetViewAttributes(TableEnum eT, String Col) { throw new NotImplementedException(); }
        public override UnitsAttribute GetUnitsAttribute(TableEnum eT, String Col) { throw new NotImplementedException(); }
        public override bool AllowChangeMatPropCnt() { return false; }
        public override System.Drawing.Image GetPicture(TableEnum eT) { throw new NotImplementedException(); }
        public override System.Drawing.Image CreateDefIcon() { return Module1.LoadArt("Icon14"); }
        public override List<List<BradetoPoint>> GetSketch(Object Prof) { throw new NotImplementedException(); }
        public override unsafe void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos) { throw new NotImplementedException(); }
        public override void AutocompleteProf(int iRow) { throw new NotImplementedException(); }
        public override void SetNewSteelPropCount(int iNewCnt) { throw new InvalidOperationException(); }
        public override bool CanCombBeAllowed() { return false; }
        public override void AllowComb(int iRow, bool bAllow) { throw new InvalidOperationException(); }
        public override bool SupportConstructorMode() { return true; }
        public override void InsertColumn(TableEnum eT, String Title, String Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs) { throw new NotImplementedException(); }
        public override bool CanEditCol(TableEnum eT, int iOrder) { throw new NotImplementedException(); }
        public override unsafe void GetColumnData(TableEnum eT, int iCol, ref String Title, ref String Descr, ColumnEnum* eCol, ref UnitsAttribute Atrs) { throw new NotImplementedException(); }
        public override void SetColumnData(TableEnum eT, int iCol, String Title, String Descr, ColumnEnum eCol, UnitsAttribute Atrs) { throw new NotImplementedException(); }
        public override void DeleteColumn(TableEnum eT, int iCol) { throw new NotImplementedException(); }
        public override bool SetPictureFromClipboard(TableEnum eT) { throw new NotImplementedException(); }
        public override String GetScript(ScriptEnum eScr) { throw new NotImplementedException(); }
        public override void SetScript(ScriptEnum eScr, String Scr) { throw new NotImplementedException(); }
        public override void ScriptsCompile(ref String CompileErrors) { throw new NotImplementedException(); }
        public override void ScriptOptionsDlg() { throw new NotImplementedException(); }
        public override unsafe void OnFontChanged(tagLOGFONTW* NewFont) { throw new NotImplementedException(); }
        public override void Validate(TableEnum eT, int iRow, List<Error> Errs) { throw new NotImplementedException(); }
        public override void ValidationOptionsDlg() { throw new NotImplementedException(); }
        public override unsafe void SaveToFile(char* szPath) { throw new InvalidOperationException(); }

        protected override void CreateNewProfContainer() { m_Profs = new SortableBindingListCust<BradetoProfileCust>(bAllowEdit.Ref); }
        protected override void CreateNewMatContainer() { m_Mats = new SortableBindingListCust<BradetoMaterialCust>(bAllowEdit.Ref); }
        protected override void CreateNewCombContainer() { m_Combs = new SortableBindingListCust<BradetoCombinationCust>(bAllowEdit.Ref); }
        protected override Object CreateCombObj(int iProf, int iMat) { throw new NotImplementedException(); }
        protected override Type GetProfType() { return typeof(BradetoProfileCust); }
        protected override Type GetMatType() { return typeof(BradetoMaterialCust); }
        protected override Type GetCombType() { return typeof(BradetoCombinationCust); }
    }
}
