/*
 * Checks the module's native container routines by handing them memory shaped like the std types
 * and reading their fields back by offset. Vectors are judged through their pointers at offsets 0,
 * 4 and 8. The checks cover element order, growth of capacity, buffer sharing after copy and move,
 * and what clear, tidy and destroy leave behind. A map test builds one tree node by hand and
 * checks that clearing restores the empty head. The last test checks the size-dependent alignment
 * of AllocateMemory.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;
using CColumn = libts.core.CColumn;
using IOFilesInfo = libts.service.ios.IOFilesInfo;
using ListFiles = libts.service.ios.ListFiles;

public unsafe class ContainerTests
{
	/// <summary>
	/// Takes the count from Int64VectorSize and the data from the first-element pointer at offset
	/// 0.
	/// </summary>
	private static long[] Longs(std.Int64Vector* vector)
	{
		long[] values = new long[ModuleFunctions.Int64VectorSize(vector)];
		Marshal.Copy((IntPtr)(*(long**)vector), values, 0, values.Length);
		return values;
	}

	[Fact]
	public void Int64VectorPushesPastCapacityGrowingByHalf()
	{
		std.Int64Vector vector;
		ModuleFunctions.Int64VectorConstruct(&vector);
		for (long value = 0; value < 10; value++)
		{
			// A separate local keeps the loop counter out of reach of the move push.
			long copy = value;
			if (value % 2 == 0)
			{
				ModuleFunctions.Int64VectorPushBack(&vector, &copy);
			}
			else
			{
				ModuleFunctions.Int64VectorPushBackMove(&vector, &copy);
			}
		}
		Assert.Equal(new long[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, Longs(&vector));
		// Growth adds half the old capacity, at least one: 1, 2, 3, 4, 6, 9, then 9 + 4 = 13 when
		// the tenth value arrives.
		Assert.Equal(13u, ModuleFunctions.Int64VectorCapacity(&vector));
		// Clear drops the elements but keeps the 13-slot buffer.
		ModuleFunctions.Int64VectorClear(&vector);
		Assert.Equal(0u, ModuleFunctions.Int64VectorSize(&vector));
		Assert.Equal(13u, ModuleFunctions.Int64VectorCapacity(&vector));
		ModuleFunctions.Int64VectorDestroy(&vector);
		Assert.True(*(long**)&vector == null);
	}

	[Fact]
	public void Int64VectorCopyAndMoveConstructors()
	{
		std.Int64Vector source;
		ModuleFunctions.Int64VectorConstruct(&source);
		for (long value = 1; value <= 3; value++)
		{
			ModuleFunctions.Int64VectorPushBack(&source, &value);
		}
		std.Int64Vector copy;
		ModuleFunctions.Int64VectorCopyConstruct(&copy, &source);
		Assert.Equal(new long[] { 1, 2, 3 }, Longs(&copy));
		Assert.True(*(long**)&copy != *(long**)&source);
		long* buffer = *(long**)&source;
		std.Int64Vector moved;
		// The move takes over the source's buffer and sets all three source pointers to null. The
		// emptied source is still destroyed like any other vector.
		ModuleFunctions.Int64VectorMoveConstruct(&moved, &source);
		Assert.True(*(long**)&moved == buffer);
		Assert.Equal(new long[] { 1, 2, 3 }, Longs(&moved));
		Assert.True(*(long**)&source == null && *(long**)((byte*)&source + 4) == null && *(long**)((byte*)&source + 8) == null);
		ModuleFunctions.Int64VectorDestroy(&copy);
		ModuleFunctions.Int64VectorDestroy(&moved);
		ModuleFunctions.Int64VectorDestroy(&source);
	}

	[Fact]
	public void NestedVectorPushesCopiesOfInnerVectors()
	{
		std.NestedVector outer;
		ModuleFunctions.NestedVectorConstruct(&outer);
		std.Int64Vector inner;
		ModuleFunctions.Int64VectorConstruct(&inner);
		for (long value = 0; value < 4; value++)
		{
			ModuleFunctions.Int64VectorPushBack(&inner, &value);
			// Each push copies inner as it stands, so element i holds i + 1 values and later
			// pushes leave earlier elements unchanged.
			ModuleFunctions.NestedVectorPushBack(&outer, &inner);
		}
		Assert.Equal(4u, ModuleFunctions.NestedVectorSize(&outer));
		// Half of 1, 2 or 3 gives at most one extra slot, so capacity grows 1, 2, 3, 4.
		Assert.Equal(4u, ModuleFunctions.NestedVectorCapacity(&outer));
		std.Int64Vector* elements = *(std.Int64Vector**)&outer;
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i + 1, Longs((std.Int64Vector*)((byte*)elements + i * 12)).Length);
		}
		// Elements are 12-byte Int64Vector layouts, so the fourth starts at 3 × 12 = 36.
		Assert.Equal(new long[] { 0, 1, 2, 3 }, Longs((std.Int64Vector*)((byte*)elements + 36)));
		ModuleFunctions.NestedVectorClear(&outer);
		Assert.Equal(0u, ModuleFunctions.NestedVectorSize(&outer));
		Assert.Equal(4u, ModuleFunctions.NestedVectorCapacity(&outer));
		ModuleFunctions.NestedVectorDestroy(&outer);
		ModuleFunctions.Int64VectorDestroy(&inner);
	}

	[Fact]
	public void WideStringVectorPushesCopiesAndMoves()
	{
		std.WStringVector vector;
		ModuleFunctions.WStringVectorConstruct(&vector);
		std.WString text;
		// One WString is reused for every push. WStringAssign copies the characters, so each fixed
		// pointer only needs to live for that call.
		ModuleFunctions.WStringDefaultConstruct((std.WStringBase*)&text);
		string[] expected = { "a", "a long wide string", "c", "d" };
		for (int i = 0; i < 3; i++)
		{
			fixed (char* chars = expected[i])
			{
				ModuleFunctions.WStringAssign(&text, chars);
			}
			ModuleFunctions.WStringVectorPushBack(&vector, &text);
		}
		fixed (char* chars = "a long string to move")
		{
			ModuleFunctions.WStringAssign(&text, chars);
		}
		// Taken before the move. This text is too long for the inline buffer, so its heap pointer
		// can be followed into the vector.
		char* buffer = ModuleFunctions.WStringCStr(&text);
		ModuleFunctions.WStringVectorPushBackMove(&vector, &text);
		Assert.Equal(4u, ModuleFunctions.WStringVectorSize(&vector));
		Assert.Equal(4u, ModuleFunctions.WStringVectorCapacity(&vector));
		Assert.Equal("a long wide string", new string(ModuleFunctions.WStringCStr(ModuleFunctions.WStringVectorAt(&vector, 1u))));
		// Element 2 still reads "c" although text was reassigned afterwards, so push stored a
		// copy.
		Assert.Equal("c", new string(ModuleFunctions.WStringCStr(ModuleFunctions.WStringVectorAt(&vector, 2u))));
		// The moved element keeps the same character buffer, and the source string is left empty.
		Assert.True(ModuleFunctions.WStringCStr(ModuleFunctions.WStringVectorAt(&vector, 3u)) == buffer);
		Assert.True(ModuleFunctions.WStringEmpty(&text));
		ModuleFunctions.WStringVectorDestroy(&vector);
		Assert.True(*(std.WString**)&vector == null);
	}

	[Fact]
	public void StringVectorPushesCopies()
	{
		std.StringVector vector;
		ModuleFunctions.StringVectorConstruct(&vector);
		std.String text;
		ModuleFunctions.StringDefaultConstruct((std.StringBase*)&text);
		// "a narrow string past sixteen" is longer than the 16-byte inline buffer, so it exercises
		// the heap-buffer path.
		string[] expected = { "one", "a narrow string past sixteen", "three", "four", "five" };
		foreach (string value in expected)
		{
			ModuleFunctions.StringAssign(&text, (sbyte*)Marshal.StringToHGlobalAnsi(value));
			ModuleFunctions.StringVectorPushBack(&vector, &text);
		}
		Assert.Equal(5u, ModuleFunctions.StringVectorSize(&vector));
		// Five pushes grow the capacity 1, 2, 3, 4, 6.
		Assert.Equal(6u, ModuleFunctions.StringVectorCapacity(&vector));
		for (uint i = 0; i < 5; i++)
		{
			Assert.Equal(expected[i], new string(ModuleFunctions.StringCStr(ModuleFunctions.StringVectorAt(&vector, i))));
		}
		ModuleFunctions.StringVectorDestroy(&vector);
		ModuleFunctions.StringDestruct(&text);
	}

	[Fact]
	public void FilesInfoVectorPushesPastCapacity()
	{
		std.FilesInfoVector vector;
		ModuleFunctions.FilesInfoVectorConstruct(&vector);
		for (long value = 10; value < 15; value++)
		{
			// Each long is passed as an 8-byte IOFilesInfo, so the stored elements read back as
			// the longs pushed.
			ModuleFunctions.FilesInfoVectorPushBack(&vector, (IOFilesInfo*)&value);
		}
		Assert.Equal(5u, ModuleFunctions.FilesInfoVectorSize(&vector));
		Assert.Equal(6u, ModuleFunctions.FilesInfoVectorCapacity(&vector));
		long* values = *(long**)&vector;
		Assert.Equal(new long[] { 10, 11, 12, 13, 14 }, new[] { values[0], values[1], values[2], values[3], values[4] });
		ModuleFunctions.FilesInfoVectorDestroy(&vector);
	}

	[Fact]
	public void ListFilesVectorIteratesFromBeginToEnd()
	{
		std.ListFilesVector vector;
		ModuleFunctions.ListFilesVectorConstruct(&vector);
		// 96 bytes is three 32-byte ListFiles. The block comes from the module's own allocator
		// because the vector owns it once its three pointers are set. Last and end are set equal,
		// so the vector is full.
		ListFiles* block = (ListFiles*)ModuleFunctions.AllocateMemory(96u);
		*(ListFiles**)&vector = block;
		*(ListFiles**)((byte*)&vector + 4) = (ListFiles*)((byte*)block + 96);
		*(ListFiles**)((byte*)&vector + 8) = (ListFiles*)((byte*)block + 96);
		std.ListFilesIterator it;
		std.ListFilesIterator end;
		ModuleFunctions.ListFilesVectorBegin(&vector, &it);
		ModuleFunctions.ListFilesVectorEnd(&vector, &end);
		int count = 0;
		for (; ModuleFunctions.ListFilesIteratorNotEqual((std.ListFilesConstIterator*)&it, (std.ListFilesConstIterator*)&end); ModuleFunctions.ListFilesIteratorIncrement(&it))
		{
			// Each increment moves 32 bytes, so element n sits at block + 32n.
			Assert.True(ModuleFunctions.ListFilesIteratorDeref(&it) == (ListFiles*)((byte*)block + count * 32));
			count++;
		}
		Assert.Equal(3, count);
		// Size is (last − first) / 32 = 96 / 32 = 3.
		Assert.Equal(3u, ModuleFunctions.ListFilesVectorSize(&vector));
		ModuleFunctions.ListFilesVectorDestroy(&vector);
	}

	[Fact]
	public void ColumnVectorBuysMovesInAndTidies()
	{
		std.ColumnVector vector;
		// Buy is called on a vector that was never constructed. A count of 0 returns false and a
		// count of 4 returns true.
		Assert.False(ModuleFunctions.ColumnVectorBuy(&vector, 0u));
		Assert.True(ModuleFunctions.ColumnVectorBuy(&vector, 4u));
		byte* columns = stackalloc byte[96];
		for (int i = 0; i < 96; i++)
		{
			columns[i] = (byte)i;
		}
		CColumn* first = *(CColumn**)&vector;
		// The 96 source bytes make two 48-byte columns. The call returns one past the last moved
		// column but leaves the vector's own pointers alone, so the test sets last itself.
		CColumn* last = ModuleFunctions.ColumnUninitializedMove(&vector, (CColumn*)columns, (CColumn*)(columns + 96), first);
		Assert.True(last == (CColumn*)((byte*)first + 96));
		*(CColumn**)((byte*)&vector + 4) = last;
		Assert.Equal(2u, ModuleFunctions.ColumnVectorSize(&vector));
		// Byte 95 arrives with its value 95, so the column bytes are carried over unchanged.
		Assert.Equal(95, ((byte*)first)[95]);
		// Tidy leaves the first pointer null, and a second Tidy on the emptied vector is accepted.
		ModuleFunctions.ColumnVectorTidy(&vector);
		Assert.True(*(CColumn**)&vector == null);
		ModuleFunctions.ColumnVectorTidy(&vector);
	}

	[Fact]
	public void AppMapStartsEmptyAndClearsBackToTheEmptyShape()
	{
		std.AppTree map;
		std.less compare;
		ModuleFunctions.AppMapConstruct(&map, &compare);
		std.AppMapIterator begin;
		std.AppMapIterator end;
		ModuleFunctions.AppMapBegin(&map, &begin);
		ModuleFunctions.AppMapEnd(&map, &end);
		Assert.False(ModuleFunctions.AppMapIteratorNotEqual((std.AppMapConstIterator*)&begin, (std.AppMapConstIterator*)&end));

		byte* head = *(byte**)&map;
		// Builds one 44-byte node linked to the head on all three sides. Byte 12 is set to 1, the
		// black colour a lone root has, and byte 13 to 0 to mark a real node. The key 42 goes at
		// byte 16 and the WString value at byte 20.
		byte* node = (byte*)ModuleFunctions.TreeNodeAllocate(null, 1u);
		*(byte**)node = head;
		*(byte**)(node + 4) = head;
		*(byte**)(node + 8) = head;
		node[12] = 1;
		node[13] = 0;
		*(int*)(node + 16) = 42;
		ModuleFunctions.WStringDefaultConstruct((std.WStringBase*)(node + 20));
		fixed (char* name = "an app name on the heap")
		{
			ModuleFunctions.WStringAssign((std.WString*)(node + 20), name);
		}
		*(byte**)head = node;
		*(byte**)(head + 4) = node;
		*(byte**)(head + 8) = node;
		*(int*)((byte*)&map + 4) = 1;
		// The head's links and the count at map + 4 now name the node. Begin therefore
		// dereferences to the entry at node + 16 and reads key 42.
		ModuleFunctions.AppMapBegin(&map, &begin);
		Assert.Equal(42, *(int*)ModuleFunctions.AppMapIteratorDeref(&begin));

		// Clearing frees the node, points the head's three links back at itself and sets the count
		// to 0.
		ModuleFunctions.TreeClear(&map);
		Assert.True(*(byte**)head == head && *(byte**)(head + 4) == head && *(byte**)(head + 8) == head);
		Assert.Equal(0, *(int*)((byte*)&map + 4));
		ModuleFunctions.AppMapDestroy((std.AppMap*)&map);
	}

	[Fact]
	public void AllocateMemoryAlignsLargeBlocksAndDeallocateMemoryFreesBothKinds()
	{
		// A zero-byte request returns null.
		Assert.True(ModuleFunctions.AllocateMemory(0u) == null);
		void* small = ModuleFunctions.AllocateMemory(100u);
		Assert.True(small != null);
		void* large = ModuleFunctions.AllocateMemory(4096u);
		// A 4096-byte request comes back aligned to 32, with the raw block's address stored in the
		// 4 bytes just before it.
		Assert.Equal(0u, (uint)large % 32u);
		// The gap to the raw block is at least those 4 bytes and at most 4 + 31 bytes of padding,
		// hence 4 to 35.
		uint distance = (uint)large - ((uint*)large)[-1];
		Assert.InRange(distance, 4u, 35u);
		// The size passed back tells DeallocateMemory which kind of block it is freeing, so it has
		// to match the size requested.
		ModuleFunctions.DeallocateMemory(small, 100u);
		ModuleFunctions.DeallocateMemory(large, 4096u);
	}
}
