// Stand-in for the maker's native catalogue library (its record layouts, the reader behind
// BradetoDbStdBase.s_pContGen and the writer behind s_pWriter), which is not available here.
// Its standard catalogue file: the 8 bytes "BRDSTD01", the kind code (int), the grades' range
// count (short), the counts of sections, grades and combinations (ints); then per section its name
// and its BradetoProfData2, per grade its name, norm and BradetoSteelData4, per combination its
// BradetoProfSteelComb; names are length-prefixed UTF-8, records their bytes, little-endian.
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// One section: 42 four-byte slots in centimetre units (weight, perimeter, dimensions, area,
/// inertias, moduli, ...); the group is a short at byte 148.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 168), NativeCppClass]
internal struct BradetoProfData2
{
    [FieldOffset(0)] public float wt;
    [FieldOffset(4)] public float per;
    [FieldOffset(8)] public float H2;
    [FieldOffset(24)] public float tw;
    [FieldOffset(68)] public float A2;
    [FieldOffset(72)] public float Ix;
    [FieldOffset(76)] public float Iy;
    [FieldOffset(88)] public float Sx;
    [FieldOffset(92)] public float Sy;
    [FieldOffset(104)] public float Zx;
    [FieldOffset(108)] public float Zy;
    [FieldOffset(128)] public float Jx;
    [FieldOffset(148)] public short AstmGroup;
}

/// <summary>
/// One steel grade: four thickness ranges of six floats each (Tmin, Tmax, Ryn, Run, Ry, Ru).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 96), NativeCppClass]
internal struct BradetoSteelData4 { }

/// <summary>
/// One combination: the indexes of its section and grade, its cost, the rope forces and the
/// allowed flag.
/// </summary>
[StructLayout(LayoutKind.Sequential), NativeCppClass]
internal struct BradetoProfSteelComb
{
    public int iProf, iMat;
    public float cost, Ndop, Nn;
    public short allowed;
}

/// <summary>
/// A standard catalogue file's content, as the reader gives it and the writer takes it: the kind
/// code, the grades' range count, the records and the names they lack. A combination's iProf and
/// iMat index Profs and Mats.
/// </summary>
internal class BradetoStdFileData
{
    internal static readonly byte[] Magic = Encoding.ASCII.GetBytes("BRDSTD01");
    public int iKind;
    public short iRanges;
    public string[] ProfNames, MatNames, MatNorms;
    public BradetoProfData2[] Profs;
    public BradetoSteelData4[] Mats;
    public BradetoProfSteelComb[] Combs;

    public BradetoStdFileData(int nProfs, int nMats, int nCombs)
    {
        ProfNames = new string[nProfs];
        Profs = new BradetoProfData2[nProfs];
        MatNames = new string[nMats];
        MatNorms = new string[nMats];
        Mats = new BradetoSteelData4[nMats];
        Combs = new BradetoProfSteelComb[nCombs];
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal partial struct IBradetoReader2
{
    /// <summary>
    /// Reads a file that the writer wrote. A missing file throws FileNotFoundException, one without
    /// the header InvalidDataException, a cut one EndOfStreamException.
    /// </summary>
    public BradetoStdFileData ReadStdFile(string Path)
    {
        using (BinaryReader Rd = new BinaryReader(File.OpenRead(Path), Encoding.UTF8))
        {
            if (!Rd.ReadBytes(8).SequenceEqual(BradetoStdFileData.Magic))
                throw new InvalidDataException(Path + " is not a Bradeto standard catalogue file.");
            int iKind = Rd.ReadInt32();
            short iRanges = Rd.ReadInt16();
            BradetoStdFileData Data = new BradetoStdFileData(Rd.ReadInt32(), Rd.ReadInt32(), Rd.ReadInt32());
            Data.iKind = iKind;
            Data.iRanges = iRanges;
            for (int i = 0; i < Data.Profs.Length; i++)
            {
                Data.ProfNames[i] = Rd.ReadString();
                Data.Profs[i] = ReadRec<BradetoProfData2>(Rd);
            }
            for (int i = 0; i < Data.Mats.Length; i++)
            {
                Data.MatNames[i] = Rd.ReadString();
                Data.MatNorms[i] = Rd.ReadString();
                Data.Mats[i] = ReadRec<BradetoSteelData4>(Rd);
            }
            for (int i = 0; i < Data.Combs.Length; i++)
                Data.Combs[i] = ReadRec<BradetoProfSteelComb>(Rd);
            return Data;
        }
    }

    static unsafe T ReadRec<T>(BinaryReader Rd) where T : unmanaged
    {
        byte[] Bytes = Rd.ReadBytes(sizeof(T));
        if (Bytes.Length < sizeof(T))
            throw new EndOfStreamException();
        fixed (byte* p = Bytes)
            return *(T*)p;
    }
}

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct IBradetoWriter2
{
    /// <summary>
    /// Writes Data as a standard catalogue file at Path, replacing any file there.
    /// </summary>
    public void WriteStdFile(string Path, BradetoStdFileData Data)
    {
        using (BinaryWriter Wr = new BinaryWriter(File.Create(Path), Encoding.UTF8))
        {
            Wr.Write(BradetoStdFileData.Magic);
            Wr.Write(Data.iKind);
            Wr.Write(Data.iRanges);
            Wr.Write(Data.Profs.Length);
            Wr.Write(Data.Mats.Length);
            Wr.Write(Data.Combs.Length);
            for (int i = 0; i < Data.Profs.Length; i++)
            {
                Wr.Write(Data.ProfNames[i] ?? "");
                WriteRec(Wr, Data.Profs[i]);
            }
            for (int i = 0; i < Data.Mats.Length; i++)
            {
                Wr.Write(Data.MatNames[i] ?? "");
                Wr.Write(Data.MatNorms[i] ?? "");
                WriteRec(Wr, Data.Mats[i]);
            }
            foreach (BradetoProfSteelComb Comb in Data.Combs)
                WriteRec(Wr, Comb);
        }
    }

    static unsafe void WriteRec<T>(BinaryWriter Wr, T Rec) where T : unmanaged
    {
        byte[] Bytes = new byte[sizeof(T)];
        fixed (byte* p = Bytes)
            *(T*)p = Rec;
        Wr.Write(Bytes);
    }
}
