using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The main window: it does the part of the native frame that made the document and its grid
    /// view (Module1.InitBradetoDocument, OnViewUpdate) and offers the frame's commands as menus.
    /// </summary>
    class BradetoHost : Form
    {
        const int UM_CTL_NOTIFY = 1058;

        static readonly int[] s_Kinds = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 0 };
        static readonly string[] s_KindNames = { "Equal angles", "Unequal angles", "I-beams", "Channels", "Sheets",
            "Tees", "Pipes", "Square tubes", "Rectangular tubes", "Lipped channels", "Round bars", "Square bars",
            "Ropes", "Z-sections", "Custom" };

        public BradetoDbBase Doc;
        public UndoManager Undo;
        public GridCtlHandler Handler;
        public DataGridView Grid;
        readonly Panel m_View = new Panel { Dock = DockStyle.Fill };
        readonly MenuStrip m_Menu = new MenuStrip();

        [STAThread]
        static void Main(string[] Args)
        {
            Application.EnableVisualStyles();
            Application.Run(new BradetoHost(Args));
        }

        public BradetoHost(string[] Args)
        {
            Size = new Size(900, 600);
            ToolStripMenuItem File = AddMenu(m_Menu.Items, "&File");
            ToolStripMenuItem New = AddMenu(File.DropDownItems, "&New");
            for (int i = 0; i < s_Kinds.Length; i++)
            {
                int iKind = s_Kinds[i];
                AddMenu(New.DropDownItems, s_KindNames[i], delegate { NewDocument(iKind); });
            }
            AddMenu(File.DropDownItems, "E&xit", delegate { Close(); });
            Controls.Add(m_View);
            Controls.Add(m_Menu);
            MainMenuStrip = m_Menu;
            NewDocument(s_Kinds[0]);
        }

        static ToolStripMenuItem AddMenu(ToolStripItemCollection Items, string Text, EventHandler OnClick = null)
        {
            ToolStripMenuItem Item = new ToolStripMenuItem(Text, null, OnClick);
            Items.Add(Item);
            return Item;
        }

        /// <summary>
        /// As InitBradetoDocument: the catalogue of the kind, an undo manager over it, then new mode,
        /// which turns editing on.
        /// </summary>
        public void NewDocument(int iKind)
        {
            BradetoDbBase NewDoc = BradetoDbBase.CreateNew(iKind, true);
            NewDoc.bAllowEdit.op_Assign(true);
            SetDocument(NewDoc);
        }

        /// <summary>
        /// Shows Db in a new grid bound through a new GridCtlHandler, with the table strip above it.
        /// </summary>
        public unsafe void SetDocument(BradetoDbBase Db)
        {
            if (Undo != null)
                Undo.Dispose();
            if (Doc != null)
                Doc.Dispose();
            Doc = Db;
            Undo = new UndoManager(Doc);
            m_View.Controls.Clear();
            Grid = new DataGridView { Dock = DockStyle.Fill };
            m_View.Controls.Add(Grid);
            Handler = new GridCtlHandler { Doc = Doc, hWndSink = (HWND__*)Handle };
            new GridMenu(Handler).CreateStrip(m_View);
            Handler.SetGrid(Grid);
            int iKind = Array.IndexOf(s_Kinds, (int)Doc.Notes.eProfType);
            Text = "Bradeto - " + s_KindNames[iKind];
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == UM_CTL_NOTIFY)
                return;
            base.WndProc(ref m);
        }
    }
}
