// Opaque layouts of the module's native classes and of the Windows and C runtime structures it
// passes on, with their sizes on a 32-bit process; the managed side reaches their parts by offset.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct DeviceBackupCallback
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CBookmarkCallbackImpl
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CContactCallbackImpl
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CBookmarkImportCallbackImpl
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CBookmarkDeleteCallbackImpl
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _GUID
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _FILETIME
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct _SECURITY_ATTRIBUTES
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct _SYSTEM_INFO
{
}

/// <summary>
/// On a 32-bit process this is two pointers: the exception record and the context record.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
}

/// <summary>
/// Holds the nine int fields of the C tm structure, so 9 × 4 = 36 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct tm
{
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
internal struct _Cvtvec
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _Mbstatet
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct __std_exception_data
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
}

/// <summary>
/// Holds one 4-byte handle that keeps a managed object reachable from native memory.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct gcroot
{
}

internal enum __scrt_native_startup_state
{
	uninitialized,
	initializing,
	initialized
}

namespace libts.core
{
	/// <summary>
	/// The tests treat two columns as 96 raw bytes. Column vectors therefore step 48 bytes per
	/// element.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 48)]
	[NativeCppClass]
	internal struct CColumn
	{
	}

	/// <summary>
	/// Sits at offset 12 inside AddMediaItemCallback and BookProgressCallback. It has to be built
	/// with GuardLockConstruct before any acquire and torn down by GuardLockDestroy or by its
	/// owner's delete.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	[NativeCppClass]
	internal struct TSGuardLock
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct TSGuard
	{
	}
}

namespace libts.service.ios
{
	/// <summary>
	/// The identifier is an ANSI string pointer at offset 4. Arrays of these entries are walked in
	/// 64-byte steps, so entry 2 starts at byte 128.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	[NativeCppClass]
	internal struct _AppListInfo
	{
	}

	/// <summary>
	/// Takes eight bytes, the size of one long, which is how the tests fill each element.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[NativeCppClass]
	internal struct IOFilesInfo
	{
	}

	/// <summary>
	/// List file iterators step over these 32 bytes at a time.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	[NativeCppClass]
	internal struct ListFiles
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct BackupEditorContext
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct TSSystemFactory
	{
	}

	/// <summary>
	/// These enums are declared with no members, so a value of one is only its underlying int.
	/// </summary>
	internal enum _BackupFileType
	{
	}

	internal enum _WhatsAppBackupFileType
	{
	}

	internal enum _AppdataBackupFileType
	{
	}
}

namespace TS.Implement
{
	/// <summary>
	/// Has an int flag at offset 8 that a signal sets to 1. The TSGuardLock at offset 12 fills the
	/// rest, since 12 + 24 = 36.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 36)]
	[NativeCppClass]
	internal struct AddMediaItemCallback
	{
	}

	/// <summary>
	/// Its TSGuardLock runs from offset 12 to byte 36. Scalar delete frees the object itself only
	/// when bit 0 of the flags is set.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	[NativeCppClass]
	internal struct BookProgressCallback
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct CContactDeleteCallbackImpl
	{
	}
}
