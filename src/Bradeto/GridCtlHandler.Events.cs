using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Bradeto
{
    partial class GridCtlHandler
    {
        /// <summary>
        /// Header text takes the document's font, so a font change reaches the headers too.
        /// </summary>
        public void UpdateHeaderFont()
        {
            m_Ctl.ColumnHeadersDefaultCellStyle.Font = Doc.Notes.Font;
            m_Ctl.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_Ctl.ColumnHeadersHeight = Doc.Notes.Font.Height + 9; // Mono's AutoSize keeps the height, and a header's text that doesn't fit is not drawn
        }

        /// <summary>
        /// Shows the descriptions that SetMode puts in the columns' ToolTipText over their headers;
        /// Mono's grid shows only error texts as tooltips. m_iTipCol is the column whose header
        /// the pointer is over, or -1.
        /// </summary>
        readonly ToolTip m_HeaderTip = new ToolTip();
        int m_iTipCol = -1;

        void Grid_MouseMove(Object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo Hit = m_Ctl.HitTest(e.X, e.Y);
            int iCol = Hit.Type == DataGridViewHitTestType.ColumnHeader ? Hit.ColumnIndex : -1;
            if (iCol == m_iTipCol)
                return;
            m_iTipCol = iCol;
            if (iCol >= 0 && m_Ctl.Columns[iCol].ToolTipText.Length > 0)
                m_HeaderTip.Show(m_Ctl.Columns[iCol].ToolTipText, m_Ctl, e.X, e.Y + 20);
            else
                m_HeaderTip.Hide(m_Ctl);
        }

        void Grid_MouseLeave(Object sender, EventArgs e)
        {
            m_iTipCol = -1;
            m_HeaderTip.Hide(m_Ctl);
        }

        /// <summary>
        /// The selected cells as .NET's GetClipboardContent gives them as text: the smallest block
        /// of rows and of columns in the order shown that holds them, a tab between cells, a line
        /// per row, and empty text for the cells of the block that are not selected.
        /// </summary>
        String GetClipboardText()
        {
            int iTop = int.MaxValue, iBottom = -1, iLeft = int.MaxValue, iRight = -1;
            foreach (DataGridViewCell Cell in m_Ctl.SelectedCells)
            {
                iTop = Math.Min(iTop, Cell.RowIndex);
                iBottom = Math.Max(iBottom, Cell.RowIndex);
                iLeft = Math.Min(iLeft, Cell.OwningColumn.DisplayIndex);
                iRight = Math.Max(iRight, Cell.OwningColumn.DisplayIndex);
            }
            StringBuilder Text = new StringBuilder();
            for (int iRow = iTop; iRow <= iBottom; ++iRow)
            {
                if (iRow > iTop)
                    Text.Append("\r\n");
                for (DataGridViewColumn Col = GetNextColumn(null); Col != null; Col = GetNextColumn(Col))
                {
                    if (Col.DisplayIndex < iLeft || Col.DisplayIndex > iRight)
                        continue;
                    if (Col.DisplayIndex > iLeft)
                        Text.Append('\t');
                    if (m_Ctl[Col.Index, iRow].Selected)
                        Text.Append(m_Ctl[Col.Index, iRow].FormattedValue);
                }
            }
            return Text.ToString();
        }

        /// <summary>
        /// Puts the columns in the order of their view attributes by moving each past the end in
        /// turn. Setting DisplayIndex alone does not do it on Mono, which sorts the columns by the
        /// new values and renumbers them after each change instead of shifting the others.
        /// </summary>
        void ApplyDisplayOrder()
        {
            List<DataGridViewColumn> Cols = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn Col in m_Ctl.Columns)
                Cols.Add(Col);
            Cols.Sort(delegate (DataGridViewColumn a, DataGridViewColumn b) { return ColumnOrder(a).CompareTo(ColumnOrder(b)); });
            foreach (DataGridViewColumn Col in Cols)
                Col.DisplayIndex = Cols.Count;
        }

        /// <summary>
        /// The first column in display order; Mono's DataGridViewColumnCollection.GetFirstColumn
        /// and GetNextColumn always give null.
        /// </summary>
        DataGridViewColumn GetFirstColumn()
        {
            return GetNextColumn(null);
        }

        /// <summary>
        /// The column shown right after Col (the first one for null), or null after the last.
        /// </summary>
        DataGridViewColumn GetNextColumn(DataGridViewColumn Col)
        {
            DataGridViewColumn Next = null;
            int iAfter = Col == null ? -1 : Col.DisplayIndex;
            foreach (DataGridViewColumn Other in m_Ctl.Columns)
            {
                if (Other.DisplayIndex > iAfter && (Next == null || Other.DisplayIndex < Next.DisplayIndex))
                    Next = Other;
            }
            return Next;
        }

        int ColumnOrder(DataGridViewColumn Col)
        {
            ViewAttribute VA = Doc.GetViewAttributes(eMode, Col.Name);
            return VA != null ? VA.GetOrder() : Col.Index;
        }

        /// <summary>
        /// Tells the host that the table shown changed its data (lParam 1), so it can record an undo
        /// step and refresh its commands. Changes made while bHandleModified is off, such as a
        /// rebind or a command the host runs itself, are not reported.
        /// </summary>
        unsafe void NotifyModified()
        {
            Module1.PostMessageW(hWndSink, UM_CTL_NOTIFY, (uint)eMode, 1);
        }

        /// <summary>
        /// Numbers are typed in the units the header shows, with a point or a comma as the decimal
        /// separator. Mono's grid does not raise this event: its converter parses the text with
        /// the current culture.
        /// </summary>
        void Grid_CellParsing(Object sender, DataGridViewCellParsingEventArgs e)
        {
            double fVal;
            if (e.DesiredType == typeof(Double) && e.Value is String
                && Double.TryParse(((String)e.Value).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out fVal))
            {
                e.Value = fVal;
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Decimals show at most four places and no trailing zeros, with the point as separator.
        /// </summary>
        void Grid_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value is Double)
            {
                e.Value = ((Double)e.Value).ToString("0.####", CultureInfo.InvariantCulture);
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// Remembers the cell, so SetMode can return to it, and lets the host follow the current
        /// row.
        /// </summary>
        unsafe void Grid_CurrentCellChanged(Object sender, EventArgs e)
        {
            if (m_Ctl.CurrentCell != null)
            {
                m_iCurCol = m_Ctl.CurrentCellAddress.X;
                m_iCurRow = m_Ctl.CurrentCellAddress.Y;
            }
            Module1.PostMessageW(hWndSink, UM_CTL_NOTIFY, (uint)eMode, 0);
        }

        void Grid_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs e)
        {
            OnRowsChanged();
        }

        void Grid_RowsRemoved(Object sender, DataGridViewRowsRemovedEventArgs e)
        {
            OnRowsChanged();
        }

        /// <summary>
        /// A row the user adds in the new-row line or deletes with the Delete key changes the
        /// combinations.
        /// </summary>
        void OnRowsChanged()
        {
            if (!Doc.bHandleModified.op_Implicit())
                return;
            using (SwitchOffBool HandleMod = new SwitchOffBool(Doc.bHandleModified))
                Doc.OnRowsCountChanged(eMode);
            NotifyModified();
        }

        void Grid_Sorted(Object sender, EventArgs e)
        {
            if (Doc.OnSorted(eMode, GetSortedCol()))
                NotifyModified();
        }

        void Grid_DataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            MessageBox.Show(e.Exception.Message);
        }

        /// <summary>
        /// An edited row is autocompleted and validated at once when those modes are on.
        /// </summary>
        void Grid_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
        {
            if (!Doc.bHandleModified.op_Implicit() || e.RowIndex < 0)
                return;
            using (SwitchOffBool HandleMod = new SwitchOffBool(Doc.bHandleModified))
            {
                if (Doc.bAutoCompleteMode && eMode == TableEnum.kProfs)
                {
                    Doc.AutocompleteProf(e.RowIndex);
                    m_Ctl.InvalidateRow(e.RowIndex);
                }
                if (Doc.bAutoValidateMode)
                    ValidateRow(e.RowIndex);
            }
            NotifyModified();
        }
    }
}
