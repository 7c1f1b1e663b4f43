/*
 * Copy and release operations for a four-byte _bstr_t that share one underlying pointer between
 * copies through Module1's reference routines. The allocator's copy does nothing, because the
 * struct declares no fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[DebugInfoInPDB]
[NativeCppClass]
[MiscellaneousBits(64)]
internal partial struct _bstr_t
{
    [SpecialName]
    public unsafe static void CopyFrom(_bstr_t* a, _bstr_t* b)
    {
        *(int*)a = *(int*)b;
        // The raw value is copied first, so AddRefBstr runs on a that already holds b's pointer.
        Module1.AddRefBstr(a);
    }

    [SpecialName]
    public unsafe static void Release(_bstr_t* a)
    {
        Module1.ReleaseBstr(a);
    }
}

namespace NativeStd
{
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct ContainerAllocator
    {
        [SpecialName]
        public unsafe static void CopyFrom(ContainerAllocator* a, ContainerAllocator* b)
        {
        }
    }
}
