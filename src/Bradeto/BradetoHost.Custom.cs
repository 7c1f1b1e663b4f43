using System;
using System.Linq;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The custom catalogue's commands: user columns of the table shown, and the scripts. Each
    /// command with a dialog has a variant without it that gives back the message to show, or null.
    /// </summary>
    partial class BradetoHost
    {
        public void InsertColumnCmd()
        {
            if (!Handler.EndEdit())
                return;
            TableEnum eT = Handler.eMode;
            int iPos = Grid.CurrentCell != null ? Handler.GetCurrentColumn() + 1 : Grid.ColumnCount;
            using (ColumnDlg Dlg = new ColumnDlg("Insert column", ((ITableCust)Doc.GetTable(eT)).GetElemBasePropertyCount(),
                ((ITableCust)Doc.GetTable(eT)).GetNames().Count, iPos))
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    Say(InsertColumn(Dlg.ColName, Dlg.Descr, Dlg.eType, Dlg.iOrder, Dlg.Units));
        }

        public string InsertColumn(string Name, string Descr, ColumnEnum eType, int iOrder, UnitsAttribute Units)
        {
            return ColumnChange("Insert column", delegate { Doc.InsertColumn(Handler.eMode, Name, Descr, eType, iOrder, Units); });
        }

        public unsafe void EditColumnCmd()
        {
            int iCol = CurrentUserColumn();
            if (iCol < 0)
            {
                Say(Module1.Str(503));
                return;
            }
            string Name = null, Descr = null;
            ColumnEnum eType;
            UnitsAttribute Units = null;
            Doc.GetColumnData(Handler.eMode, iCol, ref Name, ref Descr, &eType, ref Units);
            using (ColumnDlg Dlg = new ColumnDlg("Edit column", 1, 0, 0) { ColName = Name, Descr = Descr, eType = eType, Units = Units })
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    Say(EditColumn(Dlg.ColName, Dlg.Descr, Dlg.eType, Dlg.Units));
        }

        /// <summary>
        /// Changes the user column of the current cell.
        /// </summary>
        public string EditColumn(string Name, string Descr, ColumnEnum eType, UnitsAttribute Units)
        {
            int iCol = CurrentUserColumn();
            if (iCol < 0)
                return Module1.Str(503);
            return ColumnChange("Edit column", delegate { Doc.SetColumnData(Handler.eMode, iCol, Name, Descr, eType, Units); });
        }

        public void DeleteColumnCmd()
        {
            Say(DeleteColumn());
        }

        /// <summary>
        /// Deletes the user column of the current cell.
        /// </summary>
        public string DeleteColumn()
        {
            if (CurrentUserColumn() < 0)
                return Module1.Str(503);
            return ColumnChange("Delete column", delegate { Handler.ColumnDelete(); });
        }

        public void ScriptsCmd()
        {
            string[] Old = Enumerable.Range(0, (int)ScriptEnum.kAll).Select(i => Doc.GetScript((ScriptEnum)i)).ToArray();
            using (ScriptsForm Dlg = new ScriptsForm(Old))
                if (Dlg.ShowDialog(this) == DialogResult.OK && !Dlg.Scripts.SequenceEqual(Old))
                    SetScripts(Dlg.Scripts);
        }

        public void SetScripts(string[] Scripts)
        {
            Change("Scripts", delegate
            {
                for (int i = 0; i < Scripts.Length; i++)
                    Doc.SetScript((ScriptEnum)i, Scripts[i]);
            });
        }

        public void CompileScriptsCmd()
        {
            string Errs = CompileScripts();
            Say(Errs.Length == 0 ? Module1.Str(502) : Errs);
        }

        /// <summary>
        /// The errors, one per line, or "" when the scripts compiled.
        /// </summary>
        public string CompileScripts()
        {
            string Errs = null;
            UseWaitCursor = true;
            Doc.ScriptsCompile(ref Errs);
            UseWaitCursor = false;
            return Errs;
        }

        public void ScriptOptionsCmd()
        {
            BradetoDbCust Cust = (BradetoDbCust)Doc;
            string[] Old = Cust.GetScriptOptions();
            Doc.ScriptOptionsDlg();
            if (!Cust.GetScriptOptions().SequenceEqual(Old))
                RecordState("Script options");
        }

        void Say(string Text)
        {
            if (Text != null)
                MessageBox.Show(this, Text, "Bradeto");
        }

        /// <summary>
        /// The display position of the current cell's column when it is a user column, else -1.
        /// </summary>
        int CurrentUserColumn()
        {
            if (!Handler.EndEdit() || Grid.CurrentCell == null)
                return -1;
            int iCol = Handler.GetCurrentColumn();
            return Doc.CanEditCol(Handler.eMode, iCol) ? iCol : -1;
        }

        /// <summary>
        /// A column change refused leaves the document as it was and gives its message; a change
        /// made is recorded, then the grid shows the table's new columns (OnViewUpdate hint 8).
        /// Columns are listed in their display order, so the current cell keeps its place.
        /// </summary>
        string ColumnChange(string Name, Action Cmd)
        {
            if (!Handler.EndEdit())
                return null;
            System.Drawing.Point Cur = Grid.CurrentCellAddress;
            // Not through Change: its refresh would paint the old columns over the new properties
            try
            {
                using (SwitchOffBool HandleMod = new SwitchOffBool(Doc.bHandleModified))
                    Cmd();
            }
            catch (Exception Ex)
            {
                return Ex.Message;
            }
            RecordState(Name);
            Handler.UpdateHeaderFont();
            Handler.SetMode(Handler.eMode);
            // The rebind moved to the first cell: back to the cell the command was given on
            if (Cur.Y >= 0 && Cur.Y < Grid.RowCount && Grid.ColumnCount > 0)
                Grid.CurrentCell = Grid[Math.Min(Cur.X, Grid.ColumnCount - 1), Cur.Y];
            return null;
        }
    }
}
