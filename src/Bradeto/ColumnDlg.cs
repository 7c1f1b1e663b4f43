/*
 * A modal form for the name, description, type and units of a user column, and for a new column
 * its position. The public properties read and write the controls directly, so values set before
 * ShowDialog are shown and read back after it. OK is enabled only while the trimmed name is
 * non-empty. The two unit boxes are enabled only while the Decimal button is checked. The position
 * box and its label appear only when the range is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// A user column's properties, as Module1.ExchangeColPropData exchanged them: name, description,
    /// one of three types, and two unit texts (category and unit) enabled for the third, decimal
    /// (UpdateColPropControls); a new column also takes its position.
    /// </summary>
    class ColumnDlg : Form
    {
        readonly TextBox m_Name = new TextBox { Left = 110, Top = 10, Width = 200 };
        readonly TextBox m_Descr = new TextBox { Left = 110, Top = 40, Width = 200 };
        readonly RadioButton[] m_Types = {
            new RadioButton { Left = 110, Top = 70, Width = 65, Text = "Text", Checked = true },
            new RadioButton { Left = 175, Top = 70, Width = 70, Text = "Integer" },
            new RadioButton { Left = 245, Top = 70, Width = 70, Text = "Decimal" } };
        readonly TextBox m_UnitsCat = new TextBox { Left = 110, Top = 100, Width = 200 };
        readonly TextBox m_Units = new TextBox { Left = 110, Top = 130, Width = 200 };
        readonly NumericUpDown m_Pos = new NumericUpDown { Left = 110, Top = 160, Width = 60 };

        public string ColName { get { return m_Name.Text.Trim(); } set { m_Name.Text = value; } }
        public string Descr { get { return m_Descr.Text; } set { m_Descr.Text = value; } }
        /// <summary>
        /// The checked button's index is cast to ColumnEnum, so the buttons must stay in the enum's
        /// order.
        /// </summary>
        public ColumnEnum eType
        {
            get { return (ColumnEnum)Array.FindIndex(m_Types, r => r.Checked); }
            set { m_Types[(int)value].Checked = true; }
        }
        /// <summary>
        /// Without a position box this reads the control's default value, 0.
        /// </summary>
        public int iOrder { get { return (int)m_Pos.Value; } }

        /// <summary>
        /// Null without a unit.
        /// </summary>
        public UnitsAttribute Units
        {
            // A blank unit gives null even when a category is typed.
            get { return m_Units.Text.Trim().Length == 0 ? null : new UnitsAttribute(m_UnitsCat.Text.Trim(), m_Units.Text.Trim()); }
            set { m_UnitsCat.Text = value != null ? value.UnitsCat : ""; m_Units.Text = value != null ? value.UnitsVal : ""; }
        }

        /// <summary>
        /// Positions from iMinPos to iMaxPos, starting at iPos; none when iMaxPos is below iMinPos
        /// (an existing column keeps its place).
        /// </summary>
        public ColumnDlg(string Title, int iMinPos, int iMaxPos, int iPos)
        {
            Text = Title;
            ClientSize = new Size(320, 225);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            string[] Labels = { "Name", "Description", "Type", "Units category", "Units", "Position" };
            // With an empty range only five labels are added, leaving out "Position".
            for (int i = 0; i < (iMaxPos >= iMinPos ? 6 : 5); i++)
                Controls.Add(new Label { Left = 10, Top = 13 + 30 * i, Width = 100, Text = Labels[i] });
            // OK starts disabled, and setting ColName fires TextChanged, which enables it for a
            // non-empty name.
            Button Ok = new Button { Text = "OK", Left = 150, Top = 190, DialogResult = DialogResult.OK, Enabled = false };
            Button Cancel = new Button { Text = "Cancel", Left = 235, Top = 190, DialogResult = DialogResult.Cancel };
            m_Name.TextChanged += delegate { Ok.Enabled = ColName.Length > 0; };
            foreach (RadioButton R in m_Types)
                R.CheckedChanged += delegate { m_UnitsCat.Enabled = m_Units.Enabled = eType == ColumnEnum.kDouble; };
            // Text is checked at first, so the unit boxes start off; setting eType to kDouble
            // fires CheckedChanged and turns them on.
            m_UnitsCat.Enabled = m_Units.Enabled = false;
            Controls.AddRange(new Control[] { m_Name, m_Descr, m_UnitsCat, m_Units, Ok, Cancel });
            Controls.AddRange(m_Types);
            if (iMaxPos >= iMinPos)
            {
                m_Pos.Minimum = iMinPos;
                m_Pos.Maximum = iMaxPos;
                // Minimum and Maximum are set first, so the clamped value stays inside the range;
                // for example, range 1 to 5 with iPos 9 gives 5.
                m_Pos.Value = Math.Max(iMinPos, Math.Min(iMaxPos, iPos));
                Controls.Add(m_Pos);
            }
            AcceptButton = Ok;
            CancelButton = Cancel;
        }
    }
}
