using System;
using System.Windows.Forms;

namespace Bradeto
{
    partial class BradetoHost
    {
        SketchView m_Sketch;

        /// <summary>
        /// Opens the sketch window of the current section, or brings it to the front.
        /// </summary>
        public void ShowSketch()
        {
            if (m_Sketch == null || m_Sketch.IsDisposed)
            {
                m_Sketch = new SketchView();
                m_Sketch.Show(this);
            }
            else
                m_Sketch.Activate();
            UpdateSketch();
        }

        /// <summary>
        /// The open sketch follows the current row: a section, or the section of a combination;
        /// while the grades are shown it stays as it was.
        /// </summary>
        partial void UpdateSketch()
        {
            if (m_Sketch == null || m_Sketch.IsDisposed || Handler.eMode == TableEnum.kMats)
                return;
            object Prof = null;
            DataGridViewCell Cell = Grid.CurrentCell;
            if (Cell != null && Cell.RowIndex < Doc.GetTable(Handler.eMode).Count)
            {
                Prof = Doc.GetTable(Handler.eMode)[Cell.RowIndex];
                if (Prof is BradetoCombinationBase)
                    Prof = ((BradetoCombinationBase)Prof).m_Prof;
            }
            m_Sketch.SetSketch(Doc, Prof);
        }
    }
}
