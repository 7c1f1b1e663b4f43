// Stand-in for the contour generator of the maker's native catalogue library: the outline of a
// section from its dimensions.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Dimensions of a section in millimetres, as the contour generator takes them.
/// </summary>
[StructLayout(LayoutKind.Sequential), NativeCppClass]
internal struct BradetoProfDims
{
    public float db_w_n, db_t_1;
}
