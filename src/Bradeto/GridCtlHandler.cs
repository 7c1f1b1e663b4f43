/*
 * Binds a WinForms DataGridView to one table of the document in Doc and carries out the table
 * commands on it: switching tables, copying, filling, clearing, adding and deleting rows,
 * searching and validating. SetGrid must run first, after Doc is assigned, because it stores the
 * grid, hooks its events and binds the table named by eMode, and every other method uses m_Ctl.
 * Edits first call EndEdit and give up if it fails, and several run inside a SwitchOffBool scope
 * over Doc.bHandleModified. Row commands collect the rows of the selected cells into an IntTreeSet
 * and walk it. Mode changes, right clicks and context-menu keys are posted as window messages to
 * hWndSink instead of being handled here.
 */
using cliext;
using cliext.impl;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Bradeto
{
    partial class GridCtlHandler
    {
        /// <summary>
        /// The UM_CTL_ values are the message ids posted to hWndSink, and the IDS_ values are
        /// string ids passed to Module1.Str for message boxes and error text.
        /// </summary>
        const uint UM_CTL_NOTIFY = 1058;
        const uint UM_CTL_RCLICK = 1059;
        const uint UM_CTL_SHIFT_F10 = 1060;
        const uint UM_CTL_APPS_KEY = 1061;
        const int IDS_CHECK_CELLS = 186;
        const int IDS_FILL_ERRORS = 230;

        /// <summary>
        /// Receives every posted UM_CTL_ message, so it should be set before SetGrid, because
        /// SetGrid ends in SetMode, which posts UM_CTL_NOTIFY.
        /// </summary>
        public unsafe HWND__* hWndSink;
        /// <summary>
        /// Must be assigned before SetGrid, which reads Doc.Notes.Font and binds
        /// Doc.GetTable(eMode).
        /// </summary>
        public BradetoDbBase Doc;
        /// <summary>
        /// Starts as kProfs, and SetGrid binds whatever table this holds at the time it is called.
        /// </summary>
        public TableEnum eMode;
        DataGridView m_Ctl;
        /// <summary>
        /// m_iCurCol and m_iCurRow give the cell that SetCurrentCol moves to; both are clamped to
        /// the grid's current size before use.
        /// </summary>
        int m_iCurCol;
        int m_iCurRow;

        public GridCtlHandler()
        {
            eMode = TableEnum.kProfs;
            m_iCurCol = 0;
            m_iCurRow = 0;
        }
        /// <summary>
        /// Handlers are attached before SetMode binds the first table, so the formatting, parsing
        /// and RowsAdded handlers already see that first binding.
        /// </summary>
        public void SetGrid(DataGridView Ctl)
        {
            m_Ctl = Ctl;
            Ctl.Font = Doc.Notes.Font;
            UpdateFont(); // Mono's grid needs the cells' font and the rows' height set too
            m_Ctl.CellParsing += new
DataGridViewCellParsingEventHandler(this.Grid_CellParsing);
            m_Ctl.CellFormatting += new
DataGridViewCellFormattingEventHandler(this.Grid_CellFormatting);
            m_Ctl.CurrentCellChanged += new
System.EventHandler(this.Grid_CurrentCellChanged);
            m_Ctl.RowsAdded += new
DataGridViewRowsAddedEventHandler(this.Grid_RowsAdded);
            m_Ctl.RowsRemoved += new
DataGridViewRowsRemovedEventHandler(this.Grid_RowsRemoved);
            m_Ctl.Sorted += new
System.EventHandler(this.Grid_Sorted);
            m_Ctl.DataError += new
DataGridViewDataErrorEventHandler(this.Grid_DataError);
            m_Ctl.CellValueChanged += new
DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            m_Ctl.MouseClick += new
System.Windows.Forms.MouseEventHandler(this.Grid_MouseClick);
            m_Ctl.KeyDown += new
System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            m_Ctl.MouseMove += new
System.Windows.Forms.MouseEventHandler(this.Grid_MouseMove);
            m_Ctl.MouseLeave += new
System.EventHandler(this.Grid_MouseLeave);
            m_Ctl.ClipboardCopyMode =
DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            UpdateHeaderFont();
            OnEditModeChanged();

            SetMode(eMode);
        }
        /// <summary>
        /// If the pending edit can't be ended, the return inside the try still runs the finally
        /// (EndInit and Refresh) but skips the UM_CTL_NOTIFY post at the end.
        /// </summary>
        public unsafe void SetMode(TableEnum eNewMode)
        {
            try
            {
                
                ((ISupportInitialize)m_Ctl).BeginInit();
                if (m_Ctl.EndEdit())
                {
                    using (SwitchOffBool HandleMod = new
SwitchOffBool(Doc.bHandleModified))
                    {
                        int i;
                        // Rebinding the same table keeps the user's place through SetCurrentCol,
                        // while switching to another table leaves the grid's own default cell.
                        bool SaveSelection = eMode == eNewMode;
                        eMode = eNewMode;
                        // Mono's grid keeps its scroll through a rebind, past the new table's columns.
                        foreach (HScrollBar Bar in m_Ctl.Controls.OfType<HScrollBar>())
                            Bar.Value = 0;
                        // Reaches a private field by reflection; where the grid type has no such
                        // field, GetField returns null and the null-conditional makes this a
                        // no-op.
                        typeof(DataGridView).GetField("first_col_index", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(m_Ctl, 0);
                        // Clearing first makes the next assignment a real change even when
                        // GetTable returns the same object as before, so the columns are generated
                        // again.
                        m_Ctl.DataSource = null;
                        m_Ctl.DataSource = Doc.GetTable(eNewMode);

                        // attributes
                        DataGridViewColumnCollection Cols =
m_Ctl.Columns;

                        // Matches the row height set in UpdateFont. For example, a font height of
                        // 13 gives 22, so Double columns get 44 (shifted left by one), Int16 and
                        // bool columns get 22, and other types keep the grid's width.
                        int iDfltWidth =
Doc.Notes.Font.Height + 9;
                        for (i = 0; i < Cols.Count; ++i)
                        {
                            DataGridViewColumn Col =
Cols[i];
                            ViewAttribute VA =
Doc.GetViewAttributes(eMode, Col.Name);
                            UnitsAttribute UA =
Doc.GetUnitsAttribute(eMode, Col.Name);
                            String name = Col.Name;

                            if (VA != null)
                            {
                                // The attribute's order is applied to each column here, and
                                // ApplyDisplayOrder runs only after every column has been visited.
                                Col.DisplayIndex = VA.GetOrder();
                                if (VA.GetName() != null)
                                    name = VA.GetName();
                                if (VA.GetDescr() != null)
                                    Col.ToolTipText = VA.GetDescr();
                            }

                            if (UA != null)
                            {
                                // The header reads as the name, a comma, then the units text from
                                // Module1.UnitName.
                                name += ", " + Module1.UnitName(UA.UnitsCat,
UA.UnitsVal);
                            }
                            Col.HeaderText = name;

                            Type FieldType =
Doc.GetColumnType(eMode, Col.Name);
                            if (FieldType == typeof(Double))
                                Col.Width = iDfltWidth << 1;
                            else
                            if (FieldType == typeof(Int16) ||
FieldType == typeof(bool))
                                Col.Width = iDfltWidth;
                        }
                        ApplyDisplayOrder();

                        // The kCombs table never takes added or deleted rows from the grid, and
                        // NewLine and DeleteSelectedRows apply the same guard.
                        m_Ctl.AllowUserToAddRows = eMode != TableEnum.kCombs;
                        m_Ctl.AllowUserToDeleteRows = eMode != TableEnum.kCombs;
                        if (SaveSelection)
                            SetCurrentCol();
                    }
                }
                else
                    return;

            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, instead of just the
                // message.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                ((ISupportInitialize)m_Ctl).EndInit();
                m_Ctl.Refresh();
            }

            // The new mode travels in wParam as a uint.
            Module1.PostMessageW(hWndSink, UM_CTL_NOTIFY, (uint)eMode, 0);
        }
        /// <summary>
        /// Calls Doc.AutocompleteProf once for each row index in the set built from the selected
        /// cells, then repaints. It does not end a pending edit or check the mode first.
        /// </summary>
        public void AutoCompleteSelectedRows()
        {
            using (IntTreeSet rows = new IntTreeSet())
            {
                Module1.InsertSelectedCellRows(m_Ctl, rows);
                IntTreeIterator i;
                IntTreeIterator j = rows.end();
                for (i = rows.begin(); i.op_Inequality(ref j); i = IntTreeIterator.op_Increment(ref i))
                {
                    Doc.AutocompleteProf(i.get_ref());
                }
                m_Ctl.Refresh();
            }
        }
        /// <summary>
        /// When editing is not allowed, keystrokes and F2 no longer open a cell editor; only code
        /// calling BeginEdit can.
        /// </summary>
        public void OnEditModeChanged()
        {
            if (Doc.bAllowEdit.op_Implicit())
                m_Ctl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            else
                m_Ctl.EditMode = DataGridViewEditMode.EditProgrammatically;
        }
        public bool CanCopy()
        {
            return m_Ctl.SelectedCells.Count != 0;
        }
        /// <summary>
        /// While a text editor is open in a cell, this copies from that editor; otherwise it copies
        /// the whole selected-cell text built by GetClipboardText.
        /// </summary>
        public void Copy() // copy
        {
            if (m_Ctl.EditingControl is TextBox) // edit command pending
                ((TextBox)m_Ctl.EditingControl).Copy(); // copy text
            else
            {
                // With no cells selected the text is empty, so CanCopy should be checked first.
                Clipboard.SetDataObject(GetClipboardText()); // Mono's GetClipboardContent takes the columns by index
            }
        }
        /// <summary>
        /// CurrentCellAddress is -1 in each part when there is no current cell, so this needs
        /// editing allowed, a real current cell and text on the clipboard.
        /// </summary>
        public bool CanPaste()
        {
            if (!Doc.bAllowEdit.op_Implicit())
                return false;
            else
                return m_Ctl.CurrentCellAddress.Y >= 0
                    && m_Ctl.CurrentCellAddress.X >= 0
                    && Clipboard.ContainsText();
        }
        /// <summary>
        /// Needs the same conditions as CanPaste, except the clipboard is not checked.
        /// </summary>
        public bool CanCut()
        {
            if (!Doc.bAllowEdit.op_Implicit())
                return false;

            return m_Ctl.CurrentCellAddress.Y >= 0
                && m_Ctl.CurrentCellAddress.X >= 0;
        }
        /// <summary>
        /// Writes the current cell's value into every other selected cell of the same column, above
        /// or below it. For example, with the current cell at column 2, row 3 and rows 1 to 7 of
        /// columns 2 and 4 selected, rows 1, 2 and 4 to 7 of column 2 change and column 4 is
        /// untouched.
        /// </summary>
        public void FillDown()
        {
            try
            {
                if (!CanFillDown())
                    return;
                if (!m_Ctl.EndEdit())
                    return;
                using (SwitchOffBool HandleMod = new
SwitchOffBool(Doc.bHandleModified))
                {
                    bool bErrs = false;
                    Object Contents = m_Ctl.CurrentCell.Value;
                    int iCol = m_Ctl.CurrentCellAddress.X;
                    int iRow = m_Ctl.CurrentCellAddress.Y;

                    foreach (DataGridViewCell DestCell in m_Ctl.SelectedCells)
                    {
                        // A failure on one cell is only noted, so the remaining cells are still
                        // filled and a single IDS_FILL_ERRORS message is shown afterwards.
                        try
                        {
                            if (DestCell.ColumnIndex == iCol && DestCell.RowIndex != iRow)
                            {
                                DestCell.Value = Contents;
                            }
                        }
                        catch(Exception)
                        {
                            bErrs = true;
                        }
                    }
                    if(bErrs)
                        MessageBox.Show(Module1.Str(IDS_FILL_ERRORS));
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// Returns true as soon as one selected cell shares the current column but not the current
        /// row, which is exactly the set FillDown writes to.
        /// </summary>
        public bool CanFillDown()
        {
            if (m_Ctl.CurrentCell == null)
                return false;

            int iCol = m_Ctl.CurrentCellAddress.X;
            int iRow = m_Ctl.CurrentCellAddress.Y;
            foreach (DataGridViewCell DestCell in m_Ctl.SelectedCells)
            {
                if (iCol == DestCell.ColumnIndex && iRow != DestCell.RowIndex)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Ends any pending edit so the values being validated are committed, then runs ValidateRow
        /// on each row in the set and repaints once.
        /// </summary>
        public void ValidateSelectedRows()
        {
            if (!m_Ctl.EndEdit())
                return;
            using (IntTreeSet rows = new IntTreeSet())
            {
                Module1.InsertSelectedCellRows(m_Ctl, rows);

                IntTreeIterator i;
                IntTreeIterator j = rows.end();
                for (i = rows.begin(); i.op_Inequality(ref j); i = IntTreeIterator.op_Increment(ref i))
                {
                    ValidateRow(i.get_ref());
                }
                m_Ctl.Refresh();
            }
        }
        /// <summary>
        /// Looks for an exact, case-sensitive match against the formatted text of the column
        /// GetFirstColumn returns, from the top row down. The first match becomes current and is
        /// scrolled to the top; if nothing matches, the selection stays as it was.
        /// </summary>
        public unsafe void SelectInFirstColumn(char* pszAbbr)
        {
            String wsAbbr = new String(pszAbbr);
            DataGridViewColumn Col = GetFirstColumn();
            if (Col != null)
            {
                int iCol = Col.Index;
                int iCount = m_Ctl.Rows.Count;

                for (int iRow = 0; iRow < iCount; ++iRow)
                {
                    DataGridViewCell Cell = m_Ctl.Rows[iRow].Cells[iCol];
                    if (Cell != null)
                    {
                        if (Cell.FormattedValue != null && Cell.FormattedValue.ToString() == wsAbbr)
                        {
                            m_Ctl.CurrentCell = Cell;
                            m_Ctl.FirstDisplayedCell = m_Ctl.CurrentCell;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing outside the kCombs table or while an edit can't be ended; otherwise it
        /// passes each selected row index to Doc.AllowComb.
        /// </summary>
        public void AllowSelectedCombs(bool bAllow)
        {
            if (eMode == TableEnum.kCombs && m_Ctl.EndEdit())
            {
                using (SwitchOffBool HandleMod = new
SwitchOffBool(Doc.bHandleModified))
                {
                    using (IntTreeSet rows = new IntTreeSet())
                    {
                        Module1.InsertSelectedCellRows(m_Ctl, rows);
                        IntTreeIterator il = rows.end();
                        for (IntTreeIterator i = rows.begin(); i.op_Inequality(ref il); i = IntTreeIterator.op_Increment(ref i))
                        {
                            Doc.AllowComb(i.get_ref(), bAllow);
                        }
                    }
                }
                m_Ctl.Refresh();
            }
        }
        public void UpdateFont()
        {
            // The result of EndEdit is ignored, so the font changes even if the edit could not be
            // committed.
            m_Ctl.EndEdit();
            m_Ctl.Font = Doc.Notes.Font;
            // Mono's grid takes its font into the cells' style once, and sizes rows for the first.
            m_Ctl.DefaultCellStyle.Font = Doc.Notes.Font;
            m_Ctl.RowTemplate.Height = Doc.Notes.Font.Height + 9;
            m_Ctl.Refresh();
        }
        /// <summary>
        /// Repaints only after any pending edit has been committed.
        /// </summary>
        public void Refresh()
        {
            if (m_Ctl.EndEdit())
                m_Ctl.Refresh();            
        }
        /// <summary>
        /// Safe to call before SetGrid, when m_Ctl is still null.
        /// </summary>
        public void SetFocus()
        {
            DataGridView Ctl = m_Ctl;
            if( Ctl != null)
                Ctl.Focus();
        }

        /// <summary>
        /// Returns null when the grid is not sorted by any column.
        /// </summary>
        public String GetSortedCol()
        {
            String strName = null;
            DataGridViewColumn Col = m_Ctl.SortedColumn;
            if (Col != null)
                strName = Col.Name;
            return strName;
        }
        /// <summary>
        /// Returns -1 when there is no current cell.
        /// </summary>
        public int GetCurrentRow()
        {
            return m_Ctl.CurrentCellAddress.Y;
        }
        /// <summary>
        /// Returns the column's display position, not its index in Columns; ColumnDelete passes
        /// this value on to Doc.DeleteColumn.
        /// </summary>
        public int GetCurrentColumn()
        {
            return m_Ctl.Columns[m_Ctl.CurrentCellAddress.X].DisplayIndex;
        }
        /// <summary>
        /// Clamps the stored position to the last existing column and row before moving there. For
        /// example, with 5 columns a stored column of 9 becomes 4; an empty grid gives -1, and then
        /// no cell is selected.
        /// </summary>
        void SetCurrentCol()
        {
            if (m_iCurCol >= m_Ctl.ColumnCount)
                m_iCurCol = m_Ctl.ColumnCount - 1;

            if (m_iCurRow >= m_Ctl.RowCount)
                m_iCurRow = m_Ctl.RowCount - 1;

            if (m_iCurCol > -1 && m_iCurRow > -1)
            {
                m_Ctl.CurrentCell = m_Ctl[m_iCurCol, m_iCurRow];
            }
        }
        public void SetCurrentCol(int iCol)
        {
            m_iCurCol = iCol;
            SetCurrentCol();
        }
        /// <summary>
        /// Removes rows from the bound table, not from the grid, walking the set from rbegin to
        /// rend so that, with the set ordered, each removal leaves the indices still to be removed
        /// unchanged.
        /// </summary>
        public void DeleteSelectedRows()
        {
            try
            {
                if (Doc.bAllowEdit.op_Implicit() && eMode != TableEnum.kCombs)
                {
                    using (SwitchOffBool HandleMod = new
SwitchOffBool(Doc.bHandleModified))
                    {
                        if(! m_Ctl.EndEdit())
                            return;
                        using (IntTreeSet rows = new IntTreeSet())
                        {
                            int i;
                            Module1.InsertSelectedCellRows(m_Ctl, rows);
                            TreeReverseIterator ir;
                            TreeReverseIterator irl = rows.rend();

                            for (ir = rows.rbegin(); ir.op_Inequality(ref irl); ir = TreeReverseIterator.op_Increment(ref ir))
                            {
                                i = ir.get_ref();
                                Doc.GetTable(eMode).RemoveAt(i); // Mono's grid leaves its data source alone on Rows.RemoveAt
                            }
                            // Runs once after all removals, not once per row.
                            Doc.OnRowsCountChanged(eMode);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// Sets *bErrs to false first, so it reads false whenever editing is not allowed or the
        /// edit could not be ended.
        /// </summary>
        public unsafe void ClearSelectedCells(bool* bErrs)
        {
            *bErrs = false;
            if (Doc.bAllowEdit.op_Implicit())
            {
                if(! m_Ctl.EndEdit())
                    return;
                foreach (DataGridViewCell Cell in m_Ctl.SelectedCells)
                {
                    try
                    {
                        // A cell whose Value is null throws here; that is caught below and
                        // reported through *bErrs, and the loop moves on to the next cell.
                        Type FieldType = Cell.Value.GetType();
                        if (FieldType == typeof(String))
                            Cell.Value = "";
                        else
                        if (FieldType == typeof(bool))
                            Cell.Value = false;
                        else
                        if (!FieldType.IsPointer)
                            Cell.Value = Cell.ParseFormattedValue("0", Cell.InheritedStyle, null, null);
                    }
                    catch (Exception)
                    {
                        *bErrs = true;
                    }
                }
            }
        }
        /// <summary>
        /// With columns, adds a row through the document, moves to it (the last row, as the tables
        /// offer the grid no new-row line) and starts editing it. With no columns, adds a
        /// record straight to the table and rebinds.
        /// </summary>
        public void NewLine()
        {
            try
            {
                if ( Doc.bAllowEdit.op_Implicit() && eMode != TableEnum.kCombs)
                {
                    if ( !m_Ctl.EndEdit())
                        return;
                    if (m_Ctl.Columns.Count > 0)
                    {
                        Doc.AddRows(eMode, 1);
                        // Scrolls to the new last row before making it current, then
                        // BeginEdit(true) opens the editor with its text selected.
                        int iCol = GetFirstColumn().Index;
                        m_Ctl.FirstDisplayedCell = m_Ctl[iCol, m_Ctl.RowCount - 1];
                        m_Ctl.CurrentCell = m_Ctl[iCol, m_Ctl.RowCount - 1];
                        m_Ctl.BeginEdit(true);
                    }
                    else
                        using (SwitchOffBool HandleMod = new SwitchOffBool(Doc.bHandleModified))
                        {
                            // Unbinds before adding the record; SetMode then binds the table again
                            // and generates its columns, with its own SwitchOffBool nested inside
                            // this one.
                            m_Ctl.DataSource = null;
                            (Doc.GetTable(eMode)).AddNew();
                            Doc.OnRowsCountChanged(eMode);
                            SetMode(eMode);
                        }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }
        /// <summary>
        /// Case-insensitive search that starts one row below the current cell, wraps from the last
        /// row to row 0, and after a full column moves to GetNextColumn, wrapping to the first
        /// column. With bFullWord, the whole cell text must match. For example, with 3 rows and the
        /// current row 1, each column is checked in rows 2, 0, 1, so the current cell itself is
        /// checked last.
        /// </summary>
        public unsafe bool FindTextW(char* pszText, bool bFullWord)
        {
            try
            {
                if (!m_Ctl.EndEdit())
                    return false;

                String ws = new String(pszText);
                ws = ws.ToLower();

                int iCol = m_Ctl.CurrentCellAddress.X;
                int iRow = m_Ctl.CurrentCellAddress.Y;
                iRow++;
                if (iRow >= m_Ctl.RowCount)
                    iRow = 0;
                // The loops visit ColumnCount times RowCount cells, and iRow returns to the same
                // starting row at the start of each column.
                for (int iCount = 0; iCount < m_Ctl.ColumnCount; ++iCount)
                {
                    for (int ir = 0; ir < m_Ctl.RowCount; ++ir)
                    {
                        DataGridViewCell Cell = m_Ctl[iCol, iRow];
                        if (Cell != null)
                        {
                            if (Cell.FormattedValue != null)
                            {
                                String wsCell = Cell.FormattedValue.ToString().ToLower();
                                if (bFullWord)
                                {
                                    if (wsCell == ws)
                                    {
                                        m_Ctl.CurrentCell = Cell;
                                        m_Ctl.FirstDisplayedCell = m_Ctl.CurrentCell;
                                        return true;
                                    }
                                }
                                else
                                {
                                    if (wsCell.Contains (ws))
                                    {
                                        m_Ctl.CurrentCell = Cell;
                                        m_Ctl.FirstDisplayedCell = m_Ctl.CurrentCell;
                                        return true;
                                    }
                                }
                            }
                        }
                        iRow++;
                        if (iRow >= m_Ctl.RowCount)
                            iRow = 0;
                    }
                    DataGridViewColumn Col = m_Ctl.Columns[iCol];
                    Col = GetNextColumn(Col);
                    if (Col == null)
                        Col = GetFirstColumn();
                    iCol = Col.Index;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Returns false without deleting anything if the pending edit can't be ended.
        /// </summary>
        public bool ColumnDelete()
        {
            if (!m_Ctl.EndEdit())
                return false;

            Doc.DeleteColumn(eMode, GetCurrentColumn());
            return true;
        }
        public unsafe HWND__* GetHwnd()
        {
            // Reading Handle creates the grid's window if it does not exist yet.
            return (HWND__*)m_Ctl.Handle.ToPointer();
        }
        public bool EndEdit()
        {
            return m_Ctl.EndEdit();
        }
        /// <summary>
        /// Only right clicks are forwarded; hWndSink decides what to show for them.
        /// </summary>
        unsafe void Grid_MouseClick(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                Module1.PostMessageW(hWndSink, UM_CTL_RCLICK, 0, 0);
        }
        private unsafe void Grid_KeyDown(Object sender, KeyEventArgs e)
        {
            // Shift+F10 counts only without Alt or Ctrl, and the Apps key only with no modifiers
            // at all.
            if (e.KeyCode == Keys.F10 && e.Shift && !e.Alt && !e.Control)
                Module1.PostMessageW(hWndSink, UM_CTL_SHIFT_F10, 0, 0);
            else
                if (e.KeyCode == Keys.Apps && e.Modifiers == Keys.None)
                Module1.PostMessageW(hWndSink, UM_CTL_APPS_KEY, 0, 0);
        }
        /// <summary>
        /// Clears the row's old error text and the error text of all its cells, then refills them
        /// from Doc.Validate, so errors that no longer apply disappear.
        /// </summary>
        void ValidateRow(int iRow)
        {
            DataGridViewRow Row = m_Ctl.Rows[iRow];
            List<BradetoDbBase.Error> LoE = new List<BradetoDbBase.Error>();
            
            Doc.Validate(eMode, iRow, LoE);

            Row.ErrorText = "";
            foreach (DataGridViewCell Cell in Row.Cells)
            {
                Cell.ErrorText = "";
            }

            bool bCellErrs = false;
            foreach (BradetoDbBase.Error Err in LoE)
            {
                String Fld = Err.Field;
                if (Fld != null && Fld.Length > 0)
                {
                    // Looks the cell up by column name, so the error's field must name a column of
                    // the bound table.
                    DataGridViewCell Cell = Row.Cells[Fld];

                    // Each message ends with a newline, so several errors on one cell or row stack
                    // as separate lines.
                    Cell.ErrorText += Err.Text + "\n";
                    bCellErrs = true;
                }
                else
                    Row.ErrorText += Err.Text + "\n";
            }
            // When any error belongs to a cell, the row also gets the IDS_CHECK_CELLS text so the
            // row itself shows that its cells need checking.
            if (bCellErrs)
                Row.ErrorText += Module1.Str(IDS_CHECK_CELLS);
        }
    }
}
