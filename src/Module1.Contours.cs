/*
 * Supplies the raw-memory routines behind a curves view's contour list, plus a few window, GDI,
 * script-view and ANSI-string helpers. Each vector handled here (contours, points, doubles, ints,
 * tagged points) keeps three pointers stored as 32-bit ints: begin at offset 12, end at offset 16
 * and capacity end at offset 20. The object at offset 8 is passed to the uninitialized copy and
 * fill helpers. A contour is 72 bytes made of a point vector at 0, a double vector at 24 and a
 * point vector at 48, and contour assignment, copying and destruction work through those three
 * parts. Iterators are two words: an owner word copied from the container and a current pointer.
 * They are checked against the container's begin and end when created, dereferenced or advanced,
 * and mismatched or ownerless iterators raise errors.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Resizes contour contourIndex of the view so its point vector and its double vector both hold
    /// newPointCount entries; the second point vector at offset 48 is left as it is.
    /// </summary>
    internal static unsafe void ResizeContourPoints(CCurvesView* view, uint contourIndex, uint newPointCount)
    {
        // The view keeps its contour vector 88 bytes in, so begin and end are read from view+100
        // and view+104.
        NativeStd.ContourVector* contours = (NativeStd.ContourVector*)((byte*)view + 88);
        // The count is the byte span over 72. For example, begin 0x1000 and end 0x10D8 give 216/72
        // = 3 contours, so index 3 or above is rejected before any resize.
        if (contourIndex >= (uint)((*(int*)((byte*)contours + 16) - *(int*)((byte*)contours + 12)) / 72))
        {
            AfxThrowInvalidArgException();
        }
        // ContourAt checks the index again and returns the contour's start, which is also its
        // point vector.
        ResizePoints((NativeStd.PointVector*)ContourAt(contours, contourIndex), newPointCount);
        // The contour's double vector sits 24 bytes in. New entries are set to 0.0, so each point
        // gets a matching double.
        ResizeDoubles((NativeStd.DoubleVector*)((byte*)ContourAt(contours, contourIndex) + 24), newPointCount, 0.0);
    }

    /// <summary>
    /// Replaces target's points with a copy of source's. Depending on how many points target
    /// already has and how much room it has, it overwrites in place, overwrites and then appends,
    /// or frees and reallocates.
    /// </summary>
    internal static unsafe NativeStd.PointVector* AssignPoints(NativeStd.PointVector* target, NativeStd.PointVector* source)
    {
        // Assigning a vector to itself is skipped. Otherwise the reallocating branch would free
        // the storage it then reads from.
        if (target != source)
        {
            int sourceEnd = *(int*)((byte*)source + 16);
            int sourceBegin = *(int*)((byte*)source + 12);
            // Points are 16 bytes, so the byte span shifted right by 4 is the element count.
            int count = sourceEnd - sourceBegin >> 4;
            // An empty source only clears the target; target's storage is handled by ClearPoints.
            if (count == 0)
            {
                ClearPoints(target);
            }
            else
            {
                int targetBegin = *(int*)((byte*)target + 12);
                int targetCount = *(int*)((byte*)target + 16) - targetBegin >> 4;
                // The source fits inside target's current size, so it is copied over existing
                // elements and end is pulled back to begin + count*16. The elements past that are
                // not destroyed, since points need no destruction.
                if ((uint)count <= (uint)targetCount)
                {
                    CopyPoints((Point2D*)sourceBegin, (Point2D*)sourceEnd, (Point2D*)targetBegin);
                    *(int*)((byte*)target + 16) = (*(int*)((byte*)source + 16) - *(int*)((byte*)source + 12) >> 4) * 16 + *(int*)((byte*)target + 12);
                }
                else if ((uint)count <= GetVectorCount(target))
                {
                    // Source is longer than target's size but fits the count GetVectorCount
                    // reports. The first targetCount points overwrite live elements, and the rest
                    // are constructed past the old end. For example, 5 source points into 3 live
                    // ones copies 3 over and appends 2, and end becomes the pointer returned by
                    // the uninitialized copy.
                    int first = *(int*)((byte*)source + 12);
                    Point2D* middle = (Point2D*)(targetCount * 16 + first);
                    CopyPoints((Point2D*)first, middle, (Point2D*)targetBegin);
                    Point2D* targetEnd = *(Point2D**)((byte*)target + 16);
                    Point2D* last = *(Point2D**)((byte*)source + 16);
                    *(int*)((byte*)target + 16) = (int)UninitializedCopyPoints(middle, last, targetEnd, (NativeStd.NativeOrderOps*)((byte*)target + 8));
                }
                else
                {
                    // Not enough room, so the old block is freed before reserving newCount points
                    // and copying the whole source into the new block.
                    if (targetBegin != 0)
                    {
                        delete((void*)targetBegin);
                    }
                    uint newCount = (uint)(*(int*)((byte*)source + 16) - *(int*)((byte*)source + 12) >> 4);
                    // When AllocateVectorStorage returns false, no copy is done and end is not set
                    // here.
                    if (AllocateVectorStorage(target, newCount))
                    {
                        *(int*)((byte*)target + 16) = (int)InsertPointRange(target, *(Point2D**)((byte*)source + 12), *(Point2D**)((byte*)source + 16), *(Point2D**)((byte*)target + 12));
                    }
                }
            }
        }
        return target;
    }

    /// <summary>
    /// Returns the address of element index with a bounds check; doubles are 8 bytes, hence the
    /// shift by 3.
    /// </summary>
    internal static unsafe double* DoubleAt(NativeStd.DoubleVector* vector, uint index)
    {
        int begin = *(int*)((byte*)vector + 12);
        // The unsigned comparison also rejects an index when the vector is empty, since the size
        // is then 0.
        if (index >= (uint)(*(int*)((byte*)vector + 16) - begin >> 3))
        {
            ThrowDoubleIndexOutOfRange();
        }
        // Example: begin 0x2000 and index 3 give 0x2018.
        return (double*)((int)(index * 8u) + begin);
    }

    /// <summary>
    /// Counts live contours as the distance from begin to end over 72; unlike ContourSize it does
    /// not test begin for null.
    /// </summary>
    internal static unsafe uint ContourCount(NativeStd.ContourVector* vector)
    {
        return (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) / 72);
    }

    /// <summary>
    /// Bounds-checked element access for the contour vector; the stride is 72 bytes per contour.
    /// </summary>
    internal static unsafe CCurvesView.Contour* ContourAt(NativeStd.ContourVector* vector, uint index)
    {
        int begin = *(int*)((byte*)vector + 12);
        if (index >= (uint)((*(int*)((byte*)vector + 16) - begin) / 72))
        {
            ThrowContourIndexOutOfRange();
        }
        // Example: index 2 gives begin + 144, the start of the third contour.
        return (CCurvesView.Contour*)((int)(index * 72u) + begin);
    }

    /// <summary>
    /// Fills the caller's holder with a checked iterator positioned at the int vector's begin and
    /// returns that holder.
    /// </summary>
    internal static unsafe NativeStd.IntIteratorHolder* BeginIntIterator(NativeStd.IntVector* vector, NativeStd.IntIteratorHolder* iterator)
    {
        MakeIntIterator((NativeStd.IntIterator*)iterator, *(int**)((byte*)vector + 12), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Bounds-checked access into the int vector, using a 4-byte stride.
    /// </summary>
    internal static unsafe int* IntAt(NativeStd.IntVector* vector, uint index)
    {
        int begin = *(int*)((byte*)vector + 12);
        if (index >= (uint)(*(int*)((byte*)vector + 16) - begin >> 2))
        {
            ThrowIntIndexOutOfRange();
        }
        return (int*)((int)(index * 4u) + begin);
    }

    /// <summary>
    /// Fills the caller's holder with a checked iterator at the tagged-point vector's begin.
    /// </summary>
    internal static unsafe NativeStd.TaggedPointIteratorHolder* BeginTaggedPointIterator(NativeStd.TaggedPointVector* vector, NativeStd.TaggedPointIteratorHolder* iterator)
    {
        MakeTaggedPointIterator((NativeStd.TaggedPointIterator*)iterator, *(tagPOINT**)((byte*)vector + 12), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Bounds-checked access into the tagged-point vector, using an 8-byte stride that matches the
    /// shift by 3.
    /// </summary>
    internal static unsafe tagPOINT* TaggedPointAt(NativeStd.TaggedPointVector* vector, uint index)
    {
        int begin = *(int*)((byte*)vector + 12);
        if (index >= (uint)(*(int*)((byte*)vector + 16) - begin >> 3))
        {
            ThrowTaggedPointIndexOutOfRange();
        }
        return (tagPOINT*)((int)(index * 8u) + begin);
    }

    /// <summary>
    /// Treats the holder as a tagged-point iterator and dereferences it with the iterator checks.
    /// </summary>
    internal static unsafe tagPOINT* DerefTaggedPointHandle(NativeStd.TaggedPointIteratorHolder* iterator)
    {
        return DerefTaggedPointIterator((NativeStd.TaggedPointIterator*)iterator);
    }

    /// <summary>
    /// Treats the holder as an int iterator and dereferences it with the iterator checks.
    /// </summary>
    internal static unsafe int* DerefIntHandle(NativeStd.IntIteratorHolder* iterator)
    {
        return DerefIntIterator((NativeStd.IntIterator*)iterator);
    }

    /// <summary>
    /// Frees the block whose address is the handle's first word; the handle itself is not cleared,
    /// so calling this twice on one handle passes the same address to delete again.
    /// </summary>
    internal static unsafe void ReleaseIntBuffer(NativeStd.IntBufferHandle* handle)
    {
        delete(*(void**)handle);
    }

    /// <summary>
    /// Same as ReleaseIntBuffer, for a block of contours; the contours in it are not destroyed
    /// here.
    /// </summary>
    internal static unsafe void ReleaseContourBuffer(NativeStd.ContourBufferHandle* handle)
    {
        delete(*(void**)handle);
    }

    /// <summary>
    /// Same as ReleaseIntBuffer, for a tagged-point block.
    /// </summary>
    internal static unsafe void ReleaseTaggedPointBuffer(NativeStd.TaggedPointBufferHandle* handle)
    {
        delete(*(void**)handle);
    }

    /// <summary>
    /// Fills the caller's holder with a checked iterator at the contour vector's end, which is a
    /// valid one-past-last position.
    /// </summary>
    internal static unsafe NativeStd.ContourIteratorHolder* EndContourIterator(NativeStd.ContourVector* vector, NativeStd.ContourIteratorHolder* iterator)
    {
        MakeContourIterator((NativeStd.ContourIterator*)iterator, *(CCurvesView.Contour**)((byte*)vector + 16), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Sets up an empty contour vector with room for capacity contours. All three pointers are
    /// zeroed first, so on a false return the vector is empty with no storage.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryReserveContours(NativeStd.ContourVector* vector, uint capacity)
    {
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
        // A zero capacity allocates nothing and returns false; callers then skip copying into the
        // vector.
        if (capacity == 0u)
        {
            return false;
        }
        // 59652323 is the largest count whose size in bytes, times 72, stays within 32 bits:
        // 59652323 * 72 = 4294967256.
        if (59652323u < capacity)
        {
            ThrowContourLengthError();
        }
        // Begin and end both point at the new block, so size is 0, and capacity end is storage +
        // capacity*72.
        CCurvesView.Contour* storage = AllocateContours(capacity, 0);
        *(int*)((byte*)vector + 12) = (int)storage;
        *(int*)((byte*)vector + 16) = (int)storage;
        *(int*)((byte*)vector + 20) = (int)((int)capacity * 72 + (nint)storage);
        return true;
    }

    /// <summary>
    /// Destroys every live contour, frees the block and zeroes the three pointers. A second call
    /// finds begin zero and frees nothing.
    /// </summary>
    internal static unsafe void ReleaseContours(NativeStd.ContourVector* vector)
    {
        uint begin = (uint)(*(int*)((byte*)vector + 12));
        if (begin != 0u)
        {
            // Each contour owns three vectors of its own, so they are released before the block
            // holding the contours is freed.
            DestroyContourElements((CCurvesView.Contour*)begin, *(CCurvesView.Contour**)((byte*)vector + 16), (NativeStd.PointerPairOpA*)((byte*)vector + 8));
            delete(*(void**)((byte*)vector + 12));
        }
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
    }

    /// <summary>
    /// Frees the int block and zeroes the pointers; ints need no per-element destruction.
    /// </summary>
    internal static unsafe void ReleaseInts(NativeStd.IntVector* vector)
    {
        uint begin = (uint)(*(int*)((byte*)vector + 12));
        if (begin != 0u)
        {
            delete((void*)begin);
        }
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
    }

    /// <summary>
    /// Frees the tagged-point block and zeroes the pointers, as ReleaseInts does.
    /// </summary>
    internal static unsafe void ReleaseTaggedPoints(NativeStd.TaggedPointVector* vector)
    {
        uint begin = (uint)(*(int*)((byte*)vector + 12));
        if (begin != 0u)
        {
            delete((void*)begin);
        }
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
    }

    /// <summary>
    /// Returns the element a tagged-point iterator points at, after checking that it has an owner
    /// and is before the container's end.
    /// </summary>
    internal static unsafe tagPOINT* DerefTaggedPointIterator(NativeStd.TaggedPointIterator* iterator)
    {
        // A zero owner word marks an iterator that was never bound to a container.
        if (*(int*)iterator == 0)
        {
            ThrowInvalidTaggedPointIterator();
        }
        uint current = (uint)(*(int*)((byte*)iterator + 4));
        // Only the upper bound is compared here, against the end stored at offset 16 of the owning
        // container.
        if (current >= (uint)(*(int*)((byte*)GetIteratorContainer((NativeStd._Iterator_base_aux*)iterator) + 16)))
        {
            ThrowTaggedPointIteratorOutOfRange();
        }
        return (tagPOINT*)current;
    }

    /// <summary>
    /// Int counterpart of DerefTaggedPointIterator, with the same owner and end checks.
    /// </summary>
    internal static unsafe int* DerefIntIterator(NativeStd.IntIterator* iterator)
    {
        if (*(int*)iterator == 0)
        {
            ThrowInvalidIntIterator();
        }
        uint current = (uint)(*(int*)((byte*)iterator + 4));
        if (current >= (uint)(*(int*)((byte*)GetIteratorContainer((NativeStd._Iterator_base_aux*)iterator) + 16)))
        {
            ThrowIntIteratorOutOfRange();
        }
        return (int*)current;
    }

    /// <summary>
    /// Frees the double block held in the handle's first word, as ReleaseIntBuffer does.
    /// </summary>
    internal static unsafe void ReleaseDoubleBuffer(NativeStd.DoubleBufferHandle* handle)
    {
        delete(*(void**)handle);
    }

    /// <summary>
    /// Builds a checked iterator at the point vector's begin through CreateVectorIterator and
    /// returns the caller's iterator.
    /// </summary>
    internal static unsafe NativeStd.PointIterator* BeginPointIterator(NativeStd.PointVector* vector, NativeStd.PointIterator* iterator)
    {
        CreateVectorIterator(iterator, *(Point2D**)((byte*)vector + 12), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Builds a checked iterator at the point vector's end.
    /// </summary>
    internal static unsafe NativeStd.PointIterator* EndPointIterator(NativeStd.PointVector* vector, NativeStd.PointIterator* iterator)
    {
        CreateVectorIterator(iterator, *(Point2D**)((byte*)vector + 16), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Builds a checked iterator at the double vector's begin.
    /// </summary>
    internal static unsafe NativeStd.DoubleIterator* BeginDoubleIterator(NativeStd.DoubleVector* vector, NativeStd.DoubleIterator* iterator)
    {
        MakeDoubleIterator(iterator, *(double**)((byte*)vector + 12), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Builds a checked iterator at the double vector's end; with the begin iterator this gives a
    /// half-open range.
    /// </summary>
    internal static unsafe NativeStd.DoubleIterator* EndDoubleIterator(NativeStd.DoubleVector* vector, NativeStd.DoubleIterator* iterator)
    {
        MakeDoubleIterator(iterator, *(double**)((byte*)vector + 16), (NativeStd._Container_base_aux*)vector);
        return iterator;
    }

    /// <summary>
    /// Double counterpart of TryReserveContours; zero capacity returns false and leaves the vector
    /// empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryReserveDoubles(NativeStd.DoubleVector* vector, uint capacity)
    {
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
        if (capacity == 0u)
        {
            return false;
        }
        // 536870911 is 2^29 - 1, so capacity*8 stays within 32 bits.
        if (536870911u < capacity)
        {
            ThrowDoubleLengthError();
        }
        // Size starts at 0 with room for capacity doubles.
        double* storage = AllocateDoubles(capacity, 0);
        *(int*)((byte*)vector + 12) = (int)storage;
        *(int*)((byte*)vector + 16) = (int)storage;
        *(int*)((byte*)vector + 20) = (int)((int)capacity * 8 + (nint)storage);
        return true;
    }

    /// <summary>
    /// Frees the double block and zeroes the pointers, leaving an empty vector.
    /// </summary>
    internal static unsafe void ReleaseDoubles(NativeStd.DoubleVector* vector)
    {
        uint begin = (uint)(*(int*)((byte*)vector + 12));
        if (begin != 0u)
        {
            delete((void*)begin);
        }
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
    }

    /// <summary>
    /// Destroys the contours in [first, last) of this vector without freeing their block.
    /// </summary>
    internal static unsafe void DestroyContourRange(NativeStd.ContourVector* vector, CCurvesView.Contour* first, CCurvesView.Contour* last)
    {
        DestroyContourElements(first, last, (NativeStd.PointerPairOpA*)((byte*)vector + 8));
    }

    /// <summary>
    /// Allocates the auxiliary container object for a contour vector proxy and links the two. The
    /// container's first word points back at the proxy, and the proxy's first word points at the
    /// container, or is null if allocation returned null.
    /// </summary>
    internal static unsafe NativeStd.ContourProxy* CreateContourProxy(NativeStd.ContourProxy* proxy, NativeStd.PointerPairOpA* allocator)
    {
        void* storage = (void*)AllocateAuxContainer(1u, 0);
        NativeStd._Aux_cont* container;
        NativeStd._Aux_cont* pending = (NativeStd._Aux_cont*)storage;
        bool constructed = false;
        // If this block is left before constructed is set, the finally clause frees the new
        // storage so nothing is lost.
        try
        {
            if (storage != null)
            {
                *(int*)storage = (int)proxy;
                container = (NativeStd._Aux_cont*)storage;
            }
            else
            {
                container = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)pending, storage);
            }
        }
        *(int*)proxy = (int)container;
        return proxy;
    }

    /// <summary>
    /// Frees a contour block; the contours in it must already have been destroyed, as
    /// ReleaseContours does first.
    /// </summary>
    internal static unsafe void DeallocateContours(NativeStd.PointerPairOpA* allocator, CCurvesView.Contour* pointer, uint count)
    {
        delete((void*)pointer);
    }

    /// <summary>
    /// Int counterpart of TryReserveContours; 1073741823 is 2^30 - 1, so capacity*4 stays within 32
    /// bits.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryReserveInts(NativeStd.IntVector* vector, uint capacity)
    {
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
        if (capacity == 0u)
        {
            return false;
        }
        // Capacities above the limit go to ThrowIntLengthError before any allocation.
        if (1073741823u < capacity)
        {
            ThrowIntLengthError();
        }
        int* storage = AllocateInts(capacity, 0);
        *(int*)((byte*)vector + 12) = (int)storage;
        *(int*)((byte*)vector + 16) = (int)storage;
        *(int*)((byte*)vector + 20) = (int)((int)capacity * 4 + (nint)storage);
        return true;
    }

    /// <summary>
    /// Point vector version of CreateContourProxy, with the same back-pointer linking and cleanup.
    /// </summary>
    internal static unsafe NativeStd.PointProxy* CreatePointProxy(NativeStd.PointProxy* proxy, NativeStd.PointerPairOpB* allocator)
    {
        void* storage = (void*)AllocateAuxContainer(1u, 0);
        NativeStd._Aux_cont* container;
        NativeStd._Aux_cont* pending = (NativeStd._Aux_cont*)storage;
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                *(int*)storage = (int)proxy;
                container = (NativeStd._Aux_cont*)storage;
            }
            else
            {
                container = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)pending, storage);
            }
        }
        *(int*)proxy = (int)container;
        return proxy;
    }

    /// <summary>
    /// Tagged-point counterpart of TryReserveDoubles, with the same 8-byte element size and limit.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryReserveTaggedPoints(NativeStd.TaggedPointVector* vector, uint capacity)
    {
        *(int*)((byte*)vector + 12) = 0;
        *(int*)((byte*)vector + 16) = 0;
        *(int*)((byte*)vector + 20) = 0;
        if (capacity == 0u)
        {
            return false;
        }
        if (536870911u < capacity)
        {
            ThrowTaggedPointLengthError();
        }
        tagPOINT* storage = AllocateTaggedPoints(capacity, 0);
        *(int*)((byte*)vector + 12) = (int)storage;
        *(int*)((byte*)vector + 16) = (int)storage;
        *(int*)((byte*)vector + 20) = (int)((int)capacity * 8 + (nint)storage);
        return true;
    }

    /// <summary>
    /// Constructs count copies of value at pointer and returns one past the last one written. For
    /// example, count 4 returns pointer + 32 bytes.
    /// </summary>
    internal static unsafe tagPOINT* FillTaggedPoints(NativeStd.TaggedPointVector* vector, tagPOINT* pointer, uint count, tagPOINT* value)
    {
        UninitializedFillTaggedPoints(pointer, count, value, (NativeStd.PointerPairOpC*)((byte*)vector + 8));
        return (tagPOINT*)((int)(count * 8u) + (nint)pointer);
    }

    /// <summary>
    /// Tagged-point vector version of CreateContourProxy.
    /// </summary>
    internal static unsafe NativeStd.TaggedPointProxy* CreateTaggedPointProxy(NativeStd.TaggedPointProxy* proxy, NativeStd.PointerPairOpC* allocator)
    {
        void* storage = (void*)AllocateAuxContainer(1u, 0);
        NativeStd._Aux_cont* container;
        NativeStd._Aux_cont* pending = (NativeStd._Aux_cont*)storage;
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                *(int*)storage = (int)proxy;
                container = (NativeStd._Aux_cont*)storage;
            }
            else
            {
                container = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)pending, storage);
            }
        }
        *(int*)proxy = (int)container;
        return proxy;
    }

    /// <summary>
    /// Binds a tagged-point iterator to pointer in owner. The pointer must lie within [begin, end]
    /// inclusive, so the end position is accepted. Outside that range, or with no owner, the owner
    /// word stays zero and ThrowInvalidTaggedPointIterator is called.
    /// </summary>
    internal static unsafe NativeStd.TaggedPointIterator* MakeTaggedPointIterator(NativeStd.TaggedPointIterator* iterator, tagPOINT* pointer, NativeStd._Container_base_aux* owner)
    {
        *(int*)iterator = 0;
        if (owner != null && !((uint)(*(int*)((byte*)owner + 12)) > (nuint)(nint)pointer) && !((nuint)(nint)pointer > (uint)(*(int*)((byte*)owner + 16))))
        {
            *(int*)iterator = *(int*)owner;
            *(int*)((byte*)iterator + 4) = (int)pointer;
            return iterator;
        }
        ThrowInvalidTaggedPointIterator();
        return null;
    }

    /// <summary>
    /// Int version of MakeTaggedPointIterator, with the same inclusive [begin, end] check.
    /// </summary>
    internal static unsafe NativeStd.IntIterator* MakeIntIterator(NativeStd.IntIterator* iterator, int* pointer, NativeStd._Container_base_aux* owner)
    {
        *(int*)iterator = 0;
        if (owner != null && !((uint)(*(int*)((byte*)owner + 12)) > (nuint)(nint)pointer) && !((nuint)(nint)pointer > (uint)(*(int*)((byte*)owner + 16))))
        {
            *(int*)iterator = *(int*)owner;
            *(int*)((byte*)iterator + 4) = (int)pointer;
            return iterator;
        }
        ThrowInvalidIntIterator();
        return null;
    }

    /// <summary>
    /// Inverts ContourIteratorEquals, so it has the same error for iterators of different
    /// containers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ContourIteratorNotEquals(NativeStd.ContourIterator* left, NativeStd.ContourIterator* right)
    {
        return !ContourIteratorEquals(left, right);
    }

    /// <summary>
    /// Returns capacity, not size: the span from begin to capacity end over 8. It is 0 when no
    /// storage exists. AssignDoubles uses it to decide whether new elements fit without
    /// reallocating.
    /// </summary>
    internal static unsafe uint DoubleCount(NativeStd.DoubleVector* vector)
    {
        uint begin = (uint)(*(int*)((byte*)vector + 12));
        if (begin == 0u)
        {
            return 0u;
        }
        return (uint)(*(int*)((byte*)vector + 20) - (int)begin >> 3);
    }

    /// <summary>
    /// Fills count doubles from pointer with value and returns pointer + count*8.
    /// </summary>
    internal static unsafe double* FillDoubleCount(NativeStd.DoubleVector* vector, double* pointer, uint count, double* value)
    {
        FillDoubleSpan(pointer, count, value);
        return (double*)((int)(count * 8u) + (nint)pointer);
    }

    /// <summary>
    /// Double vector version of CreateContourProxy.
    /// </summary>
    internal static unsafe NativeStd.DoubleProxy* CreateDoubleProxy(NativeStd.DoubleProxy* proxy, NativeStd.PointerPairOpD* allocator)
    {
        void* storage = (void*)AllocateAuxContainer(1u, 0);
        NativeStd._Aux_cont* container;
        NativeStd._Aux_cont* pending = (NativeStd._Aux_cont*)storage;
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                *(int*)storage = (int)proxy;
                container = (NativeStd._Aux_cont*)storage;
            }
            else
            {
                container = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)pending, storage);
            }
        }
        *(int*)proxy = (int)container;
        return proxy;
    }

    /// <summary>
    /// Frees a double block; doubles need no per-element destruction.
    /// </summary>
    internal static unsafe void DeallocateDoubles(NativeStd.PointerPairOpD* allocator, double* pointer, uint count)
    {
        delete((void*)pointer);
    }

    /// <summary>
    /// Returns contour capacity, the span from begin to capacity end over 72, or 0 when no block is
    /// allocated.
    /// </summary>
    internal static unsafe uint ContourSize(NativeStd.ContourVector* vector)
    {
        uint begin = (uint)(*(int*)((byte*)vector + 12));
        if (begin == 0u)
        {
            return 0u;
        }
        return (uint)((*(int*)((byte*)vector + 20) - (int)begin) / 72);
    }

    /// <summary>
    /// Constructs count copies of the contour value at pointer and returns pointer + count*72.
    /// </summary>
    internal static unsafe CCurvesView.Contour* FillContours(NativeStd.ContourVector* vector, CCurvesView.Contour* pointer, uint count, CCurvesView.Contour* value)
    {
        UninitializedFillContours(pointer, count, value, (NativeStd.PointerPairOpA*)((byte*)vector + 8));
        return (CCurvesView.Contour*)((int)(count * 72u) + (nint)pointer);
    }

    /// <summary>
    /// Contour version of MakeTaggedPointIterator: the pointer must be within [begin, end] of
    /// owner, or the iterator is rejected.
    /// </summary>
    internal static unsafe NativeStd.ContourIterator* MakeContourIterator(NativeStd.ContourIterator* iterator, CCurvesView.Contour* pointer, NativeStd._Container_base_aux* owner)
    {
        *(int*)iterator = 0;
        if (owner != null && !((uint)(*(int*)((byte*)owner + 12)) > (nuint)(nint)pointer) && !((nuint)(nint)pointer > (uint)(*(int*)((byte*)owner + 16))))
        {
            *(int*)iterator = *(int*)owner;
            *(int*)((byte*)iterator + 4) = (int)pointer;
            return iterator;
        }
        ThrowInvalidContourIterator();
        return null;
    }

    /// <summary>
    /// Two contour iterators are equal when both share the same nonzero owner and point at the same
    /// element. Comparing across containers, or using an unbound iterator, calls
    /// ThrowInvalidContourIterator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ContourIteratorEquals(NativeStd.ContourIterator* left, NativeStd.ContourIterator* right)
    {
        uint owner = (uint)(*(int*)left);
        if (owner != 0u && (int)owner == *(int*)right)
        {
            return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
        }
        ThrowInvalidContourIterator();
        return false;
    }

    /// <summary>
    /// Double version of MakeTaggedPointIterator.
    /// </summary>
    internal static unsafe NativeStd.DoubleIterator* MakeDoubleIterator(NativeStd.DoubleIterator* iterator, double* pointer, NativeStd._Container_base_aux* owner)
    {
        *(int*)iterator = 0;
        if (owner != null && !((uint)(*(int*)((byte*)owner + 12)) > (nuint)(nint)pointer) && !((nuint)(nint)pointer > (uint)(*(int*)((byte*)owner + 16))))
        {
            *(int*)iterator = *(int*)owner;
            *(int*)((byte*)iterator + 4) = (int)pointer;
            return iterator;
        }
        ThrowInvalidDoubleIterator();
        return null;
    }

    /// <summary>
    /// Inverts DoubleIteratorEquals, so it has the same owner checks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DoubleIteratorNotEquals(NativeStd.DoubleIterator* left, NativeStd.DoubleIterator* right)
    {
        return !DoubleIteratorEquals(left, right);
    }

    /// <summary>
    /// Moves a contour iterator by offset elements, which may be negative, and keeps it within
    /// [begin, end] of its container.
    /// </summary>
    internal static unsafe NativeStd.ContourIterator* AdvanceContourIterator(NativeStd.ContourIterator* iterator, int offset)
    {
        if (*(int*)iterator == 0)
        {
            ThrowInvalidContourIterator();
        }
        // The offset is scaled by 72 bytes. For example, offset -2 from begin + 216 gives begin +
        // 72, which is allowed, while moving past end throws.
        uint position = (uint)(*(int*)((byte*)iterator + 4) + offset * 72);
        if (position <= (uint)(*(int*)((byte*)GetIteratorContainer((NativeStd._Iterator_base_aux*)iterator) + 16)) && position >= (uint)(*(int*)((byte*)GetIteratorContainer((NativeStd._Iterator_base_aux*)iterator) + 12)))
        {
            *(int*)((byte*)iterator + 4) = (int)position;
            return iterator;
        }
        ThrowContourIteratorOutOfRange();
        return null;
    }

    /// <summary>
    /// Moves a double iterator by offset elements within [begin, end]; the offset is scaled by 8
    /// bytes.
    /// </summary>
    internal static unsafe NativeStd.DoubleIterator* AdvanceDoubleIterator(NativeStd.DoubleIterator* iterator, int offset)
    {
        if (*(int*)iterator == 0)
        {
            ThrowInvalidDoubleIterator();
        }
        uint position = (uint)(offset * 8 + *(int*)((byte*)iterator + 4));
        if (position <= (uint)(*(int*)((byte*)GetIteratorContainer((NativeStd._Iterator_base_aux*)iterator) + 16)) && position >= (uint)(*(int*)((byte*)GetIteratorContainer((NativeStd._Iterator_base_aux*)iterator) + 12)))
        {
            *(int*)((byte*)iterator + 4) = (int)position;
            return iterator;
        }
        ThrowDoubleIteratorOutOfRange();
        return null;
    }

    /// <summary>
    /// Double counterpart of ContourIteratorEquals, with the same owner requirements.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DoubleIteratorEquals(NativeStd.DoubleIterator* left, NativeStd.DoubleIterator* right)
    {
        uint owner = (uint)(*(int*)left);
        if (owner != 0u && (int)owner == *(int*)right)
        {
            return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
        }
        ThrowInvalidDoubleIterator();
        return false;
    }

    /// <summary>
    /// Copy-constructs the points [first, last) into raw memory at destination and returns the end
    /// of what was written.
    /// </summary>
    internal static unsafe Point2D* InsertPointRange(NativeStd.PointVector* vector, Point2D* first, Point2D* last, Point2D* destination)
    {
        return UninitializedCopyPoints(first, last, destination, (NativeStd.NativeOrderOps*)((byte*)vector + 8));
    }

    /// <summary>
    /// Same as InsertPointRange, but the source range is given as checked iterators.
    /// </summary>
    internal static unsafe Point2D* InsertPointIteratorRange(NativeStd.PointVector* vector, NativeStd.PointIterator first, NativeStd.PointIterator last, Point2D* destination)
    {
        return UninitializedCopyPointIterators(first, last, destination, (NativeStd.NativeOrderOps*)((byte*)vector + 8));
    }

    /// <summary>
    /// Copies doubles from a checked iterator range into raw memory at destination.
    /// </summary>
    internal static unsafe double* InsertDoubleIteratorRange(NativeStd.DoubleVector* vector, NativeStd.DoubleIterator first, NativeStd.DoubleIterator last, double* destination)
    {
        return UninitializedCopyDoubleIterators(first, last, destination, (NativeStd.PointerPairOpD*)((byte*)vector + 8));
    }

    /// <summary>
    /// Copies the doubles [first, last) into raw memory at destination and returns the end of what
    /// was written.
    /// </summary>
    internal static unsafe double* InsertDoubleRange(NativeStd.DoubleVector* vector, double* first, double* last, double* destination)
    {
        return UninitializedCopyDoubles(first, last, destination, (NativeStd.PointerPairOpD*)((byte*)vector + 8));
    }

    /// <summary>
    /// Writes value into each double in [first, last); an empty range writes nothing.
    /// </summary>
    internal static unsafe void FillDoubleRange(double* first, double* last, double* value)
    {
        for (double* current = first; current != last; current++)
        {
            *current = *value;
        }
    }

    /// <summary>
    /// Calls DestroyContour on each contour in [first, last), stepping 72 bytes at a time. The
    /// block itself is not freed.
    /// </summary>
    internal static unsafe void DestroyContourElements(CCurvesView.Contour* first, CCurvesView.Contour* last, NativeStd.PointerPairOpA* allocator)
    {
        for (CCurvesView.Contour* current = first; current != last; current = (CCurvesView.Contour*)((byte*)current + 72))
        {
            DestroyContour(current);
        }
    }

    /// <summary>
    /// Copy-constructs contours [first, last) into raw memory at destination, so each new contour
    /// gets its own copies of the source's vectors.
    /// </summary>
    internal static unsafe CCurvesView.Contour* InsertContourRange(NativeStd.ContourVector* vector, CCurvesView.Contour* first, CCurvesView.Contour* last, CCurvesView.Contour* destination)
    {
        return UninitializedCopyContours(first, last, destination, (NativeStd.PointerPairOpA*)((byte*)vector + 8));
    }

    /// <summary>
    /// Copies [first, last) to destination as one memmove_s and returns destination + count*8.
    /// Because memmove_s is used, overlapping ranges copy correctly.
    /// </summary>
    internal static unsafe double* CopyDoublesForward(double* first, double* last, double* destination, NativeStd.random_access_iterator_tag iteratorTag, NativeStd._Scalar_ptr_iterator_tag pointerTag, NativeStd._Range_checked_iterator_tag checkedTag)
    {
        // For example, a 40-byte span gives count 5 and bytes 40. A count of 0 or less skips the
        // move but still returns destination + bytes.
        int count = (int)((nint)last - (nint)first >> 3);
        int bytes = count * 8;
        nint end = bytes + (nint)destination;
        if (count > 0)
        {
            memmove_s((void*)destination, (uint)bytes, (void*)first, (uint)bytes);
        }
        return (double*)end;
    }

    /// <summary>
    /// Assigns value to every contour in [first, last) through AssignContour, so each one is a deep
    /// copy.
    /// </summary>
    internal static unsafe void FillContourRange(CCurvesView.Contour* first, CCurvesView.Contour* last, CCurvesView.Contour* value)
    {
        for (; first != last; first = (CCurvesView.Contour*)((byte*)first + 72))
        {
            AssignContour(first, value);
        }
    }

    /// <summary>
    /// Deep-copies a contour part by part: the points at 0, the doubles at 24 and the second points
    /// at 48. Each part goes through its own assignment, so each part reuses target storage where
    /// it can.
    /// </summary>
    internal static unsafe CCurvesView.Contour* AssignContour(CCurvesView.Contour* target, CCurvesView.Contour* source)
    {
        AssignPoints((NativeStd.PointVector*)target, (NativeStd.PointVector*)source);
        AssignDoubles((NativeStd.DoubleVector*)((byte*)target + 24), (NativeStd.DoubleVector*)((byte*)source + 24));
        AssignPoints((NativeStd.PointVector*)((byte*)target + 48), (NativeStd.PointVector*)((byte*)source + 48));
        return target;
    }

    /// <summary>
    /// Double counterpart of AssignPoints. Depending on the target's size and capacity, it
    /// overwrites in place, overwrites and appends, or frees and reallocates.
    /// </summary>
    internal static unsafe NativeStd.DoubleVector* AssignDoubles(NativeStd.DoubleVector* target, NativeStd.DoubleVector* source)
    {
        if (target != source)
        {
            int sourceEnd = *(int*)((byte*)source + 16);
            int sourceBegin = *(int*)((byte*)source + 12);
            // Doubles are 8 bytes, so the byte span shifted by 3 is the count.
            int count = sourceEnd - sourceBegin >> 3;
            if (count == 0)
            {
                ClearDoubles(target);
            }
            else
            {
                int targetBegin = *(int*)((byte*)target + 12);
                int targetCount = *(int*)((byte*)target + 16) - targetBegin >> 3;
                // The source fits in the current size, so it is copied over and end becomes begin
                // + count*8.
                if ((uint)count <= (uint)targetCount)
                {
                    CopyDoubles((double*)sourceBegin, (double*)sourceEnd, (double*)targetBegin);
                    *(int*)((byte*)target + 16) = (*(int*)((byte*)source + 16) - *(int*)((byte*)source + 12) >> 3) * 8 + *(int*)((byte*)target + 12);
                }
                else if ((uint)count <= DoubleCount(target))
                {
                    // Fits in capacity, since DoubleCount returns capacity. For example, with 3
                    // live doubles and 6 to copy, 3 overwrite at begin, the other 3 are
                    // constructed from the old end, and end moves to begin + 48.
                    int first = *(int*)((byte*)source + 12);
                    double* middle = (double*)(targetCount * 8 + first);
                    CopyDoubles((double*)first, middle, (double*)targetBegin);
                    double* targetEnd = *(double**)((byte*)target + 16);
                    double* last = *(double**)((byte*)source + 16);
                    *(int*)((byte*)target + 16) = (int)UninitializedCopyDoubles(middle, last, targetEnd, (NativeStd.PointerPairOpD*)((byte*)target + 8));
                }
                else
                {
                    // Not enough capacity, so the old block is freed. TryReserveDoubles then
                    // zeroes the pointers before allocating, so the freed address is not kept.
                    if (targetBegin != 0)
                    {
                        delete((void*)targetBegin);
                    }
                    uint newCount = (uint)(*(int*)((byte*)source + 16) - *(int*)((byte*)source + 12) >> 3);
                    // For a nonzero count, TryReserveDoubles returns true and the whole source is
                    // copied into the new block.
                    if (TryReserveDoubles(target, newCount))
                    {
                        *(int*)((byte*)target + 16) = (int)InsertDoubleRangeAt(target, *(double**)((byte*)source + 12), *(double**)((byte*)source + 16), *(double**)((byte*)target + 12));
                    }
                }
            }
        }
        return target;
    }

    /// <summary>
    /// Same bulk memmove_s copy as CopyDoublesForward, with an unsigned count; returns the end of
    /// the destination range.
    /// </summary>
    internal static unsafe double* CopyDoubleRange(double* first, double* last, double* destination, NativeStd.PointerPairOpD* allocator, NativeStd._Scalar_ptr_iterator_tag pointerTag, NativeStd._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)((nint)last - (nint)first >> 3);
        int bytes = (int)count * 8;
        nint end = bytes + (nint)destination;
        if (count > 0u)
        {
            memmove_s((void*)destination, (uint)bytes, (void*)first, (uint)bytes);
        }
        return (double*)end;
    }

    /// <summary>
    /// Copies contours forward by element-wise deep assignment, not a byte copy, because each
    /// contour owns heap blocks. Returns the destination end.
    /// </summary>
    internal static unsafe CCurvesView.Contour* CopyContourRange(CCurvesView.Contour* first, CCurvesView.Contour* last, CCurvesView.Contour* destination, NativeStd.forward_iterator_tag iteratorTag, NativeStd._Nonscalar_ptr_iterator_tag pointerTag, NativeStd._Range_checked_iterator_tag checkedTag)
    {
        while (first != last)
        {
            AssignContour(destination, first);
            destination = (CCurvesView.Contour*)((byte*)destination + 72);
            first = (CCurvesView.Contour*)((byte*)first + 72);
        }
        return destination;
    }

    /// <summary>
    /// Copies [first, last) so that it ends at destination, and returns the start of the written
    /// range. For example, 3 doubles ending at destination are written from destination - 24.
    /// </summary>
    internal static unsafe double* CopyDoublesBackward(double* first, double* last, double* destination, NativeStd.random_access_iterator_tag iteratorTag, NativeStd._Scalar_ptr_iterator_tag pointerTag, NativeStd._Range_checked_iterator_tag checkedTag)
    {
        int count = (int)((nint)last - (nint)first >> 3);
        int bytes = count * 8;
        // The start is found by stepping back from destination by the byte length, because
        // destination marks the end here.
        double* start = (double*)((nint)destination - bytes);
        if (count > 0)
        {
            memmove_s((void*)start, (uint)bytes, (void*)first, (uint)bytes);
        }
        return start;
    }

    /// <summary>
    /// Writes value into count ints from first; a count of 0 writes nothing.
    /// </summary>
    internal static unsafe void FillInts(int* first, uint count, int* value)
    {
        int* current = first;
        for (uint remaining = count; remaining > 0u; remaining--)
        {
            *current = *value;
            current++;
        }
    }

    /// <summary>
    /// Same loop as FillInts, for doubles; FillDoubleCount builds on it.
    /// </summary>
    internal static unsafe void FillDoubleSpan(double* first, uint count, double* value)
    {
        double* current = first;
        for (uint remaining = count; remaining > 0u; remaining--)
        {
            *current = *value;
            current++;
        }
    }

    /// <summary>
    /// Same uninitialized copy as InsertDoubleRange; AssignDoubles uses it after reallocating.
    /// </summary>
    internal static unsafe double* InsertDoubleRangeAt(NativeStd.DoubleVector* vector, double* first, double* last, double* destination)
    {
        return UninitializedCopyDoubles(first, last, destination, (NativeStd.PointerPairOpD*)((byte*)vector + 8));
    }

    /// <summary>
    /// Copy-constructs a contour from value at pointer; a null pointer constructs nothing.
    /// </summary>
    internal static unsafe void ConstructContour(CCurvesView.Contour* pointer, CCurvesView.Contour* value)
    {
        void* memory = (void*)pointer;
        CCurvesView.Contour* target = pointer;
        bool constructed = false;
        try
        {
            if (pointer != null)
            {
                CopyConstructContour(pointer, value);
            }
            constructed = true;
        }
        finally
        {
            // If copy construction does not complete, the finally clause passes the memory to the
            // two-argument delete.
            if (!constructed)
            {
                delete((void*)target, memory);
            }
        }
    }

    /// <summary>
    /// Deep-copies contours backward so the range ends at destination, and returns the new start.
    /// Working from the end means that when destination lies after the source in the same block,
    /// each source contour is read before it is overwritten.
    /// </summary>
    internal static unsafe CCurvesView.Contour* CopyContourRangeBackward(CCurvesView.Contour* first, CCurvesView.Contour* last, CCurvesView.Contour* destination, NativeStd.forward_iterator_tag iteratorTag, NativeStd._Nonscalar_ptr_iterator_tag pointerTag, NativeStd._Range_checked_iterator_tag checkedTag)
    {
        while (first != last)
        {
            last = (CCurvesView.Contour*)((byte*)last - 72);
            destination = (CCurvesView.Contour*)((byte*)destination - 72);
            AssignContour(destination, last);
        }
        return destination;
    }

    /// <summary>
    /// Same bulk memmove_s copy as CopyDoubleRange; it returns destination + count*8.
    /// </summary>
    internal static unsafe double* MoveDoubleRange(double* first, double* last, double* destination, NativeStd.PointerPairOpD* allocator, NativeStd._Scalar_ptr_iterator_tag pointerTag, NativeStd._Range_checked_iterator_tag checkedTag)
    {
        uint count = (uint)(int)((nint)last - (nint)first >> 3);
        int bytes = (int)count * 8;
        nint end = bytes + (nint)destination;
        if (count > 0u)
        {
            memmove_s((void*)destination, (uint)bytes, (void*)first, (uint)bytes);
        }
        return (double*)end;
    }

    /// <summary>
    /// Leaves mouse activation to the default window procedure and returns its result.
    /// </summary>
    internal static unsafe int HandleMouseActivate(CWnd* window, CWnd* pWnd, uint nHitTest, uint message)
    {
        return CallDefaultWindowProc(window);
    }

    /// <summary>
    /// Passes this mouse message to the default window procedure; the flags and point are not used
    /// here.
    /// </summary>
    internal static unsafe void ForwardMouseEventFirst(CWnd* window, uint nFlags, CPoint point)
    {
        CallDefaultWindowProc(window);
    }

    /// <summary>
    /// Passes this mouse message to the default window procedure, as ForwardMouseEventFirst does.
    /// </summary>
    internal static unsafe void ForwardMouseEventSecond(CWnd* window, uint nFlags, CPoint point)
    {
        CallDefaultWindowProc(window);
    }

    /// <summary>
    /// Passes this mouse message to the default window procedure as well.
    /// </summary>
    internal static unsafe void ForwardMouseEventThird(CWnd* window, uint nFlags, CPoint point)
    {
        CallDefaultWindowProc(window);
    }

    /// <summary>
    /// Passes this mouse message to the default window procedure as well.
    /// </summary>
    internal static unsafe void ForwardMouseEventFourth(CWnd* window, uint nFlags, CPoint point)
    {
        CallDefaultWindowProc(window);
    }

    /// <summary>
    /// Stores left, top, right and bottom at offsets 0, 4, 8 and 12, without normalizing, and
    /// returns the same rect.
    /// </summary>
    internal static unsafe CRect* SetRectBounds(CRect* rect, int l, int t, int r, int b)
    {
        *(int*)rect = l;
        *(int*)((byte*)rect + 4) = t;
        *(int*)((byte*)rect + 8) = r;
        *(int*)((byte*)rect + 12) = b;
        return rect;
    }

    /// <summary>
    /// Draws the polylines with the HDC found at offset 4 of the device context. lpPolyPoints holds
    /// nCount point counts that split lpPoints into separate lines.
    /// </summary>
    internal static unsafe int DrawPolyPolyline(CDC* dc, tagPOINT* lpPoints, uint* lpPolyPoints, int nCount)
    {
        return PolyPolyline((HDC__*)(*(int*)((byte*)dc + 4)), lpPoints, lpPolyPoints, (uint)nCount);
    }

    /// <summary>
    /// Fills the region with the brush using the handles from GetGdiHandleOrNull, and returns
    /// FillRgn's result.
    /// </summary>
    internal static unsafe int FillRegionWithBrush(CDC* dc, CRgn* pRgn, CBrush* pBrush)
    {
        return FillRgn((HDC__*)(*(int*)((byte*)dc + 4)), (HRGN__*)GetGdiHandleOrNull((CGdiObject*)pRgn), (HBRUSH__*)GetGdiHandleOrNull((CGdiObject*)pBrush));
    }

    /// <summary>
    /// Builds a polygon region from nCount polygons, with each polygon's point count in
    /// lpPolyCounts. The new handle is attached to region, and the attach result is returned.
    /// </summary>
    internal static unsafe int CreatePolyPolygonRegion(CRgn* region, tagPOINT* lpPoints, int* lpPolyCounts, int nCount, int nPolyFillMode)
    {
        return AttachGdiObject((CGdiObject*)region, (void*)CreatePolyPolygonRgn(lpPoints, lpPolyCounts, nCount, nPolyFillMode));
    }

    /// <summary>
    /// Width is right - left and height is bottom - top, with no normalization. For example, (10,
    /// 20, 110, 70) gives 100 x 50, and an inverted rect gives negative sizes.
    /// </summary>
    internal static unsafe CSize* GetRectSize(CRect* rect, CSize* size)
    {
        *(int*)size = *(int*)((byte*)rect + 8) - *(int*)rect;
        *(int*)((byte*)size + 4) = *(int*)((byte*)rect + 12) - *(int*)((byte*)rect + 4);
        return size;
    }

    /// <summary>
    /// Stores the stock object handle into the wrapper's handle slot at offset 4, even when it is
    /// null. Returns 1 for a non-null handle and 0 otherwise.
    /// </summary>
    internal static unsafe int LoadStockObject(CGdiObject* gdiObject, int nIndex)
    {
        void* handle = GetStockObject(nIndex);
        *(int*)((byte*)gdiObject + 4) = (int)handle;
        return handle == null ? 0 : 1;
    }

    /// <summary>
    /// Allocates 148 bytes and constructs a script view in them, returning it as a CObject. If
    /// allocation returns null, the result is null and no constructor runs.
    /// </summary>
    internal static unsafe CObject* CreateScriptView()
    {
        CScriptView* memory = (CScriptView*)@new(148u);
        bool constructed = false;
        CScriptView* view;
        try
        {
            if (memory != null)
            {
                view = ConstructScriptView(memory);
            }
            else
            {
                view = null;
            }
            constructed = true;
        }
        finally
        {
            // If construction does not finish, the unwind helper releases the raw memory through
            // ReleaseScriptViewMemory, so a failed construction leaves no block behind.
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&ReleaseScriptViewMemory), (void*)memory);
            }
        }
        return (CObject*)view;
    }

    /// <summary>
    /// Returns the script view's class-level runtime class descriptor.
    /// </summary>
    internal static unsafe CRuntimeClass* GetScriptViewRuntimeClass()
    {
        return GetScriptViewThisClass();
    }

    /// <summary>
    /// Returns the class-level message map; the result does not depend on the view passed in.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetScriptViewMessageMap(CScriptView* view)
    {
        return GetScriptViewThisMessageMap();
    }

    /// <summary>
    /// The first word is aimed at the inline storage just after it before conversion.
    /// FreeAnsiBuffer later treats any other value there as a separate heap block.
    /// </summary>
    internal static unsafe ATL.AnsiString* InitFromAnsi(ATL.AnsiString* text, char* psz, uint nCodePage)
    {
        *(int*)text = (int)((byte*)text + 4);
        ConvertToAnsi(text, psz, nCodePage);
        return text;
    }

    /// <summary>
    /// Frees the text buffer only when it no longer points at the inline storage at offset 4, since
    /// that storage is part of the object itself.
    /// </summary>
    internal static unsafe void FreeAnsiBuffer(ATL.AnsiString* text)
    {
        sbyte* buffer = *(sbyte**)text;
        if ((nint)buffer != (nint)text + 4)
        {
            free((void*)buffer);
        }
    }
}
