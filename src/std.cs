// Opaque layouts of the native C++ standard library types the module works on: only their
// sizes on a 32-bit process are known to the managed side, which reaches their parts by offset.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>
	/// Takes 24 bytes on a 32-bit process: the 16-byte _Bxty buffer, then a 4-byte length and a
	/// 4-byte capacity (16 + 4 + 4 = 24).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct String
	{
	}

	/// <summary>
	/// Has the same 24-byte shape as String. Its 16-byte buffer holds eight wchar_t, so up to seven
	/// characters plus the terminator stay inline. Longer text, such as "a long wide string", moves
	/// to a heap block.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct WString
	{
	}

	/// <summary>
	/// Has the same size as WString and starts at the same address. The tests therefore hand a
	/// WString to WStringDefaultConstruct through a plain cast, with no offset.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct WStringBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct StringBase
	{
	}

	/// <summary>
	/// The pair is as large as WStringVal alone, so the size-1 allocator beside it adds no bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct WStringPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct StringPair
	{
	}

	/// <summary>
	/// Holds three 4-byte pointers at offsets 0, 4 and 8: the first element, one past the last
	/// element, and the end of storage. With 48-byte columns, size is (last − first) / 48 and
	/// capacity is (end − first) / 48.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ColumnVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ColumnVectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ColumnVectorVal
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ColumnVectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct NestedVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct NestedVectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct NestedVectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct NestedVectorVal
	{
	}

	/// <summary>
	/// Elements are 8 bytes, so a vector of three longs has last − first = 24.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Int64Vector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Int64VectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Int64VectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Int64VectorVal
	{
	}

	/// <summary>
	/// Elements are 24-byte WString layouts, so element i starts at first + 24 × i.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct WStringVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct WStringVectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct WStringVectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct WStringVectorVal
	{
	}

	/// <summary>
	/// Elements are 24-byte String layouts laid end to end.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct StringVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct StringVectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct StringVectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct StringVectorVal
	{
	}

	/// <summary>
	/// Elements are 8-byte IOFilesInfo values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct FilesInfoVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct FilesInfoVectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct FilesInfoVectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct FilesInfoVectorVal
	{
	}

	/// <summary>
	/// Elements are 32 bytes, so a full 96-byte block holds exactly three of them.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ListFilesVector
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ListFilesVectorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ListFilesVectorPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ListFilesVectorVal
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct ColumnBackout
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct WStringBackout
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct Int64VectorBackout
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct StringBackout
	{
	}

	/// <summary>
	/// Holds a head-node pointer at offset 0 and an element count at offset 4. In an empty map the
	/// head's three links all point back at the head itself.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct AppMap
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct AppTree
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct AppTreeCompAlloc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct AppTreePair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct AppTreeInnerPair
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct AppTreeVal
	{
	}

	/// <summary>
	/// The tests use this node layout: three links at offsets 0, 4 and 8, a colour byte at 12, a
	/// nil-marker byte at 13, and the 28-byte AppEntry from offset 16. That makes 16 + 28 = 44
	/// bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 44)]
	[NativeCppClass]
	internal struct AppTreeNode
	{
	}

	/// <summary>
	/// Holds an int key at offset 0 and a 24-byte WString value at offset 4, so 4 + 24 = 28.
	/// Dereferencing a map iterator yields this entry's address.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass]
	internal struct AppEntry
	{
	}

	/// <summary>
	/// Each iterator is a single 4-byte pointer to a tree node or to a vector element.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct AppMapConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct AppMapIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct AppTreeIteratorBase
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct ListFilesConstIterator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct ListFilesIterator
	{
	}

	/// <summary>
	/// Size 1 is the smallest a C# struct can be. Allocators and tag types carry no state, which is
	/// why each Pair type above is no larger than its Val type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct CharAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct WCharAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ColumnAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Int64Allocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct WStringAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct Int64VectorAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct FilesInfoAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct ListFilesAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct StringAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct less
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct AppTreeNodeAllocator
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct true_type
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct false_type
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct oc
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _One_then_variadic_args_t
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Zero_then_variadic_args_t
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct random_access_iterator_tag
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Really_trivial_ptr_iterator_tag
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Unused_parameter
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Container_base0
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Iterator_base0
	{
	}

	/// <summary>
	/// Holds one pointer to a _Container_proxy, the bookkeeping record that checked iterators
	/// register with.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct _Container_base12
	{
	}

	/// <summary>
	/// Holds two pointers: the container proxy and the next iterator registered with it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct _Iterator_base12
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct _Container_proxy
	{
	}

	/// <summary>
	/// Holds a 4-byte vtable pointer followed by the 8-byte __std_exception_data, so 4 + 8 = 12.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct exception
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct runtime_error
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	[NativeCppClass]
	internal struct bad_cast
	{
	}

	/// <summary>
	/// Adds an 8-byte error code, a value plus a category pointer, to the 12-byte exception (12 + 8
	/// = 20).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 20)]
	[NativeCppClass]
	internal struct _System_error
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 20)]
	[NativeCppClass]
	internal struct system_error
	{
	}

	/// <summary>
	/// Holds two pointers: the exception object and its shared reference data.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct exception_ptr
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 1)]
	[NativeCppClass]
	internal struct _Locinfo
	{
	}

	/// <summary>
	/// Holds the string's data: _Bxty in the first 16 bytes, then the length and the capacity.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct WStringVal
	{
		/// <summary>
		/// Holds either the inline characters or, in its first 4 bytes, a pointer to a heap buffer.
		/// Which one applies depends on whether the capacity exceeds what fits inline.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		[NativeCppClass]
		internal struct _Bxty
		{
		}
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct StringVal
	{
		/// <summary>
		/// Has room for sixteen chars, that is fifteen plus the terminator. "a narrow string past
		/// sixteen" therefore takes the heap branch.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		[NativeCppClass]
		internal struct _Bxty
		{
		}
	}

	internal static class ios_base
	{
		/// <summary>
		/// Has the same 20 bytes as system_error.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 20)]
		[NativeCppClass]
		internal struct failure
		{
		}
	}
}
