/*
 * Implementers write their state to a stream and read it back from one.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Bradeto {
  interface IUndoable {
    void SaveState(Stream s, BinaryFormatter bf, BinaryWriter bw);
    void LoadState(Stream s, BinaryFormatter bf, BinaryReader br);
  }; // IUndoable interface

}
