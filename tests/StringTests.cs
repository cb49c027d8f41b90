/*
 * Tests for native-style narrow and wide string helpers and the small-buffer string objects built
 * on them. Ansi copies managed text into unmanaged memory. NewWide and NewNarrow allocate a string
 * object, default-construct it, then assign text. Capacity reads the capacity word straight out of
 * the object, so the tests can see when text moves from the inline buffer to the heap and how
 * capacity grows.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class StringTests
{
	private static sbyte* Ansi(string text)
	{
		return (sbyte*)Marshal.StringToHGlobalAnsi(text);
	}

	/// <summary>
	/// Reads the capacity at byte offset 20. An empty string reads 7 when wide and 15 when narrow,
	/// which fits a 16-byte inline buffer with room for the terminator.
	/// </summary>
	private static uint Capacity(void* text)
	{
		return *(uint*)((byte*)text + 20);
	}

	private static string Wide(std.WString* text)
	{
		return new string(ModuleFunctions.WStringCStr(text));
	}

	private static std.WString* NewWide(string text)
	{
		// The raw memory is default-constructed first, so assign starts from the empty inline
		// state.
		std.WString* result = (std.WString*)Marshal.AllocHGlobal(sizeof(std.WString));
		ModuleFunctions.WStringDefaultConstruct((std.WStringBase*)result);
		fixed (char* chars = text)
		{
			ModuleFunctions.WStringAssign(result, chars);
		}
		return result;
	}

	private static std.String* NewNarrow(string text)
	{
		std.String* result = (std.String*)Marshal.AllocHGlobal(sizeof(std.String));
		ModuleFunctions.StringDefaultConstruct((std.StringBase*)result);
		ModuleFunctions.StringAssign(result, Ansi(text));
		return result;
	}

	[Fact]
	public void CompareStringsTakesNullAsEmptyAndBytesAsSigned()
	{
		// Null counts as an empty string, so null against "b" gives the negated first byte, -'b'.
		Assert.Equal(0, ModuleFunctions.CompareStrings(null, null));
		Assert.Equal(-'b', ModuleFunctions.CompareStrings(null, Ansi("b")));
		Assert.Equal('a', ModuleFunctions.CompareStrings(Ansi("a"), null));
		Assert.Equal(0, ModuleFunctions.CompareStrings(Ansi("abc"), Ansi("abc")));
		// The result is a byte difference: 'c' minus 'd' gives -1.
		Assert.Equal(-1, ModuleFunctions.CompareStrings(Ansi("abc"), Ansi("abd")));
		// 0x80 is -128 as a signed byte, so it sorts below 'a'; an unsigned compare would put it
		// above.
		sbyte* high = stackalloc sbyte[2] { unchecked((sbyte)0x80), 0 };
		Assert.True(ModuleFunctions.CompareStrings(high, Ansi("a")) < 0);
	}

	[Fact]
	public void FindLastCharGivesTheFirstCharacterWhenAbsent()
	{
		sbyte* path = Ansi("a/b/c");
		// The last '/' in "a/b/c" is at index 3.
		Assert.True(ModuleFunctions.FindLastChar(path, (sbyte)'/') == path + 3);
		// When the character is absent, the start of the string comes back; null comes back only
		// for an empty or null string or a zero search byte.
		Assert.True(ModuleFunctions.FindLastChar(path, (sbyte)'x') == path);
		Assert.True(ModuleFunctions.FindLastChar(Ansi(""), (sbyte)'/') == null);
		Assert.True(ModuleFunctions.FindLastChar(null, (sbyte)'/') == null);
		Assert.True(ModuleFunctions.FindLastChar(path, 0) == null);
	}

	[Fact]
	public void FindSubstringFoldsCaseOnlyWhenAsked()
	{
		sbyte* text = Ansi("AppDomain-NET.whatsapp-x");
		// With case folding the pattern matches at index 10. Without folding, the mixed-case
		// pattern has no match.
		Assert.True(ModuleFunctions.FindSubstring(text, Ansi("net.WhatsApp"), true) == text + 10);
		Assert.True(ModuleFunctions.FindSubstring(text, Ansi("net.WhatsApp"), false) == null);
		Assert.True(ModuleFunctions.FindSubstring(text, Ansi("NET.w"), false) == text + 10);
		// An empty or null pattern matches at the start of the text.
		Assert.True(ModuleFunctions.FindSubstring(text, Ansi(""), false) == text);
		Assert.True(ModuleFunctions.FindSubstring(text, null, false) == text);
		Assert.True(ModuleFunctions.FindSubstring(Ansi(""), Ansi("a"), true) == null);
	}

	[Fact]
	public void DuplicatesAndSearchesCopyAndFindText()
	{
		sbyte* text = Ansi("ab");
		// With both extra arguments null, the result is a new buffer holding the same text.
		sbyte* copy = ModuleFunctions.MaybeDupString(text, null, null);
		Assert.True(copy != text);
		Assert.Equal("ab", new string(copy));
		fixed (char* wide = "wide")
		{
			char* wideCopy = ModuleFunctions.WideStrDup(wide);
			Assert.True(wideCopy != wide);
			Assert.Equal("wide", new string(wideCopy));
		}
		sbyte* haystack = Ansi("Manifest.db");
		// ".db" starts at index 8 of the 11-character text.
		Assert.True(ModuleFunctions.strstr(haystack, Ansi(".db")) == haystack + 8);
		Assert.True(ModuleFunctions.strstr(haystack, Ansi(".plist")) == null);
	}

	[Fact]
	public void WideStringAssignsAppendsFindsAndDestroys()
	{
		std.WString* text = NewWide("abcdefg");
		// Seven wide characters still fit inline, so CStr points at the object itself.
		Assert.True(ModuleFunctions.WStringCStr(text) == (char*)text);
		Assert.Equal(7u, Capacity(text));
		fixed (char* more = "hi")
		{
			ModuleFunctions.WStringAppend(text, more);
		}
		Assert.Equal("abcdefghi", Wide(text));
		Assert.Equal(9u, ModuleFunctions.WStringSize(text));
		// Nine characters overflow the inline buffer and the capacity becomes 15, matching 9 | 7 =
		// 15.
		Assert.Equal(15u, Capacity(text));
		Assert.True(ModuleFunctions.WStringCStr(text) != (char*)text);
		// The search starts at the given index: from 1, 'c' is found at 2; from 3 it is missing
		// and uint.MaxValue comes back.
		Assert.Equal(2u, ModuleFunctions.WStringFindChar(text, 'c', 1u));
		Assert.Equal(uint.MaxValue, ModuleFunctions.WStringFindChar(text, 'c', 3u));
		Assert.Equal(uint.MaxValue, ModuleFunctions.WStringFindChar(text, 'z', 0u));
		fixed (char* small = "xy")
		{
			ModuleFunctions.WStringAssign(text, small);
		}
		Assert.Equal("xy", Wide(text));
		// Assigning shorter text keeps the larger heap capacity.
		Assert.Equal(15u, Capacity(text));
		ModuleFunctions.WStringDestruct(text);
		// Destruct returns the object to the empty inline state, with size 0 and capacity 7.
		Assert.Equal(0u, ModuleFunctions.WStringSize(text));
		Assert.Equal(7u, Capacity(text));
		// Eight wide characters go straight to the heap with capacity 15.
		Assert.Equal(15u, Capacity(NewWide("abcdefgh")));
	}

	[Fact]
	public void WideStringGrowsByAtLeastHalf()
	{
		std.WString* text = NewWide("0123456789abcdef");
		// Sixteen characters start on the heap with capacity 23, matching 16 | 7 = 23.
		Assert.Equal(23u, Capacity(text));
		fixed (char* one = "g")
		{
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
			ModuleFunctions.WStringAppend(text, one);
		}
		// Growing past 23 adds half: 23 + 11 = 34, which is more than the 24 characters needed.
		Assert.Equal(34u, Capacity(text));
		Assert.Equal("0123456789abcdefgggggggg", Wide(text));
	}

	[Fact]
	public void WideStringAssignFromAnotherClampsTheCountToTheTail()
	{
		std.WString* source = NewWide("hello world");
		std.WString* target = NewWide("");
		// From offset 6, a count of 100 is clamped to the 5 characters that remain.
		ModuleFunctions.WStringAssign(target, source, 6u, 100u);
		Assert.Equal("world", Wide(target));
		Assert.Equal(5u, ModuleFunctions.WStringSize(target));
		// Offset 11 equals the length, so the tail is empty.
		ModuleFunctions.WStringAssign(target, source, 11u, 1u);
		Assert.Equal("", Wide(target));
		// Assigning a substring of a string to itself still gives "wor".
		ModuleFunctions.WStringAssign(source, source, 6u, 3u);
		Assert.Equal("wor", Wide(source));
	}

	[Fact]
	public void WideStringCopyAndMoveConstructors()
	{
		std.WString* source = NewWide("a long wide string");
		char* buffer = ModuleFunctions.WStringCStr(source);
		std.WString copy;
		ModuleFunctions.WStringCopyConstruct(&copy, source);
		Assert.Equal("a long wide string", Wide(&copy));
		// The copy gets its own buffer.
		Assert.True(ModuleFunctions.WStringCStr(&copy) != buffer);
		std.WString moved;
		ModuleFunctions.WStringMoveConstruct(&moved, source);
		// The move takes over the same buffer and leaves the source empty with inline capacity 7.
		Assert.True(ModuleFunctions.WStringCStr(&moved) == buffer);
		Assert.Equal("", Wide(source));
		Assert.Equal(7u, Capacity(source));
		ModuleFunctions.WStringDestruct(&copy);
		ModuleFunctions.WStringDestruct(&moved);
		ModuleFunctions.WStringDestruct(source);
	}

	[Fact]
	public void NarrowStringAssignsCopiesMovesAndDestroys()
	{
		std.String* text = NewNarrow("0123456789abcde");
		// Fifteen narrow characters fit inline, so CStr is the object itself.
		Assert.Equal(15u, Capacity(text));
		Assert.True(ModuleFunctions.StringCStr(text) == (sbyte*)text);
		ModuleFunctions.StringAssign(text, Ansi("0123456789abcdef"));
		// Sixteen characters need the heap, and the capacity becomes 31, matching 16 | 15 = 31.
		Assert.Equal(31u, Capacity(text));
		Assert.Equal(16u, ModuleFunctions.StringSize(text));
		Assert.Equal((sbyte)'f', *ModuleFunctions.StringCharAt(text, 15u));
		// Index 16 equals the size and reads the terminating zero.
		Assert.Equal(0, *ModuleFunctions.StringCharAt(text, 16u));
		std.String copy;
		ModuleFunctions.StringCopyConstruct(&copy, text);
		Assert.Equal("0123456789abcdef", new string(ModuleFunctions.StringCStr(&copy)));
		Assert.True(ModuleFunctions.StringCStr(&copy) != ModuleFunctions.StringCStr(text));
		sbyte* buffer = ModuleFunctions.StringCStr(text);
		std.String moved;
		ModuleFunctions.StringMoveConstruct(&moved, text);
		Assert.True(ModuleFunctions.StringCStr(&moved) == buffer);
		// The moved-from string is empty with inline capacity 15.
		Assert.Equal(0u, ModuleFunctions.StringSize(text));
		Assert.Equal(15u, Capacity(text));
		ModuleFunctions.StringDestruct(&moved);
		// Destruct leaves even a heap string in the empty inline state.
		Assert.Equal(0u, ModuleFunctions.StringSize(&moved));
		Assert.Equal(15u, Capacity(&moved));
		ModuleFunctions.StringDestruct(&copy);
		ModuleFunctions.StringDestruct(text);
	}
}
