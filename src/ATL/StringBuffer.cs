/*
 * A four-byte value type standing for a native string object, whose copy and destroy operations
 * are both forwarded to native routines in Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct StringBuffer
    {
        [SpecialName]
        public unsafe static void CopyFrom(StringBuffer* a, StringBuffer* b)
        {
            Module1.CopyConstructString(a, b);
        }

        [SpecialName]
        public unsafe static void Destroy(StringBuffer* a)
        {
            // Destroy passes the same pointer through to Module1.DestroyString, after which a
            // should not be used again.
            Module1.DestroyString(a);
        }
    }
}
