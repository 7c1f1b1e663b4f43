using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The validation options, as the native dialog exchanged them (Module1.ExchangeValidationData,
    /// UpdateValidationButtons): two tolerances from 0 to 1000 %, one for the properties computed
    /// exactly and one for those of thin-walled formulas (J, Cw, e); which properties are compared
    /// (all, only those named in the first text, all but those named in the second), each text
    /// enabled by its choice. Validate reads the fields; the controls take them only on OK.
    /// </summary>
    class BradetoValidationDlg : Form
    {
        public double fTolerance = 1, fThinTolerance = 10;
        public int iCheck;
        public string Only = "", Except = "";

        internal readonly NumericUpDown m_Tol = Number(10), m_Thin = Number(60);
        internal readonly RadioButton[] m_Check = new RadioButton[3];
        internal readonly TextBox m_Only = new TextBox { Left = 200, Top = 140, Width = 170 };
        internal readonly TextBox m_Except = new TextBox { Left = 200, Top = 170, Width = 170 };
        internal readonly Button m_Ok = new Button { Text = "OK", Left = 210, Top = 210, DialogResult = DialogResult.OK };

        static NumericUpDown Number(int iTop)
        {
            return new NumericUpDown { Left = 300, Top = iTop, Width = 70, Maximum = 1000, DecimalPlaces = 2 };
        }

        public BradetoValidationDlg()
        {
            Text = "Validation options";
            ClientSize = new Size(380, 245);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            string[] Labels = { "Tolerance of the computed properties, %", "Tolerance of J, Cw and e, %" };
            string[] Choices = { "Check all computed properties", "Check only these:", "Check all but these:" };
            for (int i = 0; i < 2; i++)
                Controls.Add(new Label { Text = Labels[i], Left = 10, Top = 12 + 50 * i, Width = 285 });
            for (int i = 0; i < 3; i++)
            {
                m_Check[i] = new RadioButton { Text = Choices[i], Left = 10, Top = 110 + 30 * i, Width = i == 0 ? 360 : 185 };
                m_Check[i].CheckedChanged += delegate { UpdateButtons(); };
            }
            Button Cancel = new Button { Text = "Cancel", Left = 295, Top = 210, DialogResult = DialogResult.Cancel };
            Controls.AddRange(m_Check);
            Controls.AddRange(new Control[] { m_Tol, m_Thin, m_Only, m_Except, m_Ok, Cancel });
            AcceptButton = m_Ok;
            CancelButton = Cancel;
        }

        // Mono's NumericUpDown can leave a typed text out of its Value: the text shown is read by the field's own rule
        static double Typed(NumericUpDown N)
        {
            decimal d;
            return (double)(decimal.TryParse(N.Text, out d) ? Math.Max(N.Minimum, Math.Min(N.Maximum, d)) : N.Value);
        }

        void UpdateButtons()
        {
            m_Only.Enabled = m_Check[1].Checked;
            m_Except.Enabled = m_Check[2].Checked;
        }

        /// <summary>
        /// Shows the options; OK keeps what was set, Cancel leaves them as they were.
        /// </summary>
        public void Edit()
        {
            m_Tol.Value = (decimal)fTolerance;
            m_Thin.Value = (decimal)fThinTolerance;
            m_Check[iCheck].Checked = true;
            m_Only.Text = Only;
            m_Except.Text = Except;
            UpdateButtons();
            if (ShowDialog() != DialogResult.OK)
                return;
            fTolerance = Typed(m_Tol);
            fThinTolerance = Typed(m_Thin);
            iCheck = Array.FindIndex(m_Check, delegate (RadioButton B) { return B.Checked; });
            Only = m_Only.Text;
            Except = m_Except.Text;
        }

        /// <summary>
        /// Whether a property is compared: its name or its column's name is looked up in the text
        /// of the choice, names split by commas, semicolons or spaces, in any case.
        /// </summary>
        public bool Checks(string Name, ViewAttribute VA)
        {
            if (iCheck == 0)
                return true;
            string[] Names = (iCheck == 1 ? Only : Except).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            bool bNamed = Array.Exists(Names, delegate (string N)
            {
                return string.Equals(N, Name, StringComparison.OrdinalIgnoreCase)
                    || VA != null && string.Equals(N, VA.GetName(), StringComparison.OrdinalIgnoreCase);
            });
            return bNamed == (iCheck == 1);
        }
    }
}
