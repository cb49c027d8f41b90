using System;
using System.Runtime.InteropServices;

internal unsafe partial class ModuleFunctions
{
	/// <summary>
	/// Frees a block from AllocateMemory. _Bytes must be the size that was asked for, since blocks
	/// of 4096 bytes or more were aligned and are found again through their back pointer.
	/// </summary>
	internal static void DeallocateMemory(void* _Ptr, uint _Bytes)
	{
		if (_Bytes >= 4096u)
		{
			AdjustManuallyVectorAligned(&_Ptr, &_Bytes);
		}
		delete(_Ptr, _Bytes);
	}

	internal static void RaiseStdError(string message)
	{
		RaiseStdError((sbyte*)Marshal.StringToHGlobalAnsi(message));
	}

	/// <summary>
	/// Empty and small: size 0, capacity 7 wide characters in the inline buffer.
	/// </summary>
	internal static void WStringValTidyInit(std.WStringVal* self)
	{
		*(uint*)((byte*)self + 16) = 0u;
		*(uint*)((byte*)self + 20) = 7u;
		*(char*)self = '\0';
	}

	/// <summary>
	/// Empty and small: size 0, capacity 15 narrow characters in the inline buffer.
	/// </summary>
	internal static void StringValTidyInit(std.StringVal* self)
	{
		*(uint*)((byte*)self + 16) = 0u;
		*(uint*)((byte*)self + 20) = 15u;
		*(sbyte*)self = 0;
	}

	internal static void WStringTidyInit(std.WString* self)
	{
		WStringValTidyInit(WStringVal((std.WStringBase*)self));
	}

	internal static void StringTidyInit(std.String* self)
	{
		StringValTidyInit(StringVal((std.StringBase*)self));
	}

	internal static std.WString* WStringAssign(std.WString* self, char* _Ptr, uint _Count)
	{
		StringStore((byte*)WStringVal((std.WStringBase*)self), 2u, WCharMaxSize(WStringAlloc((std.WStringBase*)self)), 0u, (byte*)_Ptr, _Count);
		return self;
	}

	internal static std.String* StringAssign(std.String* self, sbyte* _Ptr, uint _Count)
	{
		StringStore((byte*)StringVal((std.StringBase*)self), 1u, CharMaxSize(StringAlloc((std.StringBase*)self)), 0u, (byte*)_Ptr, _Count);
		return self;
	}

	internal static std.WString* WStringAppend(std.WString* self, char* _Ptr, uint _Count)
	{
		StringStore((byte*)WStringVal((std.WStringBase*)self), 2u, WCharMaxSize(WStringAlloc((std.WStringBase*)self)), WStringSize(self), (byte*)_Ptr, _Count);
		return self;
	}

	/// <summary>
	/// Shared by the narrow (_Unit 1) and wide (_Unit 2) strings: keeps the first _Keep characters,
	/// puts _Count characters from _Ptr after them and terminates. When they do not fit, the
	/// capacity grows to the total with the low bits set, and by at least half, and the old heap
	/// block is freed only after the copy, so _Ptr may lie inside the string.
	/// </summary>
	internal static void StringStore(byte* val, uint _Unit, uint _AllocMax, uint _Keep, byte* _Ptr, uint _Count)
	{
		uint capacity = *(uint*)(val + 20);
		bool large = capacity >= 16u / _Unit;
		byte* text = large ? *(byte**)val : val;
		if (_Count <= capacity - _Keep)
		{
			memmove(text + _Keep * _Unit, _Ptr, _Count * _Unit);
		}
		else
		{
			uint limit = (uint)MaxInt();
			uint maxSize = *MinRef(&_AllocMax, &limit) - 1u;
			if (maxSize - _Keep < _Count)
			{
				RaiseStdError("string too long");
			}
			uint newCapacity = (_Keep + _Count) | (16u / _Unit - 1u);
			if (newCapacity > maxSize || capacity > maxSize - capacity / 2u)
			{
				newCapacity = maxSize;
			}
			else if (newCapacity < capacity + capacity / 2u)
			{
				newCapacity = capacity + capacity / 2u;
			}
			byte* block = (byte*)AllocateMemory((newCapacity + 1u) * _Unit);
			memcpy(block, text, _Keep * _Unit);
			memcpy(block + _Keep * _Unit, _Ptr, _Count * _Unit);
			if (large)
			{
				DeallocateMemory(text, (capacity + 1u) * _Unit);
			}
			*(byte**)val = block;
			*(uint*)(val + 20) = newCapacity;
			text = block;
		}
		*(uint*)(val + 16) = _Keep + _Count;
		memset(text + (_Keep + _Count) * _Unit, 0, _Unit);
	}

	internal static uint WStringValClampSuffixSize(std.WStringVal* val, uint _Off, uint _Count)
	{
		uint tail = *(uint*)((byte*)val + 16) - _Off;
		return (_Count < tail) ? _Count : tail;
	}

	internal static void StringPositionError()
	{
		RaiseStdError("invalid string position");
	}

	/// <summary>
	/// Index of the first _Ch at or after _Off, or uint.MaxValue when there is none.
	/// </summary>
	internal static uint WCharTraitsFind(char* _Text, uint _Length, uint _Off, char _Ch)
	{
		for (uint index = _Off; index < _Length; index++)
		{
			if (_Text[index] == _Ch)
			{
				return index;
			}
		}
		return uint.MaxValue;
	}

	internal static void WStringDestruct(std.WString* self)
	{
		std.WStringVal* val = WStringVal((std.WStringBase*)self);
		if (WStringIsLarge(val))
		{
			WCharDeallocate(WStringAlloc((std.WStringBase*)self), *(char**)val, *(uint*)((byte*)val + 20) + 1u);
		}
		WStringValTidyInit(val);
		WStringDestroy((std.WStringBase*)self);
	}

	internal static void StringDestruct(std.String* self)
	{
		std.StringVal* val = StringVal((std.StringBase*)self);
		if (StringIsLarge(val))
		{
			CharDeallocate(StringAlloc((std.StringBase*)self), *(sbyte**)val, *(uint*)((byte*)val + 20) + 1u);
		}
		StringValTidyInit(val);
		StringDestroy((std.StringBase*)self);
	}

	internal static std.WString* WStringCopyConstruct(std.WString* self, std.WString* _Right)
	{
		WStringCopyConstructAlloc((std.WStringBase*)self, WStringAllocConst((std.WStringBase*)_Right));
		return WStringAssign(self, _Right, 0u, uint.MaxValue);
	}

	internal static std.String* StringCopyConstruct(std.String* self, std.String* _Right)
	{
		StringConstructWithAlloc((std.StringBase*)self, StringAllocConst((std.StringBase*)_Right));
		return StringAssign(self, StringCStr(_Right), StringSize(_Right));
	}

	internal static std.WString* WStringMoveConstruct(std.WString* self, std.WString* _Right)
	{
		WStringConstructWithAlloc((std.WStringBase*)self, WStringAlloc((std.WStringBase*)_Right));
		WStringTakeContents(self, _Right, default(std.true_type));
		return self;
	}

	internal static std.String* StringMoveConstruct(std.String* self, std.String* _Right)
	{
		StringConstructWithAlloc((std.StringBase*)self, StringAlloc((std.StringBase*)_Right));
		StringTakeContents(self, _Right, default(std.true_type));
		return self;
	}

	/// <summary>
	/// Adopts the container of _Right's proxy (the proxy's first word); without a proxy nothing
	/// is adopted.
	/// </summary>
	internal static void IteratorAssign(std._Iterator_base12* self, std._Iterator_base12* _Right)
	{
		std._Container_proxy* proxy = *(std._Container_proxy**)_Right;
		if (proxy != null)
		{
			IteratorAdopt(self, *(std._Container_base12**)proxy);
		}
	}

	internal static void ExceptionDestroy(std.exception* self)
	{
		__std_exception_destroy((__std_exception_data*)((byte*)self + 4));
	}
}
