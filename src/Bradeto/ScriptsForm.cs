/*
 * A resizable window with one tab per script, each holding a monospaced editor. The editors are
 * filled from the Scripts argument and read back through the Scripts property, with line breaks
 * converted in both directions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The part the native script view played: one editor per script (ScriptEnum but kAll), each
    /// on its page.
    /// </summary>
    class ScriptsForm : Form
    {
        readonly TextBox[] m_Edits = new TextBox[(int)ScriptEnum.kAll];

        public string[] Scripts
        {
            // Undoes the constructor's conversion by turning each "\r\n" back into "\n", and
            // returns a new array on each read.
            get { return System.Array.ConvertAll(m_Edits, E => E.Text.Replace("\r\n", "\n")); }
        }

        public ScriptsForm(string[] Scripts)
        {
            Text = "Scripts";
            ClientSize = new Size(640, 440);
            StartPosition = FormStartPosition.CenterParent;
            TabControl Pages = new TabControl { Dock = DockStyle.Fill };
            for (int i = 0; i < m_Edits.Length; i++)
            {
                // Scripts must hold at least as many entries as there are editors. Each "\n"
                // becomes "\r\n" because a multiline TextBox breaks lines only on the latter.
                m_Edits[i] = new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, AcceptsTab = true,
                    ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 10),
                    Text = Scripts[i].Replace("\n", "\r\n") };
                // The tab caption is the enum member's name without its first character.
                TabPage Page = new TabPage(((ScriptEnum)i).ToString().Substring(1));
                Page.Controls.Add(m_Edits[i]);
                Pages.TabPages.Add(Page);
            }
            Panel Buttons = new Panel { Dock = DockStyle.Bottom, Height = 35 };
            Button Ok = new Button { Text = "OK", Left = 470, Top = 5, DialogResult = DialogResult.OK };
            Button Cancel = new Button { Text = "Cancel", Left = 555, Top = 5, DialogResult = DialogResult.Cancel };
            Buttons.Controls.AddRange(new Control[] { Ok, Cancel });
            Controls.Add(Pages);
            Controls.Add(Buttons);
            CancelButton = Cancel;
        }
    }
}
