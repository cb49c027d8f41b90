/*
 * Tests for native-style runtime helpers that build their input by hand in raw memory, make one
 * call, and read fixed byte offsets back. The vector destructor test records the addresses it is
 * handed in a shared static list, which it clears first.
 */
using System;
using System.Collections.Generic;
using Xunit;

public unsafe class RuntimeTests
{
	/// <summary>
	/// Holds the element addresses passed to Destroy, in call order. Every call shares it, so a
	/// test must clear it before use.
	/// </summary>
	private static readonly List<IntPtr> destroyed = new List<IntPtr>();

	private static void Destroy(void* element)
	{
		destroyed.Add((IntPtr)element);
	}

	[Fact]
	public void RuntimeErrorDestroyFreesOnlyAnOwnedMessage()
	{
		// Twelve bytes laid out as the test writes them: a word at offset 0, a message pointer at
		// offset 4 and a flag byte at offset 8.
		byte* error = stackalloc byte[12];
		sbyte* borrowed = (sbyte*)System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi("borrowed");
		*(int*)error = 0x5A5A5A5A;
		*(sbyte**)(error + 4) = borrowed;
		// Flag 0 marks the message as borrowed, so destroy must leave the text readable and only
		// null the pointer.
		error[8] = 0;
		ModuleFunctions.RuntimeErrorDestroy((std.runtime_error*)error);
		Assert.Equal("borrowed", new string(borrowed));
		Assert.True(*(sbyte**)(error + 4) == null);
		// The leading word comes through destroy unchanged.
		Assert.Equal(0x5A5A5A5A, *(int*)error);
		*(sbyte**)(error + 4) = (sbyte*)ModuleFunctions.malloc(8u);
		// Flag 1 marks a buffer from malloc as owned. After destroy, the pointer is null and the
		// flag is back to 0.
		error[8] = 1;
		ModuleFunctions.RuntimeErrorDestroy((std.runtime_error*)error);
		Assert.True(*(sbyte**)(error + 4) == null);
		Assert.Equal(0, error[8]);
	}

	[Fact]
	public void ExceptionPtrAssignCopiesBothWordsAndDestroyClearsThem()
	{
		// One long covers both four-byte words, so a single comparison checks that the assign
		// copied both of them.
		long source = 0x1122334455667788;
		long target = 0;
		Assert.True(ModuleFunctions.ExceptionPtrAssign((std.exception_ptr*)&target, (std.exception_ptr*)&source) == (std.exception_ptr*)&target);
		Assert.Equal(source, target);
		ModuleFunctions.ExceptionPtrDestroy((std.exception_ptr*)&target);
		Assert.Equal(0L, target);
	}

	[Fact]
	public void ToGuidReadsTheWindowsLayout()
	{
		// ToByteArray gives the Windows GUID byte order, with the first three fields
		// little-endian, and ToGuid must read that order back to the same value.
		Guid expected = new Guid("00112233-4455-6677-8899-aabbccddeeff");
		fixed (byte* layout = expected.ToByteArray())
		{
			Assert.Equal(expected, ModuleFunctions.ToGuid((_GUID*)layout));
		}
	}

	[Fact]
	public void LocalTimeGivesTheLocalCalendarFields()
	{
		// The second value is above 2147483647, so it only works if the helper takes a 64-bit
		// time.
		foreach (long seconds in new[] { 1700000000L, 4102444800L })
		{
			long time = seconds;
			int* fields = (int*)ModuleFunctions.LocalTime(&time);
			DateTimeOffset local = DateTimeOffset.FromUnixTimeSeconds(seconds).ToLocalTime();
			// The fields follow C struct tm order: seconds, minutes, hours, day of month,
			// zero-based month and years since 1900. For example, a December date gives 11 in
			// fields[4].
			Assert.Equal(new[] { local.Second, local.Minute, local.Hour, local.Day, local.Month - 1, local.Year - 1900 }, new[] { fields[0], fields[1], fields[2], fields[3], fields[4], fields[5] });
		}
	}

	[Fact]
	public void VectorDestructorRunsOnEveryElementLastFirst()
	{
		byte* elements = stackalloc byte[36];
		destroyed.Clear();
		// Three 12-byte elements fill 36 bytes, and they are destroyed from offset 24 down to 0.
		ModuleFunctions.__ehvec_dtor(elements, 12u, 3, &Destroy);
		// A count of 2 then adds offsets 12 and 0, which shows that the count is honoured and the
		// order is reversed.
		ModuleFunctions.__ehvec_dtor(elements, 12u, 2u, &Destroy);
		Assert.Equal(new[] { (IntPtr)(elements + 24), (IntPtr)(elements + 12), (IntPtr)elements, (IntPtr)(elements + 12), (IntPtr)elements }, destroyed);
	}
}
