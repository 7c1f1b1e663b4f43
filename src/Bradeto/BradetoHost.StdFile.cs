using System;
using System.Windows.Forms;

namespace Bradeto
{
    partial class BradetoHost
    {
        const string StdFileFilter = "Standard catalogue files (*.std)|*.std|All files (*.*)|*.*";
        const string NotStdMessage = "Only a standard catalogue can be exported as a standard file.";

        /// <summary>
        /// File > Export standard file: asks where, for a standard catalogue only.
        /// </summary>
        public void ExportStdFile()
        {
            if (!(Doc is BradetoDbStdBase))
            {
                MessageBox.Show(NotStdMessage);
                return;
            }
            using (SaveFileDialog Dlg = new SaveFileDialog { Filter = StdFileFilter, DefaultExt = "std" })
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    ExportStdFile(Dlg.FileName);
        }

        /// <summary>
        /// Writes the catalogue shown as a standard catalogue file; a custom catalogue, which has
        /// none, or a file that cannot be written shows a message.
        /// </summary>
        public unsafe void ExportStdFile(string Path)
        {
            if (!Handler.EndEdit())
                return;
            try
            {
                fixed (char* szPath = Path)
                    Doc.SaveToFile(szPath);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex is InvalidOperationException ? NotStdMessage : Path + ": " + Ex.Message);
            }
        }

        public void ImportStdFile()
        {
            using (OpenFileDialog Dlg = new OpenFileDialog { Filter = StdFileFilter })
                if (Dlg.ShowDialog(this) == DialogResult.OK)
                    ImportStdFile(Dlg.FileName);
        }

        /// <summary>
        /// Shows the catalogue a standard catalogue file holds; a missing or foreign file shows a
        /// message and the current document stays.
        /// </summary>
        public void ImportStdFile(string Path)
        {
            BradetoDbStdBase Imported;
            try
            {
                Imported = BradetoDbStdBase.LoadStdFile(Path);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Cannot import " + Path + ": " + Ex.Message);
                return;
            }
            SetDocument(Imported, null);
        }
    }
}
