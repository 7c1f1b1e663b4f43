/*
 * A fixed-size dialog that edits three strings. It fills a combo box and two text boxes from Ops,
 * then hands the edited values back in the same order through Options.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The scripts' language, and the two texts that Module1.ExchangeScriptOptionsData exchanged:
    /// the references, separated by commas, and the compiler options.
    /// </summary>
    class ScriptOptionsForm : Form
    {
        readonly ComboBox m_Lang = new ComboBox { Left = 130, Top = 10, Width = 120 };
        readonly TextBox m_Refs = new TextBox { Left = 130, Top = 40, Width = 380 };
        readonly TextBox m_Ops = new TextBox { Left = 130, Top = 70, Width = 380 };

        /// <summary>
        /// Builds a new array on each read. Only the language is trimmed; the references and
        /// options come back exactly as typed.
        /// </summary>
        public string[] Options { get { return new string[] { m_Lang.Text.Trim(), m_Refs.Text, m_Ops.Text }; } }

        public ScriptOptionsForm(string[] Ops)
        {
            Text = "Script options";
            ClientSize = new Size(520, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            string[] Labels = { "Language", "References", "Compiler options" };
            for (int i = 0; i < Labels.Length; i++)
                Controls.Add(new Label { Left = 10, Top = 13 + 30 * i, Width = 115, Text = Labels[i] });
            m_Lang.Items.AddRange(new object[] { "VB", "C#" });
            // Ops must hold at least three entries. Setting Text rather than SelectedIndex keeps a
            // language other than VB or C# as given.
            m_Lang.Text = Ops[0];
            m_Refs.Text = Ops[1];
            m_Ops.Text = Ops[2];
            Button Ok = new Button { Text = "OK", Left = 350, Top = 100, DialogResult = DialogResult.OK };
            Button Cancel = new Button { Text = "Cancel", Left = 435, Top = 100, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_Lang, m_Refs, m_Ops, Ok, Cancel });
            // Enter and Escape press these buttons, whose DialogResult closes the dialog and
            // becomes its result.
            AcceptButton = Ok;
            CancelButton = Cancel;
        }
    }
}
