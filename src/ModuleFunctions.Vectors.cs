using CColumn = libts.core.CColumn;
using IOFilesInfo = libts.service.ios.IOFilesInfo;
using ListFiles = libts.service.ios.ListFiles;

internal unsafe partial class ModuleFunctions
{
	/// <summary>
	/// The most elements a vector may hold: the smaller of MaxInt() and its allocator's maximum.
	/// </summary>
	internal static uint MaxElements(uint _AllocMax)
	{
		// MinRef returns a pointer to the smaller of the two values, and it is read at once.
		uint maxInt = (uint)MaxInt();
		return *MinRef(&maxInt, &_AllocMax);
	}

	internal static uint ColumnVectorMaxSize(std.ColumnVector* self)
	{
		return MaxElements(ColumnMaxSize(ColumnVectorAllocConst((std.ColumnVectorBase*)self)));
	}

	internal static uint NestedVectorMaxSize(std.NestedVector* self)
	{
		return MaxElements(NestedAllocatorMaxSize(NestedVectorAllocConst((std.NestedVectorBase*)self)));
	}

	internal static uint Int64VectorMaxSize(std.Int64Vector* self)
	{
		return MaxElements(Int64MaxSize(Int64VectorAllocConst((std.Int64VectorBase*)self)));
	}

	internal static uint WStringVectorMaxSize(std.WStringVector* self)
	{
		return MaxElements(WStringMaxSize(WStringVectorAllocConst((std.WStringVectorBase*)self)));
	}

	internal static uint StringVectorMaxSize(std.StringVector* self)
	{
		return MaxElements(StringMaxSize(StringVectorAllocConst((std.StringVectorBase*)self)));
	}

	internal static uint FilesInfoVectorMaxSize(std.FilesInfoVector* self)
	{
		return MaxElements(FilesInfoMaxSize(FilesInfoVectorAllocConst((std.FilesInfoVectorBase*)self)));
	}

	internal static void VectorLengthError()
	{
		RaiseStdError("vector<T> too long");
	}

	internal static void DestroyColumnRange(CColumn* _First, CColumn* _Last, std.ColumnAllocator* _Al)
	{
		DestroyColumnRange(_First, _Last, _Al, default(std.false_type));
	}

	internal static void DestroyInt64VectorRange(std.Int64Vector* _First, std.Int64Vector* _Last, std.Int64VectorAllocator* _Al)
	{
		DestroyInt64VectorRange(_First, _Last, _Al, default(std.false_type));
	}

	internal static void DestroyInt64Range(long* _First, long* _Last, std.Int64Allocator* _Al)
	{
		DestroyInt64Range(_First, _Last, _Al, default(std.true_type));
	}

	internal static void DestroyWStringRange(std.WString* _First, std.WString* _Last, std.WStringAllocator* _Al)
	{
		DestroyWStringRange(_First, _Last, _Al, default(std.false_type));
	}

	internal static void DestroyStringRange(std.String* _First, std.String* _Last, std.StringAllocator* _Al)
	{
		DestroyStringRange(_First, _Last, _Al, default(std.false_type));
	}

	internal static void DestroyFilesInfoRange(IOFilesInfo* _First, IOFilesInfo* _Last, std.FilesInfoAllocator* _Al)
	{
		DestroyFilesInfoRange(_First, _Last, _Al, default(std.true_type));
	}

	internal static void DestroyListFilesRange(ListFiles* _First, ListFiles* _Last, std.ListFilesAllocator* _Al)
	{
		DestroyListFilesRange(_First, _Last, _Al, default(std.true_type));
	}

	/// <summary>
	/// Builds copies of [_First, _Last) at _Dest and returns the end of what was built. A throw
	/// destroys the elements built so far.
	/// </summary>
	internal static CColumn* UninitializedMoveColumns(CColumn* _First, CColumn* _Last, CColumn* _Dest, std.ColumnAllocator* _Al)
	{
		std.ColumnBackout backout;
		ColumnBackoutInit(&backout, _Dest, _Al);
		try
		{
			// The stride is 48 bytes per CColumn. The loops below step 12 for Int64Vector, 24 for
			// WString and String.
			for (; _First != _Last; _First = (CColumn*)((byte*)_First + 48))
			{
				ColumnBackoutEmplace(&backout, _First);
			}
			// Release runs only after every element was built. The Destroy in the finally runs on
			// both paths.
			return ColumnBackoutRelease(&backout);
		}
		finally
		{
			ColumnBackoutDestroy(&backout);
		}
	}

	internal static std.Int64Vector* UninitializedMoveInt64Vectors(std.Int64Vector* _First, std.Int64Vector* _Last, std.Int64Vector* _Dest, std.Int64VectorAllocator* _Al)
	{
		std.Int64VectorBackout backout;
		Int64VectorBackoutInit(&backout, _Dest, _Al);
		try
		{
			for (; _First != _Last; _First = (std.Int64Vector*)((byte*)_First + 12))
			{
				Int64VectorBackoutEmplace(&backout, _First);
			}
			return Int64VectorBackoutRelease(&backout);
		}
		finally
		{
			Int64VectorBackoutDestroy(&backout);
		}
	}

	internal static std.WString* UninitializedMoveWStrings(std.WString* _First, std.WString* _Last, std.WString* _Dest, std.WStringAllocator* _Al)
	{
		std.WStringBackout backout;
		WStringBackoutInit(&backout, _Dest, _Al);
		try
		{
			for (; _First != _Last; _First = (std.WString*)((byte*)_First + 24))
			{
				WStringBackoutEmplace(&backout, _First);
			}
			return WStringBackoutRelease(&backout);
		}
		finally
		{
			WStringBackoutDestroy(&backout);
		}
	}

	internal static std.String* UninitializedMoveStrings(std.String* _First, std.String* _Last, std.String* _Dest, std.StringAllocator* _Al)
	{
		std.StringBackout backout;
		StringBackoutInit(&backout, _Dest, _Al);
		try
		{
			for (; _First != _Last; _First = (std.String*)((byte*)_First + 24))
			{
				StringBackoutEmplace(&backout, _First);
			}
			return StringBackoutRelease(&backout);
		}
		finally
		{
			StringBackoutDestroy(&backout);
		}
	}

	internal static long* UninitializedMoveInt64s(long* _First, long* _Last, long* _Dest, std.Int64Allocator* _Al)
	{
		std._Really_trivial_ptr_iterator_tag tags;
		return Int64UninitializedMoveRange(_First, _Last, _Dest, _Al, *Int64PtrCategoryMove(&tags, &_First, &_Last), default(std.true_type));
	}

	internal static long* UninitializedCopyInt64s(long* _First, long* _Last, long* _Dest, std.Int64Allocator* _Al)
	{
		std._Really_trivial_ptr_iterator_tag tags;
		return Int64UninitializedCopy(_First, _Last, _Dest, _Al, *Int64PtrCategory(&tags, &_First, &_Last), default(std.true_type));
	}

	internal static IOFilesInfo* UninitializedMoveFilesInfos(IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest, std.FilesInfoAllocator* _Al)
	{
		std._Really_trivial_ptr_iterator_tag tags;
		return FilesInfoUninitializedMoveTagged(_First, _Last, _Dest, _Al, *FilesInfoPtrCategoryMove(&tags, &_First, &_Last), default(std.true_type));
	}

	internal static IOFilesInfo* UninitializedCopyFilesInfos(IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest, std.FilesInfoAllocator* _Al)
	{
		std._Really_trivial_ptr_iterator_tag tags;
		return FilesInfoUninitializedCopyTagged(_First, _Last, _Dest, _Al, *FilesInfoPtrCategory(&tags, &_First, &_Last), default(std.true_type));
	}

	internal static void ConstructFilesInfo(std.FilesInfoAllocator* unused, IOFilesInfo* _Ptr, IOFilesInfo* value)
	{
		*(IOFilesInfo*)@new(8u, _Ptr) = *ForwardFilesInfo(value);
	}

	/// <summary>
	/// Copy constructor: buys the size of _Right and copies its elements.
	/// </summary>
	internal static std.Int64Vector* Int64VectorCopyConstruct(std.Int64Vector* self, std.Int64Vector* _Right)
	{
		Int64VectorValConstruct((std.Int64VectorBase*)self, Int64VectorAllocConst((std.Int64VectorBase*)_Right));
		if (Int64VectorBuy(self, Int64VectorSize(_Right)))
		{
			*Int64VectorLastRef((std.Int64VectorBase*)self) = Int64VectorCopyRange(self, *Int64VectorFirstRef((std.Int64VectorBase*)_Right), *Int64VectorLastRef((std.Int64VectorBase*)_Right), *Int64VectorFirstRef((std.Int64VectorBase*)self));
		}
		return self;
	}

	internal static std.Int64Vector* Int64VectorMoveConstruct(std.Int64Vector* self, std.Int64Vector* _Right)
	{
		Int64VectorValConstruct((std.Int64VectorBase*)self, Int64VectorAllocConst((std.Int64VectorBase*)_Right));
		Int64VectorMoveFrom(self, _Right, default(std.true_type));
		return self;
	}

	/// <summary>
	/// Push into a full vector: builds value at _Whereptr's offset in a larger block, moves the old
	/// elements around it and installs the block. A throw destroys what was built and frees the
	/// block, leaving the vector as it was.
	/// </summary>
	internal static std.Int64Vector* NestedVectorEmplaceReallocate(std.NestedVector* self, std.Int64Vector* _Whereptr, std.Int64Vector* value)
	{
		uint oldSize = NestedVectorSize(self);
		// A vector already at its maximum size cannot take one more, so the length error is raised
		// before anything is allocated.
		if (oldSize == NestedVectorMaxSize(self))
		{
			VectorLengthError();
		}
		// Growth is computed from the size after the insert, oldSize + 1.
		uint newCapacity = NestedVectorCalculateGrowth(self, oldSize + 1u);
		std.Int64VectorAllocator* al = NestedVectorAlloc((std.NestedVectorBase*)self);
		std.Int64Vector* first = *NestedVectorFirstRef((std.NestedVectorBase*)self);
		std.Int64Vector* last = *NestedVectorLastRef((std.NestedVectorBase*)self);
		std.Int64Vector* newVec = NestedVectorAllocate(al, newCapacity);
		// The same byte offset in the new block. Two elements in means +24 with 12-byte elements.
		std.Int64Vector* newPtr = (std.Int64Vector*)((byte*)newVec + ((byte*)_Whereptr - (byte*)first));
		std.Int64Vector* builtLast = (std.Int64Vector*)((byte*)newPtr + 12);
		// The tracked range starts empty, so a throw from the construction itself destroys
		// nothing.
		std.Int64Vector* builtFirst = builtLast;
		try
		{
			ConstructInt64Vector(al, newPtr, value);
			// Once value is built, the tracked range is exactly that one element.
			builtFirst = newPtr;
			if (_Whereptr == last)
			{
				// Appending: the whole old range goes in front of value, and the tracked range
				// still covers only value.
				NestedVectorUninitializedMove(self, first, last, newVec);
			}
			else
			{
				NestedVectorUninitializedMove(self, first, _Whereptr, newVec);
				// The range widens to cover the moved front part. A throw from the tail move then
				// destroys the front part and value.
				builtFirst = newVec;
				NestedVectorUninitializedMove(self, _Whereptr, last, builtLast);
			}
		}
		catch
		{
			NestedVectorDestroyRange(self, builtFirst, builtLast);
			// Freed with newCapacity, the count it was allocated with.
			NestedVectorDeallocate(al, newVec, newCapacity);
			throw;
		}
		// The vector is switched only after every step succeeded. A throw leaves the old array and
		// its size untouched.
		NestedVectorChangeArray(self, newVec, oldSize + 1u, newCapacity);
		// The result points into the new block. Pointers into the old array are stale from here
		// on.
		return newPtr;
	}

	internal static long* Int64VectorEmplaceReallocateCopy(std.Int64Vector* self, long* _Whereptr, long* value)
	{
		// The Copy and Move variants differ only in the construct function passed in.
		return Int64VectorEmplaceReallocate(self, _Whereptr, value, &ConstructInt64);
	}

	internal static long* Int64VectorEmplaceReallocateMove(std.Int64Vector* self, long* _Whereptr, long* value)
	{
		return Int64VectorEmplaceReallocate(self, _Whereptr, value, &ConstructInt64Move);
	}

	/// <summary>
	/// The same steps as NestedVectorEmplaceReallocate, with 8-byte elements and a caller-chosen
	/// construct.
	/// </summary>
	internal static long* Int64VectorEmplaceReallocate(std.Int64Vector* self, long* _Whereptr, long* value, delegate*<std.Int64Allocator*, long*, long*, void> construct)
	{
		uint oldSize = Int64VectorSize(self);
		if (oldSize == Int64VectorMaxSize(self))
		{
			VectorLengthError();
		}
		uint newCapacity = Int64VectorCalculateGrowth(self, oldSize + 1u);
		std.Int64Allocator* al = Int64VectorAlloc((std.Int64VectorBase*)self);
		long* first = *Int64VectorFirstRef((std.Int64VectorBase*)self);
		long* last = *Int64VectorLastRef((std.Int64VectorBase*)self);
		long* newVec = Int64Allocate(al, newCapacity);
		long* newPtr = newVec + (_Whereptr - first);
		// With long elements the tracked range uses plain pointer arithmetic, one element past
		// newPtr.
		long* builtLast = newPtr + 1;
		long* builtFirst = builtLast;
		try
		{
			construct(al, newPtr, value);
			builtFirst = newPtr;
			if (_Whereptr == last)
			{
				Int64VectorUninitializedMove(self, first, last, newVec);
			}
			else
			{
				Int64VectorUninitializedMove(self, first, _Whereptr, newVec);
				builtFirst = newVec;
				Int64VectorUninitializedMove(self, _Whereptr, last, builtLast);
			}
		}
		catch
		{
			Int64VectorDestroyRange(self, builtFirst, builtLast);
			Int64VectorDeallocate(al, newVec, newCapacity);
			throw;
		}
		Int64VectorChangeArray(self, newVec, oldSize + 1u, newCapacity);
		return newPtr;
	}

	internal static std.WString* WStringVectorEmplaceReallocateCopy(std.WStringVector* self, std.WString* _Whereptr, std.WString* value)
	{
		return WStringVectorEmplaceReallocate(self, _Whereptr, value, &ConstructWString);
	}

	internal static std.WString* WStringVectorEmplaceReallocateMove(std.WStringVector* self, std.WString* _Whereptr, std.WString* value)
	{
		return WStringVectorEmplaceReallocate(self, _Whereptr, value, &ConstructWStringMove);
	}

	/// <summary>
	/// The same steps as NestedVectorEmplaceReallocate, with 24-byte elements.
	/// </summary>
	internal static std.WString* WStringVectorEmplaceReallocate(std.WStringVector* self, std.WString* _Whereptr, std.WString* value, delegate*<std.WStringAllocator*, std.WString*, std.WString*, void> construct)
	{
		uint oldSize = WStringVectorSize(self);
		if (oldSize == WStringVectorMaxSize(self))
		{
			VectorLengthError();
		}
		uint newCapacity = WStringVectorCalculateGrowth(self, oldSize + 1u);
		std.WStringAllocator* al = WStringVectorAlloc((std.WStringVectorBase*)self);
		std.WString* first = *WStringVectorFirstRef((std.WStringVectorBase*)self);
		std.WString* last = *WStringVectorLastRef((std.WStringVectorBase*)self);
		std.WString* newVec = WStringAllocate(al, newCapacity);
		std.WString* newPtr = (std.WString*)((byte*)newVec + ((byte*)_Whereptr - (byte*)first));
		// 24 bytes is one WString, so the tracked range starts empty just past newPtr.
		std.WString* builtLast = (std.WString*)((byte*)newPtr + 24);
		std.WString* builtFirst = builtLast;
		try
		{
			construct(al, newPtr, value);
			builtFirst = newPtr;
			if (_Whereptr == last)
			{
				WStringVectorUninitializedMove(self, first, last, newVec);
			}
			else
			{
				WStringVectorUninitializedMove(self, first, _Whereptr, newVec);
				builtFirst = newVec;
				WStringVectorUninitializedMove(self, _Whereptr, last, builtLast);
			}
		}
		catch
		{
			WStringVectorDestroyRange(self, builtFirst, builtLast);
			WStringVectorDeallocate(al, newVec, newCapacity);
			throw;
		}
		WStringVectorChangeArray(self, newVec, oldSize + 1u, newCapacity);
		return newPtr;
	}

	/// <summary>
	/// The same steps with 24-byte elements, but value is always copied. This vector has no move
	/// variant.
	/// </summary>
	internal static std.String* StringVectorEmplaceReallocate(std.StringVector* self, std.String* _Whereptr, std.String* value)
	{
		uint oldSize = StringVectorSize(self);
		if (oldSize == StringVectorMaxSize(self))
		{
			VectorLengthError();
		}
		uint newCapacity = StringVectorCalculateGrowth(self, oldSize + 1u);
		std.StringAllocator* al = StringVectorAlloc((std.StringVectorBase*)self);
		std.String* first = *StringVectorFirstRef((std.StringVectorBase*)self);
		std.String* last = *StringVectorLastRef((std.StringVectorBase*)self);
		std.String* newVec = StringAllocate(al, newCapacity);
		std.String* newPtr = (std.String*)((byte*)newVec + ((byte*)_Whereptr - (byte*)first));
		std.String* builtLast = (std.String*)((byte*)newPtr + 24);
		std.String* builtFirst = builtLast;
		try
		{
			// Copied rather than moved, so value is unchanged even if a later step throws.
			ConstructStringCopy(al, newPtr, value);
			builtFirst = newPtr;
			if (_Whereptr == last)
			{
				StringVectorUninitializedMove(self, first, last, newVec);
			}
			else
			{
				StringVectorUninitializedMove(self, first, _Whereptr, newVec);
				builtFirst = newVec;
				StringVectorUninitializedMove(self, _Whereptr, last, builtLast);
			}
		}
		catch
		{
			StringVectorDestroyRange(self, builtFirst, builtLast);
			StringVectorDeallocate(al, newVec, newCapacity);
			throw;
		}
		StringVectorChangeArray(self, newVec, oldSize + 1u, newCapacity);
		return newPtr;
	}

	/// <summary>
	/// The same steps with 8-byte elements. Each element is built by ConstructFilesInfo's in-place
	/// assignment.
	/// </summary>
	internal static IOFilesInfo* FilesInfoVectorEmplaceReallocate(std.FilesInfoVector* self, IOFilesInfo* _Whereptr, IOFilesInfo* value)
	{
		uint oldSize = FilesInfoVectorSize(self);
		if (oldSize == FilesInfoVectorMaxSize(self))
		{
			VectorLengthError();
		}
		uint newCapacity = FilesInfoVectorCalculateGrowth(self, oldSize + 1u);
		std.FilesInfoAllocator* al = FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self);
		IOFilesInfo* first = *FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self);
		IOFilesInfo* last = *FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self);
		IOFilesInfo* newVec = FilesInfoAllocate(al, newCapacity);
		IOFilesInfo* newPtr = (IOFilesInfo*)((byte*)newVec + ((byte*)_Whereptr - (byte*)first));
		// 8 bytes is one IOFilesInfo, so the tracked range starts empty just past newPtr.
		IOFilesInfo* builtLast = (IOFilesInfo*)((byte*)newPtr + 8);
		IOFilesInfo* builtFirst = builtLast;
		try
		{
			ConstructFilesInfo(al, newPtr, value);
			builtFirst = newPtr;
			if (_Whereptr == last)
			{
				FilesInfoVectorUninitializedMove(self, first, last, newVec);
			}
			else
			{
				FilesInfoVectorUninitializedMove(self, first, _Whereptr, newVec);
				builtFirst = newVec;
				FilesInfoVectorUninitializedMove(self, _Whereptr, last, builtLast);
			}
		}
		catch
		{
			FilesInfoVectorDestroyRange(self, builtFirst, builtLast);
			FilesInfoDeallocate(al, newVec, newCapacity);
			throw;
		}
		FilesInfoVectorChangeArray(self, newVec, oldSize + 1u, newCapacity);
		return newPtr;
	}
}
