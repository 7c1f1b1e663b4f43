using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Bradeto
{
    /// <summary>
    /// The main window: it does the part of the native frame that made the document and its grid
    /// view (Module1.InitBradetoDocument, OnViewUpdate) and offers the frame's commands as menus.
    /// </summary>
    partial class BradetoHost : Form
    {
        const int UM_CTL_NOTIFY = 1058;
        const int UM_CTL_RCLICK = 1059;
        const int UM_CTL_APPS_KEY = 1061;

        static readonly int[] s_Kinds = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 0 };
        static readonly string[] s_KindNames = { "Equal angles", "Unequal angles", "I-beams", "Channels", "Sheets",
            "Tees", "Pipes", "Square tubes", "Rectangular tubes", "Lipped channels", "Round bars", "Square bars",
            "Ropes", "Z-sections", "Custom" };

        public BradetoDbBase Doc;
        public UndoManager Undo;
        public GridCtlHandler Handler;
        public DataGridView Grid;
        public string DocPath;
        readonly Panel m_View = new Panel { Dock = DockStyle.Fill };
        readonly MenuStrip m_Menu = new MenuStrip();
        public readonly ContextMenuStrip EditMenu = new ContextMenuStrip();
        ToolStripMenuItem m_Export, m_Undo, m_Redo, m_Autocomplete, m_AllowEdit, m_AutoCompleteMode, m_AutoValidateMode, m_Allow, m_Forbid, m_Ranges, m_Custom;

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
            AddMenu(File.DropDownItems, "&Open...", delegate { OpenCmd(); });
            AddMenu(File.DropDownItems, "&Save", delegate { SaveCmd(DocPath); });
            AddMenu(File.DropDownItems, "Save &as...", delegate { SaveCmd(null); });
            m_Export = AddMenu(File.DropDownItems, "&Export standard file...", delegate { ExportStdFile(); });
            AddMenu(File.DropDownItems, "&Import standard file...", delegate { ImportStdFile(); });
            AddMenu(File.DropDownItems, "E&xit", delegate { Close(); });

            ToolStripMenuItem Edit = AddMenu(m_Menu.Items, "&Edit");
            m_Undo = AddMenu(Edit.DropDownItems, "&Undo", delegate { UndoCmd(); });
            m_Redo = AddMenu(Edit.DropDownItems, "&Redo", delegate { RedoCmd(); });
            AddEditCommands(Edit.DropDownItems);
            AddEditCommands(EditMenu.Items);
            AddMenu(Edit.DropDownItems, "&Find...", delegate { FindCmd(); });
            AddMenu(Edit.DropDownItems, "&Go to...", delegate { GoToCmd(); });
            m_AllowEdit = AddMenu(Edit.DropDownItems, "&Allow editing", delegate { SetAllowEdit(!Doc.bAllowEdit.op_Implicit()); });

            ToolStripMenuItem View = AddMenu(m_Menu.Items, "&View");
            AddMenu(View.DropDownItems, "&Picture", delegate { ShowPicture(); });
            AddMenu(View.DropDownItems, "&Sketch", delegate { ShowSketch(); });

            ToolStripMenuItem Table = AddMenu(m_Menu.Items, "&Table");
            m_Autocomplete = AddMenu(Table.DropDownItems, "&Autocomplete", delegate { Change("Autocomplete", Handler.AutoCompleteSelectedRows); });
            AddMenu(Table.DropDownItems, "&Validate", delegate { Handler.ValidateSelectedRows(); });
            AddMenu(Table.DropDownItems, "Validation &options...", delegate { Doc.ValidationOptionsDlg(); });
            m_AutoCompleteMode = AddMenu(Table.DropDownItems, "Autocomplete on edit", delegate { Doc.bAutoCompleteMode = !Doc.bAutoCompleteMode; });
            m_AutoValidateMode = AddMenu(Table.DropDownItems, "Validate on edit", delegate { Doc.bAutoValidateMode = !Doc.bAutoValidateMode; });
            m_Allow = AddMenu(Table.DropDownItems, "A&llow", delegate { Change("Allow", delegate { Handler.AllowSelectedCombs(true); }); });
            m_Forbid = AddMenu(Table.DropDownItems, "&Forbid", delegate { Change("Forbid", delegate { Handler.AllowSelectedCombs(false); }); });
            m_Ranges = AddMenu(Table.DropDownItems, "&Steel ranges");
            for (int i = 1; i <= 4; i++)
            {
                int iCnt = i;
                AddMenu(m_Ranges.DropDownItems, i.ToString(), delegate { SetSteelRanges(iCnt); });
            }
            m_Custom = AddMenu(Table.DropDownItems, "&Custom catalogue");
            AddMenu(m_Custom.DropDownItems, "&Insert column...", delegate { InsertColumnCmd(); });
            AddMenu(m_Custom.DropDownItems, "&Edit column...", delegate { EditColumnCmd(); });
            AddMenu(m_Custom.DropDownItems, "&Delete column", delegate { DeleteColumnCmd(); });
            AddMenu(m_Custom.DropDownItems, "&Scripts", delegate { ScriptsCmd(); });
            AddMenu(m_Custom.DropDownItems, "&Compile scripts", delegate { CompileScriptsCmd(); });
            AddMenu(m_Custom.DropDownItems, "Script &options...", delegate { ScriptOptionsCmd(); });
            AddMenu(m_Custom.DropDownItems, "&Picture from clipboard", delegate { PictureFromClipboardCmd(); });

            ToolStripMenuItem Format = AddMenu(m_Menu.Items, "F&ormat");
            AddMenu(Format.DropDownItems, "&Font...", delegate { FontCmd(); });
            foreach (ToolStripMenuItem Item in m_Menu.Items)
                Item.DropDownOpening += delegate { UpdateCommands(); };

            Controls.Add(m_View);
            Controls.Add(m_Menu);
            MainMenuStrip = m_Menu;
            // Without a window manager the keyboard does not come back to the grid by itself
            // after a dialog closes.
            Activated += delegate { Handler.SetFocus(); };
            if (Args.Length > 0)
                OpenDocument(Args[0]);
            if (Doc == null)
                NewDocument(s_Kinds[0]);
        }

        /// <summary>
        /// The undo history's temporary file goes with the window.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing && Undo != null)
            {
                Undo.Dispose();
                Doc.Dispose();
                Undo = null;
            }
            base.Dispose(bDisposing);
        }

        static ToolStripMenuItem AddMenu(ToolStripItemCollection Items, string Text, EventHandler OnClick = null)
        {
            ToolStripMenuItem Item = new ToolStripMenuItem(Text, null, OnClick);
            Items.Add(Item);
            return Item;
        }

        /// <summary>
        /// The edit commands, in the Edit menu and in the grid's context menu.
        /// </summary>
        unsafe void AddEditCommands(ToolStripItemCollection Items)
        {
            AddMenu(Items, "&New line", delegate { Change("New line", Handler.NewLine); });
            AddMenu(Items, "&Delete rows", delegate { Change("Delete rows", Handler.DeleteSelectedRows); });
            AddMenu(Items, "C&lear cells", delegate
            {
                bool bErrs = false;
                Change("Clear cells", delegate { bool bErr; Handler.ClearSelectedCells(&bErr); bErrs = bErr; });
                if (bErrs)
                    MessageBox.Show(Module1.Str(230));
            });
            AddMenu(Items, "Fill &down", delegate { Change("Fill down", Handler.FillDown); });
            AddMenu(Items, "&Copy", delegate { if (Handler.CanCopy()) Handler.Copy(); });
        }

        /// <summary>
        /// As InitBradetoDocument: the catalogue of the kind, an undo manager over it, then new mode,
        /// which turns editing on.
        /// </summary>
        public void NewDocument(int iKind)
        {
            BradetoDbBase NewDoc = BradetoDbBase.CreateNew(iKind, true);
            SetDocument(NewDoc, null);
            SetNewMode(true);
        }

        /// <summary>
        /// As SetNewMode in Module1.DocView.cs: a catalogue that supports constructor mode takes it, and
        /// new mode turns editing on.
        /// </summary>
        void SetNewMode(bool bNewMode)
        {
            if (bNewMode && !Doc.bAllowEdit.op_Implicit())
                SetAllowEdit(true);
        }

        /// <summary>
        /// Shows Db in a new grid bound through a new GridCtlHandler, with the table strip above it,
        /// and starts its undo history.
        /// </summary>
        public unsafe void SetDocument(BradetoDbBase Db, string Path)
        {
            if (Undo != null)
                Undo.Dispose();
            if (Doc != null)
                Doc.Dispose();
            Doc = Db;
            DocPath = Path;
            Undo = new UndoManager(Doc);
            m_View.Controls.Clear();
            Grid = new DataGridView { Dock = DockStyle.Fill };
            m_View.Controls.Add(Grid);
            // Mono's grid binds again when its window is made, which would drop the headers that
            // SetMode gives, so the window is made first.
            IntPtr GridWnd = Grid.Handle;
            Handler = new GridCtlHandler { Doc = Doc, hWndSink = (HWND__*)Handle };
            new GridMenu(Handler).CreateStrip(m_View);
            Handler.SetGrid(Grid);
            RestoreView();
            if (Doc.Notes.SmallIcon != null)
                Icon = Icon.FromHandle(((Bitmap)Doc.Notes.SmallIcon).GetHicon());
            int iKind = Array.IndexOf(s_Kinds, (int)Doc.Notes.eProfType);
            Text = "Bradeto - " + (Path != null ? System.IO.Path.GetFileName(Path) : s_KindNames[iKind]);
            RecordState(Path != null ? "Open" : "New");
        }

        /// <summary>
        /// Records the document as a new undo step, as the frame did after every change while
        /// bHandleModified is on.
        /// </summary>
        public unsafe void RecordState(string Name)
        {
            if (!Doc.bHandleModified.op_Implicit())
                return;
            fixed (char* szName = Name)
                Undo.NewState(szName);
        }

        /// <summary>
        /// Runs a command that changes the document, then records it and refreshes the grid.
        /// </summary>
        public void Change(string Name, Action Cmd)
        {
            using (SwitchOffBool HandleMod = new SwitchOffBool(Doc.bHandleModified))
                Cmd();
            RecordState(Name);
            Handler.Refresh();
        }

        public void UndoCmd()
        {
            if (Undo.GetUndoStateCount() > 0 && Handler.EndEdit())
                UpdateAfterLoad(delegate { Undo.UndoToState(0); });
        }

        public void RedoCmd()
        {
            if (Undo.GetRedoStateCount() > 0 && Handler.EndEdit())
                UpdateAfterLoad(delegate { Undo.RedoToState(0); });
        }

        /// <summary>
        /// A state loaded into the document replaces its tables, so the grid binds them again (as
        /// OnViewUpdate hint 7).
        /// </summary>
        void UpdateAfterLoad(Action Load)
        {
            using (SwitchOffBool HandleMod = new SwitchOffBool(Doc.bHandleModified))
            {
                Load();
                Handler.UpdateHeaderFont();
                Handler.SetMode(Handler.eMode);
            }
        }

        public void SetAllowEdit(bool bAllow)
        {
            Doc.bAllowEdit.op_Assign(bAllow);
            Handler.OnEditModeChanged();
        }

        /// <summary>
        /// Rebuilds the grades with iCnt thickness ranges, then shows them as OnViewUpdate hint 6.
        /// </summary>
        public void SetSteelRanges(int iCnt)
        {
            if (!Handler.EndEdit())
                return;
            Change("Steel ranges", delegate { Doc.SetNewSteelPropCount(iCnt); });
            if (Handler.eMode == TableEnum.kMats)
                Handler.SetMode(Handler.eMode);
            else if (Handler.eMode == TableEnum.kCombs)
                Handler.Refresh();
        }

        void UpdateCommands()
        {
            m_Undo.Enabled = Undo.GetUndoStateCount() > 0;
            m_Undo.Text = m_Undo.Enabled ? "&Undo " + Undo.GetUndoStateName(0) : "&Undo";
            m_Redo.Enabled = Undo.GetRedoStateCount() > 0;
            m_Redo.Text = m_Redo.Enabled ? "&Redo " + Undo.GetRedoStateName(0) : "&Redo";
            m_AllowEdit.Checked = Doc.bAllowEdit.op_Implicit();
            m_Autocomplete.Enabled = Handler.eMode == TableEnum.kProfs;
            m_AutoCompleteMode.Checked = Doc.bAutoCompleteMode;
            m_AutoValidateMode.Checked = Doc.bAutoValidateMode;
            m_Allow.Enabled = m_Forbid.Enabled = Handler.eMode == TableEnum.kCombs && Doc.CanCombBeAllowed();
            m_Ranges.Enabled = Doc.AllowChangeMatPropCnt() && Doc.bAllowEdit.op_Implicit();
            m_Custom.Enabled = Doc.SupportConstructorMode();
            m_Export.Enabled = !Doc.SupportConstructorMode();
        }

        /// <summary>
        /// The grid's messages: a change of the document is recorded as an undo step; a right
        /// click, Shift+F10 or the Apps key opens the context menu of the edit commands.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == UM_CTL_NOTIFY)
            {
                if (m.LParam == (IntPtr)1)
                    RecordState("Edit");
                OnGridNotify();
            }
            else if (m.Msg >= UM_CTL_RCLICK && m.Msg <= UM_CTL_APPS_KEY)
            {
                Point At = m.Msg == UM_CTL_RCLICK ? Grid.PointToClient(Cursor.Position) : CurrentCellCorner();
                EditMenu.Show(Grid, At);
            }
            else
                base.WndProc(ref m);
        }

        void OnGridNotify()
        {
            UpdateCommands();
            UpdateSketch();
        }

        partial void UpdateSketch();

        /// <summary>
        /// The catalogue's picture of the table shown, in a window of its own.
        /// </summary>
        public Form ShowPicture()
        {
            Image Pic = Doc.GetPicture(Handler.eMode);
            if (Pic == null)
                return null;
            Form View = new Form { Text = "Picture", ClientSize = Pic.Size };
            View.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = new Bitmap(Pic), SizeMode = PictureBoxSizeMode.Zoom });
            View.Show(this);
            return View;
        }

        /// <summary>
        /// A picture copied to the clipboard becomes the custom catalogue's picture of the table
        /// shown; without one nothing changes.
        /// </summary>
        public void PictureFromClipboardCmd()
        {
            if (Doc.SetPictureFromClipboard(Handler.eMode))
                RecordState("Picture");
        }

        /// <summary>
        /// The document takes the font as the LOGFONT of the native dialog, then the grid shows it
        /// (OnViewUpdate hint 3, and hint 1 for the headers).
        /// </summary>
        public unsafe void SetFont(Font NewFont)
        {
            Change("Font", delegate
            {
                tagLOGFONTW LogFont = new tagLOGFONTW();
                Module1.LogFontFromFont(NewFont, &LogFont);
                Doc.OnFontChanged(&LogFont);
            });
            Handler.UpdateFont();
            Handler.UpdateHeaderFont();
            Handler.SetMode(Handler.eMode);
        }

        void FontCmd()
        {
            using (FontDialog Dlg = new FontDialog { Font = Doc.Notes.Font })
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    SetFont(Dlg.Font);
        }

        Point CurrentCellCorner()
        {
            if (Grid.CurrentCell == null)
                return Point.Empty;
            Rectangle Cell = Grid.GetCellDisplayRectangle(Grid.CurrentCell.ColumnIndex, Grid.CurrentCell.RowIndex, false);
            return new Point(Cell.Left, Cell.Bottom);
        }

        /// <summary>
        /// Kept in the document's notes: the first row and column shown of the sections and grades.
        /// </summary>
        void SaveView()
        {
            if (Handler.eMode != TableEnum.kCombs && Grid.RowCount > 0)
                Doc.SetPOVState((int)Handler.eMode, Grid.FirstDisplayedScrollingRowIndex, Grid.FirstDisplayedScrollingColumnIndex, 0, 0);
        }

        unsafe void RestoreView()
        {
            int iTop, iLeft, iHideCols, iHideRows;
            Doc.GetPOVState((int)Handler.eMode, &iTop, &iLeft, &iHideCols, &iHideRows);
            if (iTop > 0 && iTop < Grid.RowCount)
                Grid.FirstDisplayedScrollingRowIndex = iTop;
            if (iLeft > 0 && iLeft < Grid.ColumnCount)
                Grid.FirstDisplayedScrollingColumnIndex = iLeft;
        }

        /// <summary>
        /// The document file: the catalogue's kind, as CreateNew needs it, then its state.
        /// </summary>
        public void SaveDocument(string Path)
        {
            Handler.EndEdit();
            SaveView();
            using (FileStream File = new FileStream(Path, FileMode.Create))
            using (BinaryWriter Writer = new BinaryWriter(File))
            {
                Writer.Write((int)Doc.Notes.eProfType);
                Doc.SaveState(File, new BinaryFormatter(), Writer);
            }
            DocPath = Path;
            Text = "Bradeto - " + System.IO.Path.GetFileName(Path);
        }

        /// <summary>
        /// Reads a document file; one that is not a catalogue throws.
        /// </summary>
        public static BradetoDbBase ReadDocument(string Path)
        {
            using (FileStream File = new FileStream(Path, FileMode.Open, FileAccess.Read))
            using (BinaryReader Reader = new BinaryReader(File))
            {
                BradetoDbBase Opened = BradetoDbBase.CreateNew(Reader.ReadInt32(), false);
                try
                {
                    Opened.LoadState(File, new BinaryFormatter(), Reader);
                }
                catch
                {
                    Opened.Dispose();
                    throw;
                }
                return Opened;
            }
        }

        /// <summary>
        /// Opens a document file; a file that is not one shows a message and the current document
        /// stays.
        /// </summary>
        public void OpenDocument(string Path)
        {
            BradetoDbBase Opened;
            try
            {
                Opened = ReadDocument(Path);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Path + ": not a catalogue file (" + Ex.Message + ")");
                return;
            }
            SetDocument(Opened, Path);
        }

        void OpenCmd()
        {
            using (OpenFileDialog Dlg = new OpenFileDialog())
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    OpenDocument(Dlg.FileName);
        }

        void SaveCmd(string Path)
        {
            if (Path == null)
                using (SaveFileDialog Dlg = new SaveFileDialog())
                {
                    if (Dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    Path = Dlg.FileName;
                }
            SaveDocument(Path);
        }

        unsafe void FindCmd()
        {
            using (FindDlg Dlg = new FindDlg("Find", true))
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    fixed (char* szText = Dlg.Text2Find)
                        Handler.FindTextW(szText, Dlg.bWholeCell);
        }

        unsafe void GoToCmd()
        {
            using (FindDlg Dlg = new FindDlg("Go to", false))
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    fixed (char* szText = Dlg.Text2Find)
                        Handler.SelectInFirstColumn(szText);
        }
    }

    /// <summary>
    /// The find dialog's inputs, as Module1.DoFindDlgDataExchange exchanged them: the text and
    /// whether it must be the whole cell. Go to uses it without the check box.
    /// </summary>
    class FindDlg : Form
    {
        readonly TextBox m_Text = new TextBox { Left = 10, Top = 10, Width = 260 };
        readonly CheckBox m_Whole = new CheckBox { Left = 10, Top = 40, Width = 260, Text = "Whole cell" };

        public string Text2Find { get { return m_Text.Text; } set { m_Text.Text = value; } }
        public bool bWholeCell { get { return m_Whole.Checked; } set { m_Whole.Checked = value; } }

        public FindDlg(string Title, bool bWithCheck)
        {
            Text = Title;
            ClientSize = new Size(280, 105);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Button Ok = new Button { Text = "OK", Left = 110, Top = 70, DialogResult = DialogResult.OK };
            Button Cancel = new Button { Text = "Cancel", Left = 195, Top = 70, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_Text, Ok, Cancel });
            if (bWithCheck)
                Controls.Add(m_Whole);
            AcceptButton = Ok;
            CancelButton = Cancel;
        }
    }
}
