/*
 * Keeps undo and redo history by having the IUndoable write each snapshot into one temporary file
 * and listing each write's byte range and name. NewState cuts off redo entries and appends a
 * snapshot that becomes current. Undo and redo seek to a listed offset and have the document read
 * itself back. Writes wrap to offset zero once the file passes its size limit.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace Bradeto
{

    class UndoManager : IDisposable {
        long m_iMaxUndoFileSize;
        IUndoable m_Doc;
        FileStream m_File;
        BinaryFormatter m_Fmt;
        BinaryWriter m_Wri;
        BinaryReader m_Rdr;
        /// <summary>
        /// Snapshots in save order; index 0 is the oldest one still kept.
        /// </summary>
        readonly List<UndoItem> m_UndoPos;
        /// <summary>
        /// Index into m_UndoPos of the state the document now holds, or -1 when none is recorded.
        /// </summary>
        int m_iCurState;

        struct UndoItem {
            public long Begin, iEnd;
            public string Name;
        }

        /// <summary>
        /// States go to a new temporary file, written past its 64 MB limit from its start again.
        /// </summary>
        public UndoManager(IUndoable Doc) {
            m_Doc = Doc;
            m_iMaxUndoFileSize = 64L << 20;
            m_File = new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite);
            m_Fmt = new BinaryFormatter();
            m_Wri = new BinaryWriter(m_File);
            m_Rdr = new BinaryReader(m_File);
            m_UndoPos = new List<UndoItem>();
            m_iCurState = -1;
        }

        void clear() {
            // The path is read before closing so that the temporary file can still be deleted
            // afterwards.
            string szName = m_File.Name;

            m_File.Close();
            
            IDisposable da;
            if ( (da = m_File) != null )
                da.Dispose();

            IDisposable db;
            if ( (db = m_Wri) != null )
                db.Dispose();

            IDisposable dc;
            if ( (dc = m_Rdr) != null )
                dc.Dispose();

            File.Delete(szName);
        }

        public unsafe void NewState(char* szStateName) {
            int iLastState = m_iCurState;
            m_iCurState = -1;

            // Drops the redo entries after the current state; e.g. with four entries and current
            // index 1, RemoveRange(2, 2) removes indices 2 and 3.
            if (iLastState >= 0 && iLastState < m_UndoPos.Count - 1)
                m_UndoPos.RemoveRange(iLastState + 1, m_UndoPos.Count - iLastState - 1);

            SaveState(szStateName);
            m_iCurState = m_UndoPos.Count - 1;
        }

        public int GetUndoStateCount()
        { return Math.Max(0, m_iCurState); }

        public string GetUndoStateName(int iUndoState) 
        {
            // Step 0 names the current state, but UndoToState(0) loads the one before it: with
            // current index 3 this returns entry 3's name, and that undo loads entry 2.
            if ( iUndoState >= 0 && iUndoState < GetUndoStateCount() )
                return m_UndoPos[m_iCurState - iUndoState].Name;
            else
                throw new InvalidOperationException();
        }

        public void UndoToState(int iUndoState)
        {
            if ( iUndoState >= 0 && iUndoState < GetUndoStateCount() )
                LoadState(m_iCurState - iUndoState - 1);
            else
                throw new InvalidOperationException();
        }

        public int GetRedoStateCount()
        { return Math.Max(0, m_UndoPos.Count - m_iCurState - 1); }

        public string GetRedoStateName(int iRedoState)
        {
            if (iRedoState >= 0 && iRedoState < GetRedoStateCount())
                return m_UndoPos[iRedoState + m_iCurState + 1].Name;
            else
                throw new InvalidOperationException();
        }

        public void RedoToState(int iRedoState)
        {
            if (iRedoState >= 0 && iRedoState < GetRedoStateCount())
                LoadState(iRedoState + m_iCurState + 1);
            else
                throw new InvalidOperationException();
        }

        unsafe void SaveState(char* StateName) {
            bool bCont = true, bSaved = false;
            try {
                if ( m_File.Position > m_iMaxUndoFileSize )
                        m_File.Position = 0;
                var Item = new UndoItem { Begin = m_File.Position };

                for ( ; bCont; ) {
                    try {
                        m_Doc.SaveState(m_File, m_Fmt, m_Wri);
                        m_File.Flush();
                        bSaved = true;
                        bCont = false;
                    } catch (IOException e) {
                        IDisposable da;
                        if ((da = e as IDisposable) != null)
                            da.Dispose();

                        // On an I/O error the write is retried once from offset zero; a failure
                        // there ends the loop and the state is not saved.
                        if (Item.Begin != 0) {
                            Item.Begin = 0;
                            m_File.Position = 0;
                        } else
                            bCont = false;
                    }
                }

                if (!bSaved)
                    throw new InvalidOperationException();

                Item.iEnd = m_File.Position;
                Item.Name = new string( StateName );
                
                m_UndoPos.Add(Item);

                // After a wrap, drops the oldest entries that start inside the bytes just written,
                // since those bytes were overwritten, stopping at the first one outside that
                // range.
                while (m_UndoPos.Count > 1) {
                    var Oldest = m_UndoPos[0];
                    if ( Oldest.Begin < Item.Begin ) break;
                    
                    if ( Oldest.Begin < Item.iEnd )
                        m_UndoPos.RemoveAt(0);
                    else
                        break;
                }
            } catch (Exception e) {
                // Any failure, including a save that never succeeded, shows its message and
                // discards the whole history.
                MessageBox.Show(e.Message);
                m_UndoPos.Clear();
                IDisposable da;
                if ( (da = e as IDisposable) != null)
                    da.Dispose();
            }
        }

        void LoadState(int iState)
        {
            // Stays -1 if the document's load throws, so that no entry counts as current.
            m_iCurState = -1;
            
            var Item = m_UndoPos[iState];
            m_File.Position = Item.Begin;
            m_Doc.LoadState(m_File, m_Fmt, m_Rdr);
            m_iCurState = iState;
        }

        protected virtual void Dispose(bool disposing) { if (disposing) { clear(); } }
        /// <summary>
        /// Calls Dispose virtual method with disposing=true, than prevents being called by GC.<b>SuppressFinalize.</b>
        /// </summary>
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    }
}
