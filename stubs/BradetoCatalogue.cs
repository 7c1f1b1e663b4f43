// Stand-in for the maker's native catalogue library (its record layouts, the reader behind
// BradetoDbStdBase.s_pContGen and the writer behind s_pWriter), which is not available here.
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

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal partial struct IBradetoReader2 { }

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct IBradetoWriter2 { }
