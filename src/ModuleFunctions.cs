/*
 * Gives managed code direct access to a native library and to C++-style runtime structures it
 * works with through raw pointers at fixed byte offsets. Strings use a 24-byte layout: the text
 * sits inline or behind a heap pointer, with the size at offset 16 and the capacity at 20. Vectors
 * are three pointers (first, last, end), and the app map is a tree with a sentinel head node.
 * Memory is split into bands: blocks of 4096 bytes or more are over-allocated and aligned, so each
 * free call must pass the same byte size as the matching allocation. The rest tracks module load
 * and unload through shared progress flags, a domain count, a reference-counted lock held in a
 * GCHandle, and exit-callback lists whose bounds are stored as encoded pointers.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using AppListInfo = libts.service.ios._AppListInfo;
using BackupEditorContext = libts.service.ios.BackupEditorContext;
using CColumn = libts.core.CColumn;
using IOFilesInfo = libts.service.ios.IOFilesInfo;
using ListFiles = libts.service.ios.ListFiles;
using TSGuard = libts.core.TSGuard;
using TSGuardLock = libts.core.TSGuardLock;

internal unsafe partial class ModuleFunctions
{
	/// <summary>
	/// Native initialization progress. ResetNativeProgress sets it back to NotStarted.
	/// FixedAddressValueType keeps this static value type at one address for its lifetime, which
	/// matters because native code and the pointer helpers can refer to it directly.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress nativeProgress;

	/// <summary>
	/// DomainUnloadHandler claims this with Interlocked.Exchange, so the unload work runs at most
	/// once even if the handler is raised again. ResetUninitializing puts it back to 0 so a later
	/// unload can run.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitializing;

	/// <summary>
	/// Returned to NotStarted by ResetVtableProgress, like the other progress fields in this group.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress vtableProgress;

	/// <summary>
	/// DomainUnloadHandler does nothing while this is 0, so an unload event that arrives before
	/// initialization finishes cannot run exit callbacks or lower the domain count.
	/// ResetDomainInitialized clears it.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	/// <summary>
	/// Per-process initialization progress, reset to NotStarted by ResetPerProcessProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perProcessProgress;

	/// <summary>
	/// Cleared by ResetIsDefaultDomain. GetDefaultDomainFlag reports a different flag,
	/// enteredDefaultDomain, not this one.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isDefaultDomain;

	/// <summary>
	/// Per-domain initialization progress, reset to NotStarted by ResetPerDomainProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress perDomainProgress;

	/// <summary>
	/// Encoded pointer one slot past the last registered per-domain exit function.
	/// _initatexit_app_domain sets it equal to the begin pointer, which means the list is empty.
	/// _atexit_helper decodes it, appends to it and re-encodes it.
	/// </summary>
	[FixedAddressValueType]
	internal static void** __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the object used as the module lock. Null means no lock exists;
	/// IsLockInitialized and TryEnterLock test for that case. SetLockObject nulls it before storing
	/// a new target.
	/// </summary>
	[FixedAddressValueType]
	internal static void* lockHandle;

	/// <summary>
	/// Number of InitializeLock calls not yet matched by UninitializeLock. AddLockRef resets it to
	/// 0 whenever it creates a new lock object, and ReleaseLockRef frees the handle when the count
	/// drops back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the per-domain exit list in 4-byte slots, not bytes. It starts at 32 for the
	/// 128-byte block and grows in _atexit_helper; the "size - 1 &lt; used slots" test there
	/// decides when to reallocate.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Encoded start of the per-domain exit list. It is always written through EncodePointer and
	/// read back through DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static void** __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer. _atexit_helper decodes both list bounds before it measures or
	/// extends the list, because the stored values are not usable addresses until decoded.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	public static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Every write of an exit-list bound in this class goes through this call, so a stored bound is
	/// never a plain address.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// ThisCall imports pass their first pointer argument as the instance pointer of a native
	/// member function. That holds for every ThisCall declaration below: the locale info, column,
	/// guard and guard-lock calls.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern _Cvtvec* LocinfoGetCvt(std._Locinfo* p0, _Cvtvec* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* LocinfoDays(std._Locinfo* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* LocinfoMonths(std._Locinfo* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ushort* LocinfoWideDays(std._Locinfo* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ushort* LocinfoWideMonths(std._Locinfo* p0);

	/// <summary>
	/// Runs the native destructor of a 48-byte CColumn in place and does not free its memory.
	/// ColumnScalarDelete adds the free step only when bit 0 of its flags is set.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ColumnNativeDestroy(CColumn* column);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern CColumn* ColumnNativeCopy(CColumn* target, CColumn* source);

	/// <summary>
	/// Failure path for the aligned-block helpers. It is reached when AllocateBytes returns null
	/// for a padded block, or when the stored block address before an aligned pointer is out of the
	/// expected range.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	/// <summary>
	/// Counts UTF-16 units before the terminator. WideStrDup and WCharTraitsLength depend on that
	/// count not including the terminator.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint wcslen(char* text);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	/// <summary>
	/// Raises a native C++ exception from an object pointer and its throw description. The other
	/// __Cxx imports register, filter, detect rethrow and unregister such exception objects.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxDetectRethrow(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint strlen(sbyte* text);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrDestroy(void* exceptionPtr);

	/// <summary>
	/// Sized delete. Each scalar-delete helper passes the exact object size it frees: 48 for a
	/// column, 40 for a progress callback, 28 for an app entry, 24 for either string type and 12
	/// for an Int64 vector.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void delete(void* block, uint size);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void RaiseStdError(sbyte* message);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ThrowBadAlloc();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __ExceptionPtrCopy(void* target, void* source);

	/// <summary>
	/// Plain allocation used by AllocateBytes. It serves small requests directly, and the padded
	/// block behind an aligned request.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* @new(uint size);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* memcpy(void* destination, void* source, uint count);

	/// <summary>
	/// Zero-filled allocation. WideStrDup and MaybeDupString use it and treat a null result as out
	/// of memory.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* calloc(uint count, uint size);

	[DllImport("libtsnative", EntryPoint = "_Mbrtowc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int _Mbrtowc(char* p0, sbyte* p1, uint p2, _Mbstatet* p3, _Cvtvec* p4);

	/// <summary>
	/// Declared without DllImport, so it binds through the unmanaged method implementation flag
	/// rather than through the libtsnative library.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* p0, uint p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_destroy(__std_exception_data* data);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern double atof(sbyte* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* memset(void* destination, int value, uint count);

	/// <summary>
	/// LocalTime forwards to this. It takes a pointer to a 64-bit time value and returns a pointer
	/// to a tm structure.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern tm* _localtime64(long* time);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CloseHandle(void* p0);

	/// <summary>
	/// The managed name atoll is bound to the _atoi64 export. Both parse a signed 64-bit integer
	/// from a narrow string.
	/// </summary>
	[DllImport("libtsnative", EntryPoint = "_atoi64", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern long atoll(sbyte* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int SetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern std.String* WideToNarrow(std.String* p0, std.WString* p1, uint p2);

	[DllImport("libtsnative", EntryPoint = "GetProcessHeap", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* GetProcessHeap();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* HeapAlloc(void* p0, uint p1, uint p2);

	[DllImport("libtsnative", EntryPoint = "lstrcpyA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* lstrcpyA(sbyte* p0, sbyte* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int HeapFree(void* p0, uint p1, void* p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* memmove(void* destination, void* source, uint count);

	/// <summary>
	/// The first argument receives a native handle, which the Close, Commit, SetOption and AddFile
	/// calls of the same prefix take as their first argument. Each call returns a uint status.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint WhatsAppBackupOpen(void** p0, char* p1, int p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint WhatsAppBackupClose(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint WhatsAppBackupCommit(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint WhatsAppBackupSetOption(void* p0, int p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint WhatsAppBackupAddFile(void* p0, sbyte* p1, sbyte* p2, char* p3, libts.service.ios._WhatsAppBackupFileType p4);

	/// <summary>
	/// Same handle pattern as above, with a typed BackupEditorContext written through the first
	/// argument and consumed by BackupEditorRelease, BackupEditorCommit and BackupEditorAddFile.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint BackupEditorOpen(BackupEditorContext** p0, char* p1, int p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void BackupEditorRelease(BackupEditorContext* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint BackupEditorCommit(BackupEditorContext* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint BackupEditorAddFile(BackupEditorContext* p0, sbyte* p1, sbyte* p2, char* p3, libts.service.ios._BackupFileType p4);

	/// <summary>
	/// Open takes a path and Create takes none; both write a handle that the AppdataBackupClose,
	/// SetOption and AddFile calls take as their first argument.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint AppdataBackupOpen(void** p0, char* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint AppdataBackupCreate(void** p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint AppdataBackupClose(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint AppdataBackupSetOption(void* p0, int p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint AppdataBackupAddFile(void* p0, sbyte* p1, sbyte* p2, char* p3, libts.service.ios._AppdataBackupFileType p4);

	/// <summary>
	/// Builds a lock in memory the caller owns. Within this class such a lock lives at offset 12 of
	/// a callback object: BookProgressCallbackDestroy destroys one there, and
	/// AddMediaItemCallbackSignal locks one there.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern TSGuardLock* GuardLockConstruct(TSGuardLock* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GuardLockDestroy(TSGuardLock* guardLock);

	/// <summary>
	/// Builds a guard bound to the lock passed as the second argument. GuardDestroy releases it.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern TSGuard* GuardConstruct(TSGuard* p0, TSGuardLock* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GuardDestroy(TSGuard* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* malloc(uint p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void free(void* p0);

	/// <summary>
	/// Like DeleteArray, declared without DllImport and bound through the unmanaged method
	/// implementation flag.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* NewArray(uint p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* strcpy(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// strstr forwards here. It returns a pointer into text at the first match of pattern.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* NativeStrStr(sbyte* text, sbyte* pattern);

	/// <summary>
	/// Must be paired with GuardLockRelease on the same lock. AddMediaItemCallbackSignal brackets a
	/// single field write between the two calls.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GuardLockAcquire(TSGuardLock* guardLock);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GuardLockRelease(TSGuardLock* guardLock);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int atoi(sbyte* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int strcmp(sbyte* p0, sbyte* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int heif2jpg(char* p0, char* p1, int p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int FreeLibrary(HINSTANCE__* p0);

	/// <summary>
	/// EntryPoint names the wide-character export explicitly, so the path argument is UTF-16.
	/// </summary>
	[DllImport("libtsnative", EntryPoint = "LoadLibraryW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern HINSTANCE__* LoadLibraryW(char* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void NativeTrace(sbyte* p0);

	[DllImport("libtsnative", EntryPoint = "GetModuleFileNameW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetFileVersionInfoA(sbyte* p0, uint p1, uint p2, void* p3);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void GetNativeSystemInfo(_SYSTEM_INFO* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int strncmp(sbyte* p0, sbyte* p1, uint p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int _access(sbyte* p0, int p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int VerQueryValueA(void* p0, sbyte* p1, void** p2, uint* p3);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetEnvironmentVariableA(sbyte* p0, sbyte* p1, uint p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetFileVersionInfoSizeA(sbyte* p0, uint* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int ConvertMedia(char* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int ProbeMedia(char* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int stopconver();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int CurCMDinit(char* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int audio2m4r(sbyte* p0, sbyte* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int getcurprocess();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int HEVC2H264(sbyte* p0, sbyte* p1, double p2);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern ulong Info_GetDuration(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* Info_GetMetaData(void* p0, sbyte* p1);

	/// <summary>
	/// Returns an opaque handle. Info_Open, Info_GetDuration, Info_GetMetaData, Info_GetVideoName,
	/// Info_Close and Info_Release all take it as their first argument.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* Info_Create(uint p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint Info_Close(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte* Info_GetVideoName(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint Info_Open(void* p0, sbyte* p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Info_Release(void* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int StrToIntA(sbyte* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

	/// <summary>
	/// Returns a native factory pointer. ReleaseSystemFactory takes no argument, so it releases
	/// whatever this call handed out.
	/// </summary>
	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern libts.service.ios.TSSystemFactory* GetSystemFactory();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int QueryPath(char* p0, uint p1);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ReleaseSystemFactory();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Declared without DllImport, like NewArray and DeleteArray.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* _getFiberPtrId();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[DllImport("libtsnative", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// The count is in UTF-16 units and is doubled into bytes for memcpy, so 5 characters copy 10
	/// bytes. The ranges must not overlap; wmemmove is the overlapping form.
	/// </summary>
	internal static char* wmemcpy(char* _S1, char* _S2, uint _N)
	{
		return (char*)memcpy(_S1, _S2, _N * 2u);
	}

	/// <summary>
	/// Placement form: the size is ignored and the target address is returned unchanged. Every
	/// Construct* helper here uses it to build a value inside storage a container already owns.
	/// </summary>
	internal static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	internal static void ExceptionPtrDestroy(std.exception_ptr* self)
	{
		__ExceptionPtrDestroy(self);
	}

	/// <summary>
	/// Copies through the native helper and returns self, so assignments can be chained like the
	/// C++ operator.
	/// </summary>
	[SpecialName]
	internal static std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(self, _Rhs);
		return self;
	}

	internal static int MaxInt()
	{
		return int.MaxValue;
	}

	/// <summary>
	/// sbyte elements are one byte each, so the count is already the byte count. Use CharTraitsMove
	/// instead when the ranges can overlap.
	/// </summary>
	internal static sbyte* CharTraitsCopy(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)memcpy(_First1, _First2, _Count);
	}

	internal static void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	/// <summary>
	/// The containers here keep no list of live iterators, so orphaning does nothing. Every
	/// *OrphanAll and the orphan step of every Tidy route to this empty body.
	/// </summary>
	internal static void ContainerOrphanAll(std._Container_base0* self)
	{
	}

	/// <summary>
	/// Clears the 4-byte proxy pointer at offset 0. The second argument is ignored.
	/// </summary>
	[SpecialName]
	internal static std._Container_base12* ContainerBase12Init(std._Container_base12* self, std._Container_base12* unused)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Both pointer fields are zeroed first, so IteratorAssign starts from a detached iterator
	/// rather than from whatever bytes were in the memory.
	/// </summary>
	[SpecialName]
	internal static std._Iterator_base12* IteratorBase12Copy(std._Iterator_base12* self, std._Iterator_base12* _Right)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		IteratorAssign(self, _Right);
		return self;
	}

	/// <summary>
	/// A null parent leaves the iterator untouched. Otherwise the parent's first word, its proxy
	/// pointer, is copied into the iterator's first word.
	/// </summary>
	internal static void IteratorAdopt(std._Iterator_base12* self, std._Container_base12* _Parent)
	{
		if (_Parent == null)
		{
			return;
		}
		*(std._Container_proxy**)self = *(std._Container_proxy**)_Parent;
	}

	internal static uint IdentityCount(uint _Count)
	{
		return _Count;
	}

	/// <summary>
	/// Used for blocks under 4096 bytes and for the padded block behind an aligned allocation.
	/// </summary>
	internal static void* AllocateBytes(uint _Bytes)
	{
		return @new(_Bytes);
	}

	/// <summary>
	/// Reverses AllocateManuallyVectorAligned. The size grows back by the 35 padding bytes, and the
	/// pointer is replaced by the real block address stored in the 4 bytes just before it. Example:
	/// an aligned pointer 1024 with 1000 stored at 1020 gives a gap of 24 and yields block 1000.
	/// </summary>
	internal static void AdjustManuallyVectorAligned(void** _Ptr, uint* _Bytes)
	{
		*_Bytes = *_Bytes + 35;
		uint* block = (uint*)*_Ptr;
		// The real block address is the word just before the aligned pointer.
		uint container = block[-1];
		uint offset = (uint)*_Ptr - container;
		// Rounding block+35 down to a multiple of 32 always leaves a gap of 4 to 35 bytes, so any
		// other value means the pointer did not come from the aligned allocator.
		if (offset < 4 || offset > 35)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		*_Ptr = (void*)container;
	}

	internal static void RuntimeErrorDestroy(std.runtime_error* self)
	{
		ExceptionDestroy((std.exception*)self);
	}

	internal static void BadCastDestroy(std.bad_cast* self)
	{
		ExceptionDestroy((std.exception*)self);
	}

	internal static void SystemErrorBaseDestroy(std._System_error* self)
	{
		RuntimeErrorDestroy((std.runtime_error*)self);
	}

	internal static void SystemErrorDestroy(std.system_error* self)
	{
		SystemErrorBaseDestroy((std._System_error*)self);
	}

	/// <summary>
	/// Each exception destructor here forwards one step to its base: failure to system_error, to
	/// _System_error, to runtime_error, and on to ExceptionDestroy. No level does work of its own.
	/// </summary>
	internal static void IosFailureDestroy(std.ios_base.failure* self)
	{
		SystemErrorDestroy((std.system_error*)self);
	}

	/// <summary>
	/// Copies the terminator as well: "ab" gives a count of 3 and 6 zero-filled bytes from calloc,
	/// with all 3 units written. A null allocation throws through ThrowBadAlloc instead of
	/// returning.
	/// </summary>
	internal static char* WideStrDup(char* _Ptr)
	{
		uint count = wcslen(_Ptr) + 1;
		char* copy = (char*)calloc(count, 2u);
		if (copy == null)
		{
			ThrowBadAlloc();
		}
		wmemcpy(copy, _Ptr, count);
		return copy;
	}

	[SpecialName]
	internal static std.oc* OcConstruct(std.oc* self, std.oc* unused)
	{
		return self;
	}

	/// <summary>
	/// Column elements are 48 bytes, so the byte distance from first to last is divided by 48.
	/// Pointers 144 bytes apart mean 3 elements.
	/// </summary>
	internal static uint ColumnVectorSize(std.ColumnVector* self)
	{
		return (uint)(((byte*)*ColumnVectorLastRefConst((std.ColumnVectorBase*)self) - (byte*)*ColumnVectorFirstRefConst((std.ColumnVectorBase*)self)) / 48);
	}

	/// <summary>
	/// All release work happens in ColumnVectorTidy, which also leaves all three pointers null.
	/// </summary>
	internal static void ColumnVectorDestroy(std.ColumnVector* self)
	{
		ColumnVectorTidy(self);
	}

	/// <summary>
	/// Both string destruction chains end in an empty _Bxty destructor, so none of these wrappers
	/// frees a heap buffer.
	/// </summary>
	internal static void WStringDestroy(std.WStringBase* self)
	{
		WStringPairDestroy((std.WStringPair*)self);
	}

	internal static void StringDestroy(std.StringBase* self)
	{
		StringPairDestroy((std.StringPair*)self);
	}

	internal static void WStringPairDestroy(std.WStringPair* self)
	{
		WStringValDestroy((std.WStringVal*)self);
	}

	internal static void StringPairDestroy(std.StringPair* self)
	{
		StringValDestroy((std.StringVal*)self);
	}

	internal static void WStringValDestroy(std.WStringVal* self)
	{
		WStringBxtyDestroy((std.WStringVal._Bxty*)self);
	}

	internal static void StringValDestroy(std.StringVal* self)
	{
		StringBxtyDestroy((std.StringVal._Bxty*)self);
	}

	/// <summary>
	/// Every vector type here stores three 4-byte pointers: first element at offset 0, one past the
	/// last element at 4, and end of capacity at 8. The Const and non-const accessors give the same
	/// addresses.
	/// </summary>
	internal static CColumn** ColumnVectorLastRefConst(std.ColumnVectorBase* self)
	{
		return (CColumn**)((byte*)ColumnVectorDataConst(self) + 4);
	}

	internal static CColumn** ColumnVectorLastRef(std.ColumnVectorBase* self)
	{
		return (CColumn**)((byte*)ColumnVectorData(self) + 4);
	}

	internal static CColumn** ColumnVectorFirstRefConst(std.ColumnVectorBase* self)
	{
		return (CColumn**)ColumnVectorDataConst(self);
	}

	internal static CColumn** ColumnVectorFirstRef(std.ColumnVectorBase* self)
	{
		return (CColumn**)ColumnVectorData(self);
	}

	/// <summary>
	/// The empty allocator, the pair and the value share one address, so these accessors are plain
	/// casts that return self.
	/// </summary>
	internal static std.ColumnVectorVal* ColumnVectorData(std.ColumnVectorBase* self)
	{
		return ColumnVectorPairData((std.ColumnVectorPair*)self);
	}

	internal static std.ColumnAllocator* ColumnVectorAllocConst(std.ColumnVectorBase* self)
	{
		return ColumnVectorPairAllocConst((std.ColumnVectorPair*)self);
	}

	internal static std.ColumnAllocator* ColumnVectorAlloc(std.ColumnVectorBase* self)
	{
		return ColumnVectorPairAlloc((std.ColumnVectorPair*)self);
	}

	/// <summary>
	/// Elements are destroyed and the buffer freed before the pointers are nulled, because the
	/// capacity is computed from end minus first. Nulling afterwards makes a second Tidy, or a Tidy
	/// on an empty vector, a no-op.
	/// </summary>
	internal static void ColumnVectorTidy(std.ColumnVector* self)
	{
		ColumnVectorOrphanAll((std.ColumnVectorBase*)self);
		if (*ColumnVectorFirstRef((std.ColumnVectorBase*)self) != null)
		{
			ColumnVectorDestroyRange(self, *ColumnVectorFirstRef((std.ColumnVectorBase*)self), *ColumnVectorLastRef((std.ColumnVectorBase*)self));
			// The count passed on equals the one given to ColumnAllocate, so DeallocateMemory
			// receives the same byte size and chooses the same band.
			ColumnDeallocate(ColumnVectorAlloc((std.ColumnVectorBase*)self), *ColumnVectorFirstRef((std.ColumnVectorBase*)self), ColumnVectorCapacity(self));
			*ColumnVectorFirstRef((std.ColumnVectorBase*)self) = null;
			*ColumnVectorLastRef((std.ColumnVectorBase*)self) = null;
			*ColumnVectorEndRef((std.ColumnVectorBase*)self) = null;
		}
	}

	internal static void WStringBxtyDestroy(std.WStringVal._Bxty* self)
	{
	}

	/// <summary>
	/// A capacity of 8 or more at offset 20 means the first 4 bytes hold a heap pointer. Otherwise
	/// up to 7 units plus the terminator sit inline in the 16-byte buffer at offset 0.
	/// </summary>
	internal static char* WStringPtrConst(std.WStringVal* self)
	{
		char* result = (char*)self;
		if (WStringIsLarge(self))
		{
			result = UnfancyWChar(*(char**)self);
		}
		return result;
	}

	internal static std.WStringVal* WStringValConst(std.WStringBase* self)
	{
		return WStringPairValConst((std.WStringPair*)self);
	}

	internal static void StringBxtyDestroy(std.StringVal._Bxty* self)
	{
	}

	/// <summary>
	/// A capacity of 16 or more means heap storage. Below that, up to 15 bytes plus the terminator
	/// fit in the inline 16-byte buffer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool StringIsLarge(std.StringVal* self)
	{
		return 16u <= *(uint*)((byte*)self + 20);
	}

	/// <summary>
	/// Returns the inline buffer or the heap pointer, depending on StringIsLarge, so callers get
	/// the text without knowing which layout is in use.
	/// </summary>
	internal static sbyte* StringPtrConst(std.StringVal* self)
	{
		sbyte* result = (sbyte*)self;
		if (StringIsLarge(self))
		{
			result = UnfancyChar(*(sbyte**)self);
		}
		return result;
	}

	/// <summary>
	/// The character allocators carry no state, so copying one just returns self.
	/// </summary>
	internal static std.CharAllocator* CharAllocatorCopy(std.CharAllocator* self, std.CharAllocator* _Al)
	{
		return self;
	}

	internal static std.StringVal* StringValConst(std.StringBase* self)
	{
		return StringPairValConst((std.StringPair*)self);
	}

	internal static std.StringVal* StringVal(std.StringBase* self)
	{
		return StringPairVal((std.StringPair*)self);
	}

	internal static std.CharAllocator* StringAllocConst(std.StringBase* self)
	{
		return StringPairAllocConst((std.StringPair*)self);
	}

	internal static std.CharAllocator* StringAlloc(std.StringBase* self)
	{
		return StringPairAlloc((std.StringPair*)self);
	}

	internal static void StringOrphanAll(std.StringBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)StringVal(self));
	}

	/// <summary>
	/// On a tie, _Left is returned, because the right side wins only when it is strictly greater.
	/// </summary>
	internal static uint* MaxRef(uint* _Left, uint* _Right)
	{
		return (*_Left < *_Right) ? _Right : _Left;
	}

	/// <summary>
	/// One-byte elements make the count a byte count. AllocateMemory then picks the band, and 4096
	/// or more goes through the aligned path.
	/// </summary>
	internal static sbyte* CharAllocate(std.CharAllocator* self, uint _Count)
	{
		return (sbyte*)AllocateMemory(IdentityCount(_Count));
	}

	internal static void CharDeallocate(std.CharAllocator* self, sbyte* _Ptr, uint _Count)
	{
		// Size passed to DeallocateMemory must match what was allocated, because large blocks carry
		// alignment padding that is found from the size.
		DeallocateMemory(_Ptr, _Count);
	}

	internal static char* WCharTraitsCopy(char* _First1, char* _First2, uint _Count)
	{
		return wmemcpy(_First1, _First2, _Count);
	}

	internal static std.ColumnVectorVal* ColumnVectorPairData(std.ColumnVectorPair* self)
	{
		return (std.ColumnVectorVal*)self;
	}

	internal static std.ColumnAllocator* ColumnVectorPairAllocConst(std.ColumnVectorPair* self)
	{
		return (std.ColumnAllocator*)self;
	}

	internal static std.ColumnAllocator* ColumnVectorPairAlloc(std.ColumnVectorPair* self)
	{
		return (std.ColumnAllocator*)self;
	}

	/// <summary>
	/// The end-of-capacity pointer sits at offset 8 of the three-pointer vector layout.
	/// </summary>
	internal static CColumn** ColumnVectorEndRefConst(std.ColumnVectorBase* self)
	{
		return (CColumn**)((byte*)ColumnVectorDataConst(self) + 8);
	}

	internal static CColumn** ColumnVectorEndRef(std.ColumnVectorBase* self)
	{
		return (CColumn**)((byte*)ColumnVectorData(self) + 8);
	}

	internal static std.ColumnVectorVal* ColumnVectorDataConst(std.ColumnVectorBase* self)
	{
		return ColumnVectorPairDataConst((std.ColumnVectorPair*)self);
	}

	internal static void ColumnVectorOrphanAll(std.ColumnVectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)ColumnVectorData(self));
	}

	internal static void ColumnVectorDestroyRange(std.ColumnVector* self, CColumn* _First, CColumn* _Last)
	{
		DestroyColumnRange(_First, _Last, ColumnVectorAlloc((std.ColumnVectorBase*)self));
	}

	/// <summary>
	/// The capacity is end minus first in 48-byte units. CalculateGrowth and Tidy depend on this
	/// value matching the count used at allocation.
	/// </summary>
	internal static uint ColumnVectorCapacity(std.ColumnVector* self)
	{
		return (uint)(((byte*)*ColumnVectorEndRefConst((std.ColumnVectorBase*)self) - (byte*)*ColumnVectorFirstRefConst((std.ColumnVectorBase*)self)) / 48);
	}

	/// <summary>
	/// count × 48 mirrors ColumnByteSize, so 3 columns free 144 bytes, the same size that was
	/// allocated.
	/// </summary>
	internal static void ColumnDeallocate(std.ColumnAllocator* self, CColumn* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 48u);
	}

	internal static std.WStringVal* WStringPairValConst(std.WStringPair* self)
	{
		return (std.WStringVal*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool WStringIsLarge(std.WStringVal* self)
	{
		// The threshold is 8 rather than 16 because each unit takes two bytes of the 16-byte
		// inline buffer.
		return 8u <= *(uint*)((byte*)self + 20);
	}

	internal static std.WCharAllocator* WCharAllocatorCopy(std.WCharAllocator* self, std.WCharAllocator* _Al)
	{
		return self;
	}

	internal static std.WStringVal* WStringVal(std.WStringBase* self)
	{
		return WStringPairVal((std.WStringPair*)self);
	}

	internal static std.WCharAllocator* WStringAllocConst(std.WStringBase* self)
	{
		return WStringPairAllocConst((std.WStringPair*)self);
	}

	internal static std.WCharAllocator* WStringAlloc(std.WStringBase* self)
	{
		return WStringPairAlloc((std.WStringPair*)self);
	}

	internal static void WStringOrphanAll(std.WStringBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)WStringVal(self));
	}

	internal static std.StringVal* StringPairValConst(std.StringPair* self)
	{
		return (std.StringVal*)self;
	}

	internal static std.StringVal* StringPairVal(std.StringPair* self)
	{
		return (std.StringVal*)self;
	}

	internal static std.CharAllocator* StringPairAllocConst(std.StringPair* self)
	{
		return (std.CharAllocator*)self;
	}

	internal static std.CharAllocator* StringPairAlloc(std.StringPair* self)
	{
		return (std.CharAllocator*)self;
	}

	/// <summary>
	/// The byte size of a one-byte element can never exceed the uint range, so the full range is
	/// reported.
	/// </summary>
	internal static uint CharMaxSize(std.CharAllocator* unused)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// The count is doubled into bytes to match WCharAllocate, for example 10 units give 20 bytes.
	/// </summary>
	internal static void WCharDeallocate(std.WCharAllocator* self, char* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 2u);
	}

	internal static void WCharTraitsAssign(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal static std.ColumnVectorVal* ColumnVectorPairDataConst(std.ColumnVectorPair* self)
	{
		return (std.ColumnVectorVal*)self;
	}

	internal static std.WStringVal* WStringPairVal(std.WStringPair* self)
	{
		return (std.WStringVal*)self;
	}

	internal static std.WCharAllocator* WStringPairAllocConst(std.WStringPair* self)
	{
		return (std.WCharAllocator*)self;
	}

	internal static std.WCharAllocator* WStringPairAlloc(std.WStringPair* self)
	{
		return (std.WCharAllocator*)self;
	}

	/// <summary>
	/// WCharByteSize saturates instead of wrapping, so an oversized count cannot turn into a small
	/// byte request.
	/// </summary>
	internal static char* WCharAllocate(std.WCharAllocator* self, uint _Count)
	{
		return (char*)AllocateMemory(WCharByteSize(_Count));
	}

	internal static uint WCharMaxSize(std.WCharAllocator* unused)
	{
		// Largest count whose byte size (count * 2) still fits in an unsigned 32-bit length.
		return 2147483647u;
	}

	/// <summary>
	/// On a tie, _Left is returned, because _Right wins only when it is strictly smaller.
	/// </summary>
	internal static uint* MinRef(uint* _Left, uint* _Right)
	{
		return (*_Right < *_Left) ? _Right : _Left;
	}

	internal static CColumn* UnfancyColumn(CColumn* _Ptr)
	{
		return _Ptr;
	}

	internal static sbyte* UnfancyChar(sbyte* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// The allocator is stateless, so only the tidy initialization reached through
	/// StringPairInitWithAlloc sets up the string.
	/// </summary>
	internal static std.StringBase* StringConstructWithAlloc(std.StringBase* self, std.CharAllocator* _Al)
	{
		StringPairInitWithAlloc((std.StringPair*)self, default(std._One_then_variadic_args_t), ForwardCharAllocator(_Al));
		return self;
	}

	internal static char* UnfancyWChar(char* _Ptr)
	{
		return _Ptr;
	}

	internal static char** AddressOfWChar(char** _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Raw pointers need no destruction, so the body is empty.
	/// </summary>
	internal static void WCharPtrDestroy(std.WCharAllocator* unused, char** _Ptr)
	{
	}

	internal static std.WStringBase* WStringConstructWithAlloc(std.WStringBase* self, std.WCharAllocator* _Al)
	{
		WStringPairInitWithAlloc((std.WStringPair*)self, default(std._One_then_variadic_args_t), ForwardWCharAllocator(_Al));
		return self;
	}

	internal static sbyte** AddressOfChar(sbyte** _Val)
	{
		return _Val;
	}

	internal static void CharPtrDestroy(std.CharAllocator* unused, sbyte** _Ptr)
	{
	}

	internal static void CharPtrConstruct(std.CharAllocator* unused, sbyte** _Ptr, sbyte** source)
	{
		*(sbyte**)@new(4u, _Ptr) = *ForwardCharPtr(source);
	}

	internal static void* AllocateMemory(uint _Bytes)
	{
		if (_Bytes >= 4096u)
		{
			return AllocateManuallyVectorAligned(_Bytes);
		}
		if (_Bytes != 0u)
		{
			return AllocateBytes(_Bytes);
		}
		return null;
	}

	internal static void WCharPtrConstruct(std.WCharAllocator* unused, char** _Ptr, char** source)
	{
		*(char**)@new(4u, _Ptr) = *ForwardWCharPtr(source);
	}

	/// <summary>
	/// Counts above 2147483647 would wrap when doubled, for example 2147483648 × 2 gives 0. They
	/// are replaced with uint.MaxValue so the request stays huge instead of becoming tiny.
	/// </summary>
	internal static uint WCharByteSize(uint _Count)
	{
		uint byteCount = _Count * 2u;
		if (2147483647u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		return byteCount;
	}

	/// <summary>
	/// Zeroes first, last and end, leaving a valid empty vector that Tidy treats as a no-op.
	/// </summary>
	internal static std.ColumnVectorVal* ColumnVectorValClear(std.ColumnVectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static CColumn* ColumnAllocate(std.ColumnAllocator* self, uint _Count)
	{
		return (CColumn*)AllocateMemory(ColumnByteSize(_Count));
	}

	internal static std.ColumnAllocator* ColumnAllocatorCopy(std.ColumnAllocator* self, std.ColumnAllocator* _Al)
	{
		return self;
	}

	/// <summary>
	/// 89478485 is the largest count whose size in 48-byte elements fits in a uint: 89478485 × 48 =
	/// 4294967280.
	/// </summary>
	internal static uint ColumnMaxSize(std.ColumnAllocator* unused)
	{
		return 89478485u;
	}

	/// <summary>
	/// Returns false for zero without allocating and leaves all three pointers null. Asking for
	/// more than the maximum element count throws through VectorLengthError before any
	/// allocation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ColumnVectorBuy(std.ColumnVector* self, uint _Newcapacity)
	{
		*ColumnVectorFirstRef((std.ColumnVectorBase*)self) = null;
		*ColumnVectorLastRef((std.ColumnVectorBase*)self) = null;
		*ColumnVectorEndRef((std.ColumnVectorBase*)self) = null;
		if (_Newcapacity == 0u)
		{
			return false;
		}
		if (_Newcapacity > ColumnVectorMaxSize(self))
		{
			VectorLengthError();
		}
		*ColumnVectorFirstRef((std.ColumnVectorBase*)self) = ColumnAllocate(ColumnVectorAlloc((std.ColumnVectorBase*)self), _Newcapacity);
		*ColumnVectorLastRef((std.ColumnVectorBase*)self) = *ColumnVectorFirstRef((std.ColumnVectorBase*)self);
		*ColumnVectorEndRef((std.ColumnVectorBase*)self) = (CColumn*)((byte*)*ColumnVectorFirstRef((std.ColumnVectorBase*)self) + (int)_Newcapacity * 48);
		// On success the vector is empty but holds capacity: last equals first and end is 48 ×
		// capacity bytes further, so a capacity of 4 puts end 192 bytes past first.
		return true;
	}

	internal static std.WStringVal._Bxty* WStringBxtyInit(std.WStringVal._Bxty* self)
	{
		return self;
	}

	internal static std.StringVal._Bxty* StringBxtyInit(std.StringVal._Bxty* self)
	{
		return self;
	}

	/// <summary>
	/// Copies strlen + 1 bytes one at a time, so the terminator comes along: "abc" gives 4 bytes.
	/// The two extra parameters are ignored, and a failed calloc throws through ThrowBadAlloc.
	/// </summary>
	internal static sbyte* MaybeDupString(sbyte* _Ptr, sbyte* unused1, _Cvtvec* unused2)
	{
		uint remaining = strlen(_Ptr) + 1u;
		sbyte* copy = (sbyte*)calloc(remaining, 1u);
		if (copy == null)
		{
			ThrowBadAlloc();
		}
		sbyte* target = copy;
		while (0u < remaining)
		{
			*target = *_Ptr;
			remaining--;
			target++;
			_Ptr++;
		}
		return copy;
	}

	internal static CColumn* UnfancyColumnConst(CColumn* _Ptr)
	{
		return _Ptr;
	}

	internal static std.CharAllocator* ForwardCharAllocator(std.CharAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The forwarded allocator is discarded because it carries no state. StringValTidyInit alone
	/// sets the string's initial state.
	/// </summary>
	internal static std.StringPair* StringPairInitWithAlloc(std.StringPair* self, std._One_then_variadic_args_t unused, std.CharAllocator* _Val1)
	{
		ForwardCharAllocator(_Val1);
		StringValTidyInit((std.StringVal*)self);
		return self;
	}

	internal static std.WCharAllocator* ForwardWCharAllocator(std.WCharAllocator* _Arg)
	{
		return _Arg;
	}

	internal static std.WStringPair* WStringPairInitWithAlloc(std.WStringPair* self, std._One_then_variadic_args_t unused, std.WCharAllocator* _Val1)
	{
		ForwardWCharAllocator(_Val1);
		WStringValTidyInit((std.WStringVal*)self);
		return self;
	}

	internal static sbyte** ForwardCharPtr(sbyte** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Adds 35 bytes: 31 for rounding up to a 32-byte boundary and 4 for the stored block address.
	/// Addresses are handled as 32-bit unsigned values, matching the 4-byte pointer fields used
	/// throughout.
	/// </summary>
	internal static void* AllocateManuallyVectorAligned(uint _Bytes)
	{
		uint blockSize = _Bytes + 35u;
		// If adding 35 wraps past uint.MaxValue, the sum comes out no larger than _Bytes. The
		// request is then forced to the maximum instead of a small wrapped size.
		if (blockSize <= _Bytes)
		{
			blockSize = uint.MaxValue;
		}
		uint block = (uint)AllocateBytes(blockSize);
		if (block == 0u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		// The mask clears the low five bits, rounding down to a multiple of 32. Block 1000 gives
		// 1035, then 1024, and 1000 is stored at 1020 for AdjustManuallyVectorAligned to find.
		void* aligned = (void*)((block + 35u) & 4294967264u);
		((uint*)aligned)[-1] = block;
		return aligned;
	}

	/// <summary>
	/// Steps through the range in 48-byte strides and destroys each column in place. Freeing the
	/// buffer is left to the caller, because the columns live inside vector storage.
	/// </summary>
	internal static void DestroyColumnRange(CColumn* _First, CColumn* _Last, std.ColumnAllocator* _Al, std.false_type unused)
	{
		while (_First != _Last)
		{
			DestroyColumn(_Al, UnfancyColumn(_First));
			_First = (CColumn*)((byte*)_First + 48);
		}
	}

	internal static char** ForwardWCharPtr(char** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Random-access distance: the byte gap between the two iterator targets divided by 48.
	/// </summary>
	internal static int ColumnDistance(CColumn** _First, CColumn** _Last)
	{
		return ColumnDistanceTagged(_First, _Last, default(std.random_access_iterator_tag));
	}

	internal static std.ColumnVectorBase* ColumnVectorValConstruct(std.ColumnVectorBase* self, std.ColumnAllocator* _Al)
	{
		ColumnVectorPairInitWithAlloc((std.ColumnVectorPair*)self, default(std._One_then_variadic_args_t), ForwardColumnAllocator(_Al));
		return self;
	}

	internal static CColumn* ColumnUninitializedMove(std.ColumnVector* self, CColumn* _First, CColumn* _Last, CColumn* _Dest)
	{
		return UninitializedMoveColumns(_First, _Last, _Dest, ColumnVectorAlloc((std.ColumnVectorBase*)self));
	}

	/// <summary>
	/// Saturates at uint.MaxValue once the count exceeds 89478485, for the same reason as
	/// WCharByteSize.
	/// </summary>
	internal static uint ColumnByteSize(uint _Count)
	{
		uint byteCount = _Count * 48u;
		if (89478485u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		return byteCount;
	}

	/// <summary>
	/// A flag value of 0 destroys the column without freeing it, because its memory belongs to the
	/// vector buffer.
	/// </summary>
	internal static void DestroyColumn(std.ColumnAllocator* unused, CColumn* _Ptr)
	{
		ColumnScalarDelete(_Ptr, 0u);
	}

	internal static std._Unused_parameter* UnusedParameterInit(std._Unused_parameter* self, std.true_type* unused)
	{
		return self;
	}

	/// <summary>
	/// Pointers 96 bytes apart give a distance of 2. The result is signed, so a reversed pair gives
	/// a negative count.
	/// </summary>
	internal static int ColumnDistanceTagged(CColumn** _First, CColumn** _Last, std.random_access_iterator_tag unused)
	{
		return (int)(((byte*)*_Last - (byte*)*_First) / 48);
	}

	internal static CColumn* GetUnwrappedColumn(CColumn* _Src, int unused)
	{
		return _Src;
	}

	internal static void SeekColumn(CColumn** _It, CColumn* _UIt)
	{
		*_It = _UIt;
	}

	internal static std.ColumnAllocator* ForwardColumnAllocator(std.ColumnAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Only the value clear matters here; the forwarded allocator is discarded.
	/// </summary>
	internal static std.ColumnVectorPair* ColumnVectorPairInitWithAlloc(std.ColumnVectorPair* self, std._One_then_variadic_args_t unused, std.ColumnAllocator* _Val1)
	{
		ForwardColumnAllocator(_Val1);
		ColumnVectorValClear((std.ColumnVectorVal*)self);
		return self;
	}

	/// <summary>
	/// Bit 0 of flags decides whether the 48-byte object is also freed with sized delete after its
	/// native destructor runs. Other bits are ignored, and self is returned either way.
	/// </summary>
	internal static void* ColumnScalarDelete(CColumn* self, uint flags)
	{
		ColumnNativeDestroy(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 48u);
		}
		return self;
	}

	/// <summary>
	/// Backout layout: first constructed element at 0, one past the last at 4, allocator at 8.
	/// Setting first equal to last commits the work, so a later ColumnBackoutDestroy sees an empty
	/// range. The returned pointer is the end of the constructed range.
	/// </summary>
	internal static CColumn* ColumnBackoutRelease(std.ColumnBackout* self)
	{
		*(CColumn**)self = *(CColumn**)((byte*)self + 4);
		return *(CColumn**)((byte*)self + 4);
	}

	/// <summary>
	/// Destroys only the elements built since ColumnBackoutInit and not yet committed by
	/// ColumnBackoutRelease, which undoes a partly finished copy.
	/// </summary>
	internal static void ColumnBackoutDestroy(std.ColumnBackout* self)
	{
		DestroyColumnRange(*(CColumn**)self, *(CColumn**)((byte*)self + 4), *(std.ColumnAllocator**)((byte*)self + 8));
	}

	/// <summary>
	/// The range starts empty at _Dest, and the allocator is kept for the later construct and
	/// destroy calls.
	/// </summary>
	internal static std.ColumnBackout* ColumnBackoutInit(std.ColumnBackout* self, CColumn* _Dest, std.ColumnAllocator* _Al_)
	{
		*(CColumn**)self = _Dest;
		*(CColumn**)((byte*)self + 4) = _Dest;
		*(std.ColumnAllocator**)((byte*)self + 8) = _Al_;
		return self;
	}

	/// <summary>
	/// Last advances by 48 only after the copy-construct returns, so if construction throws, the
	/// unfinished element stays outside the range that Destroy would clean up.
	/// </summary>
	internal static void ColumnBackoutEmplace(std.ColumnBackout* self, CColumn* value)
	{
		ConstructColumn(*(std.ColumnAllocator**)((byte*)self + 8), UnfancyColumn(*(CColumn**)((byte*)self + 4)), ForwardColumn(value));
		*(CColumn**)((byte*)self + 4) = (CColumn*)((byte*)*(CColumn**)((byte*)self + 4) + 48);
	}

	internal static CColumn* ForwardColumn(CColumn* _Arg)
	{
		return _Arg;
	}

	internal static void ConstructColumn(std.ColumnAllocator* unused, CColumn* _Ptr, CColumn* source)
	{
		ColumnNativeCopy((CColumn*)@new(48u, _Ptr), ForwardColumn(source));
	}

	/// <summary>
	/// The bookmark and contact begin, update and end handlers below have empty bodies, so calling
	/// any of them has no effect.
	/// </summary>
	internal static void BookmarkCallbackOnBegin(CBookmarkCallbackImpl* self, char* lpDeviceId)
	{
	}

	internal static void BookmarkCallbackOnUpdate(CBookmarkCallbackImpl* self, char* lpDeviceId)
	{
	}

	internal static void BookmarkCallbackOnEnd(CBookmarkCallbackImpl* self, char* lpDeviceId)
	{
	}

	internal static void ContactCallbackOnBegin(CContactCallbackImpl* self, char* lpDeviceId)
	{
	}

	internal static void ContactCallbackOnUpdate(CContactCallbackImpl* self, char* lpDeviceId)
	{
	}

	internal static void ContactCallbackOnEnd(CContactCallbackImpl* self, char* lpDeviceId)
	{
	}

	internal static tm* LocalTime(long* _Time)
	{
		return _localtime64(_Time);
	}

	/// <summary>
	/// A null string is compared as if it were empty. The result is the difference of the first
	/// differing bytes as signed values: ("abc","abd") gives -1, (null,"x") gives -120, and two
	/// nulls give 0.
	/// </summary>
	internal static int CompareStrings(sbyte* lpszLeft, sbyte* lpszRight)
	{
		int result = 0;
		if (lpszLeft == null)
		{
			if (lpszRight != null)
			{
				result = -*lpszRight;
			}
		}
		else if (lpszRight == null)
		{
			result = *lpszLeft;
		}
		else
		{
			// Stops at the first terminator or mismatch. Equal strings stop at their shared
			// terminator, giving 0 - 0 = 0.
			while (*lpszLeft != 0 && *lpszRight != 0 && *lpszLeft == *lpszRight)
			{
				lpszLeft++;
				lpszRight++;
			}
			result = *lpszLeft - *lpszRight;
		}
		return result;
	}

	/// <summary>
	/// A zero ch, a null source or an empty string returns null. The scan starts at the last
	/// character and moves backwards, so "a/b/c" with '/' returns a pointer to index 3.
	/// </summary>
	internal static sbyte* FindLastChar(sbyte* lpszSrc, sbyte ch)
	{
		sbyte* found = null;
		if (ch != 0 && lpszSrc != null)
		{
			int index = (int)strlen(lpszSrc);
			if (index > 0)
			{
				index--;
				while (index > 0 && ch != lpszSrc[index])
				{
					index--;
				}
				found = lpszSrc + index;
			}
		}
		return found;
	}

	/// <summary>
	/// A null pattern returns lpszLong unchanged. An empty pattern matches at the first character
	/// of a non-empty text. Candidate starts are tried left to right, so the first match wins:
	/// "Hello" with "LL" and ignoreCase returns a pointer to index 2.
	/// </summary>
	internal static sbyte* FindSubstring(sbyte* lpszLong, sbyte* lpszShort, [MarshalAs(UnmanagedType.U1)] bool ignoreCase)
	{
		sbyte* found = null;
		sbyte* start = lpszLong;
		if (lpszShort == null)
		{
			return lpszLong;
		}
		while (*start != 0)
		{
			sbyte* longCursor = start;
			sbyte* shortCursor = lpszShort;
			if (!ignoreCase)
			{
				while (*longCursor != 0 && *shortCursor != 0 && *longCursor == *shortCursor)
				{
					longCursor++;
					shortCursor++;
				}
			}
			else
			{
				// Case folding covers ASCII letters only: an upper-case text byte matches the same
				// letter 32 higher in the pattern, and the reverse. Every other byte must match
				// exactly.
				while (*longCursor != 0 && *shortCursor != 0 && (*longCursor == *shortCursor || (*longCursor >= 'A' && *longCursor <= 'Z' && *longCursor + 32 == *shortCursor) || (*longCursor >= 'a' && *longCursor <= 'z' && *longCursor - 32 == *shortCursor)))
				{
					longCursor++;
					shortCursor++;
				}
			}
			// A match means the pattern ran to its terminator. If the text ended first, the
			// pattern cursor is not at 0 and the next start is tried.
			if (*shortCursor == 0)
			{
				found = start;
				break;
			}
			start++;
		}
		return found;
	}

	/// <summary>
	/// Counts are doubled into bytes, as in wmemcpy, but memmove allows the ranges to overlap.
	/// </summary>
	internal static char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)memmove(_S1, _S2, _N * 2u);
	}

	internal static uint ConvertSize(uint _Len)
	{
		return _Len;
	}

	internal static char* WStringCStr(std.WString* self)
	{
		return WStringPtrConst(WStringValConst((std.WStringBase*)self));
	}

	/// <summary>
	/// Reads the length at offset 16. The capacity at offset 20 is a separate value.
	/// </summary>
	internal static uint StringSize(std.String* self)
	{
		return *(uint*)((byte*)StringValConst((std.StringBase*)self) + 16);
	}

	internal static sbyte* StringCStr(std.String* self)
	{
		return StringPtrConst(StringValConst((std.StringBase*)self));
	}

	internal static std.WStringBase* WStringDefaultConstruct(std.WStringBase* self)
	{
		WStringPairDefaultInit((std.WStringPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	/// <summary>
	/// Measures with wcslen, so _Ptr must be terminated, then defers to the counted overload.
	/// </summary>
	internal static std.WString* WStringAssign(std.WString* self, char* _Ptr)
	{
		return WStringAssign(self, _Ptr, ConvertSize(WCharTraitsLength(_Ptr)));
	}

	internal static char* WStringPtr(std.WStringVal* self)
	{
		char* result = (char*)self;
		if (WStringIsLarge(self))
		{
			result = UnfancyWChar(*(char**)self);
		}
		return result;
	}

	internal static char* WCharTraitsMove(char* _First1, char* _First2, uint _Count)
	{
		return wmemmove(_First1, _First2, _Count);
	}

	internal static uint WCharTraitsLength(char* _First)
	{
		return wcslen(_First);
	}

	internal static std.WStringPair* WStringPairDefaultInit(std.WStringPair* self, std._Zero_then_variadic_args_t unused)
	{
		WCharAllocatorInit((std.WCharAllocator*)self);
		WStringValTidyInit((std.WStringVal*)self);
		return self;
	}

	internal static std.WCharAllocator* WCharAllocatorInit(std.WCharAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// Destroys the guard lock at offset 12, then frees the 40-byte object only if bit 0 of flags
	/// is set.
	/// </summary>
	internal static void* BookProgressCallbackScalarDelete(TS.Implement.BookProgressCallback* self, uint flags)
	{
		BookProgressCallbackDestroy(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 40u);
		}
		return self;
	}

	internal static void BookProgressCallbackDestroy(TS.Implement.BookProgressCallback* self)
	{
		GuardLockDestroy((TSGuardLock*)((byte*)self + 12));
	}

	/// <summary>
	/// True only when the stored length at offset 16 is 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool WStringEmpty(std.WString* self)
	{
		return WStringSize(self) == 0u;
	}

	internal static uint WStringSize(std.WString* self)
	{
		return *(uint*)((byte*)WStringValConst((std.WStringBase*)self) + 16);
	}

	internal static void BookmarkImportOnProgress(CBookmarkImportCallbackImpl* self, char* lpDeviceId, uint dwError)
	{
	}

	internal static void BookmarkImportOnComplete(CBookmarkImportCallbackImpl* self, char* lpDeviceId, uint dwError)
	{
	}

	internal static void BookmarkDeleteOnProgress(CBookmarkDeleteCallbackImpl* self, char* lpDeviceId, uint dwError)
	{
	}

	internal static void BookmarkDeleteOnComplete(CBookmarkDeleteCallbackImpl* self, char* lpDeviceId, uint dwError)
	{
	}

	/// <summary>
	/// Reads the same offset-16 field as WStringSize, so the two always agree.
	/// </summary>
	internal static uint WStringLength(std.WString* self)
	{
		return *(uint*)((byte*)WStringValConst((std.WStringBase*)self) + 16);
	}

	internal static void ContactDeleteOnComplete(TS.Implement.CContactDeleteCallbackImpl* self, char* lpDeviceId, uint dwError)
	{
	}

	internal static std.StringBase* StringDefaultConstruct(std.StringBase* self)
	{
		StringPairDefaultInit((std.StringPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	internal static std.StringPair* StringPairDefaultInit(std.StringPair* self, std._Zero_then_variadic_args_t unused)
	{
		CharAllocatorInit((std.CharAllocator*)self);
		StringValTidyInit((std.StringVal*)self);
		return self;
	}

	internal static std.CharAllocator* CharAllocatorInit(std.CharAllocator* self)
	{
		return self;
	}

	internal static sbyte* strstr(sbyte* _String, sbyte* _SubString)
	{
		return NativeStrStr(_String, _SubString);
	}

	internal static uint CharTraitsLength(sbyte* _First)
	{
		return strlen(_First);
	}

	internal static sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		return (sbyte*)memmove(_First1, _First2, _Count);
	}

	internal static void IteratorAdoptNone(std._Iterator_base0* self, void* unused)
	{
	}

	/// <summary>
	/// Writes 1 when the device path is an app file or the local path is an index file, and 0
	/// otherwise. The index check is skipped when the app check already succeeds.
	/// </summary>
	internal static void DeviceBackupShouldBackupFile(DeviceBackupCallback* self, sbyte* deviceFileName, sbyte* localFileName, int* shouldBackupFile)
	{
		*shouldBackupFile = (DeviceBackupIsAppFile(self, deviceFileName) || DeviceBackupIsIndexFile(self, localFileName)) ? 1 : 0;
	}

	/// <summary>
	/// Entries are 64 bytes apart, with an identifier string pointer at offset 4 of each. A match
	/// against one of the eight identifier constants stores the entry in the slot with the same
	/// position as the comparison, slots 0 to 7 starting at offset 12. Unmatched entries are
	/// ignored, a later duplicate overwrites an earlier one, and slots with no match keep their
	/// previous value.
	/// </summary>
	internal static void DeviceBackupSetAppList(DeviceBackupCallback* self, AppListInfo* pApps, int iCount)
	{
		if (pApps != null && iCount > 0)
		{
			for (int i = 0; i < iCount; i++)
			{
				AppListInfo* app = (AppListInfo*)((byte*)pApps + i * 64);
				if (app == null)
				{
					continue;
				}
				sbyte* identifier = *(sbyte**)((byte*)app + 4);
				AppListInfo** slots = (AppListInfo**)((byte*)self + 12);
				if (0 == CompareStrings(APP_IDENTIFIER_WHATAPP, identifier))
				{
					slots[0] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_KIK, identifier))
				{
					slots[1] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_VIBER, identifier))
				{
					slots[2] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_TANGO, identifier))
				{
					slots[3] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_LINE, identifier))
				{
					slots[4] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_WECHAT, identifier))
				{
					slots[5] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_FACEBOOK, identifier))
				{
					slots[6] = app;
				}
				else if (0 == CompareStrings(APP_IDENTIFIER_WHATAPP_BUSINESS, identifier))
				{
					slots[7] = app;
				}
			}
		}
		else
		{
			// A null list or a non-positive count clears 40 bytes from offset 12 to 51, which
			// covers all eight slots.
			memset((byte*)self + 12, 0, 40u);
		}
	}

	/// <summary>
	/// The filter is a plain int at offset 8; no other field changes.
	/// </summary>
	internal static void DeviceBackupSetFilter(DeviceBackupCallback* self, int iFilter)
	{
		*(int*)((byte*)self + 8) = iFilter;
	}

	/// <summary>
	/// The version is stored as a float at offset 52, just past the cleared slot area.
	/// </summary>
	internal static void DeviceBackupSetVersion(DeviceBackupCallback* self, float version)
	{
		*(float*)((byte*)self + 52) = version;
	}

	internal static void AppMapDestroy(std.AppMap* self)
	{
		TreeDestroy((std.AppTree*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AppMapIteratorNotEqual(std.AppMapConstIterator* self, std.AppMapConstIterator* _Right)
	{
		return !AppMapIteratorEqual(self, _Right);
	}

	internal static std.AppEntry* AppMapIteratorDeref(std.AppMapIterator* self)
	{
		return AppMapAddressOf(AppMapIteratorValue(self));
	}

	internal static std.AppMapIterator* AppMapIteratorInit(std.AppMapIterator* self)
	{
		AppMapIteratorBaseInit((std.AppMapConstIterator*)self);
		return self;
	}

	/// <summary>
	/// The end iterator points at the head node itself. The head works as a sentinel, so walking
	/// off the last element lands there.
	/// </summary>
	internal static std.AppMapIterator* AppMapEnd(std.AppTree* self, std.AppMapIterator* result)
	{
		std.AppTreeVal* treeVal = TreeValue((std.AppTreeCompAlloc*)self);
		AppMapIteratorInit(result, *(std.AppTreeNode**)treeVal, ForwardTreeValue(treeVal));
		return result;
	}

	/// <summary>
	/// Begin starts at the head's first link, which TreeLeftmost reads as the smallest element. For
	/// an empty tree that link is the head, so begin equals end.
	/// </summary>
	internal static std.AppMapIterator* AppMapBegin(std.AppTree* self, std.AppMapIterator* result)
	{
		std.AppTreeVal* treeVal = TreeValue((std.AppTreeCompAlloc*)self);
		AppMapIteratorInit(result, *TreeLeftmost(treeVal), ForwardTreeValue(treeVal));
		return result;
	}

	internal static std.AppEntry* AppMapAddressOf(std.AppEntry* _Val)
	{
		return AppEntryAddressOf(_Val);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AppMapIteratorEqual(std.AppMapConstIterator* self, std.AppMapConstIterator* _Right)
	{
		// Iterators are equal exactly when they point at the same node. No container check is
		// made.
		return *(std.AppTreeNode**)self == *(std.AppTreeNode**)_Right;
	}

	internal static std.AppMapConstIterator* AppMapIteratorBaseInit(std.AppMapConstIterator* self)
	{
		TreeIteratorBaseInit((std.AppTreeIteratorBase*)self);
		return self;
	}

	internal static std.AppMapIterator* AppMapIteratorDefault(std.AppMapIterator* self)
	{
		AppMapConstIteratorDefault((std.AppMapConstIterator*)self);
		return self;
	}

	internal static std.AppEntry* AppMapIteratorValue(std.AppMapIterator* self)
	{
		return TreeNodeValue((std.AppMapConstIterator*)self);
	}

	internal static std.AppMapIterator* AppMapIteratorInit(std.AppMapIterator* self, std.AppTreeNode* _Pnode, std.AppTreeVal* _Plist)
	{
		AppMapIteratorBaseInit((std.AppMapConstIterator*)self, _Pnode, _Plist);
		return self;
	}

	/// <summary>
	/// Tree layout: the value's first word is the head node pointer and its second word is the
	/// element count. The head's links are leftmost at 0, root at 4 and rightmost at 8.
	/// </summary>
	internal static std.AppTreeNode** TreeLeftmost(std.AppTreeVal* self)
	{
		return (std.AppTreeNode**)*(std.AppTreeNode**)self;
	}

	internal static std.AppTreeVal* TreeValue(std.AppTreeCompAlloc* self)
	{
		return TreeValueOf(TreeCompressedPair((std.AppTreePair*)self));
	}

	/// <summary>
	/// Frees the sentinel head's storage through the node allocator. No entry value is destroyed,
	/// since the head holds none.
	/// </summary>
	internal static void TreeFreeHead(std.AppTreeCompAlloc* self)
	{
		TreeFreeNode(self, *(std.AppTreeNode**)TreeValue(self));
	}

	internal static std.AppTree* AppMapConstruct(std.AppTree* self, std.less* _Parg)
	{
		TreeConstruct((std.AppTreeCompAlloc*)self, _Parg);
		return self;
	}

	internal static sbyte* StringPtr(std.StringVal* self)
	{
		sbyte* result = (sbyte*)self;
		if (StringIsLarge(self))
		{
			result = UnfancyChar(*(sbyte**)self);
		}
		return result;
	}

	internal static void StringPropagateAllocator(std.StringBase* self, std.CharAllocator* _Al)
	{
		PropagateCharAllocator(StringAlloc(self), _Al);
	}

	internal static std.String* StringAssign(std.String* self, sbyte* _Ptr)
	{
		return StringAssign(self, _Ptr, ConvertSize(CharTraitsLength(_Ptr)));
	}

	internal static void StringTakeContents(std.String* self, std.String* _Right, std.true_type unused)
	{
		memcpy(AddressOfStringVal(StringVal((std.StringBase*)self)), AddressOfStringVal(StringVal((std.StringBase*)_Right)), 24u);
		StringTidyInit(_Right);
	}

	internal static std.AppTreeInnerPair* TreeCompressedPair(std.AppTreePair* self)
	{
		return (std.AppTreeInnerPair*)self;
	}

	internal static std.AppTreeVal* TreeValueOf(std.AppTreeInnerPair* self)
	{
		return (std.AppTreeVal*)self;
	}

	internal static std.AppTreeIteratorBase* TreeIteratorBaseInit(std.AppTreeIteratorBase* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static std.AppMapConstIterator* AppMapConstIteratorDefault(std.AppMapConstIterator* self)
	{
		TreeIteratorDefault((std.AppTreeIteratorBase*)self);
		return self;
	}

	/// <summary>
	/// A node's payload starts 16 bytes in, after three link words and the color and nil bytes.
	/// </summary>
	internal static std.AppEntry* TreeNodeValue(std.AppMapConstIterator* self)
	{
		return (std.AppEntry*)((byte*)*(std.AppTreeNode**)self + 16);
	}

	internal static std.AppMapConstIterator* AppMapIteratorBaseInit(std.AppMapConstIterator* self, std.AppTreeNode* _Pnode, std.AppTreeVal* _Plist)
	{
		TreeIteratorBaseInit((std.AppTreeIteratorBase*)self, _Pnode, _Plist);
		return self;
	}

	internal static void TreeFreeNode(std.AppTreeCompAlloc* self, std.AppTreeNode* _Pnode)
	{
		FreeTreeNodeStorage(TreeNodeAllocator(self), _Pnode);
	}

	internal static std.AppTreeIteratorBase* TreeIteratorBaseInit(std.AppTreeIteratorBase* self, std.AppTreeNode* _Pnode, std.AppTreeVal* _Plist)
	{
		*(std.AppTreeNode**)self = _Pnode;
		IteratorAdoptNone((std._Iterator_base0*)self, _Plist);
		return self;
	}

	internal static std.AppTreeNodeAllocator* TreeNodeAllocator(std.AppTreeCompAlloc* self)
	{
		return TreeAllocatorOf(TreeCompressedPair((std.AppTreePair*)self));
	}

	/// <summary>
	/// Stores a newly bought head node as the sentinel. TreeHeadInit only zeroes the fields, so
	/// this step is needed before the tree is used.
	/// </summary>
	internal static void TreeSetHead(std.AppTreeCompAlloc* self)
	{
		*(std.AppTreeNode**)TreeValue(self) = TreeBuyHeadNode(self);
	}

	/// <summary>
	/// Erases every node below the root, then points root, leftmost and rightmost back at the head
	/// and sets the count to 0. That is the same state as a newly built empty tree.
	/// </summary>
	internal static void TreeClear(std.AppTree* self)
	{
		std.AppTreeVal* treeVal = TreeValue((std.AppTreeCompAlloc*)self);
		std.AppTreeNode* headNode = *(std.AppTreeNode**)treeVal;
		TreeEraseSubtree(self, *TreeRoot(treeVal));
		*TreeRoot(treeVal) = headNode;
		*TreeLeftmost(treeVal) = headNode;
		*TreeRightmost(treeVal) = headNode;
		*(int*)((byte*)treeVal + 4) = 0;
	}

	internal static std.AppTreeNodeAllocator* TreeAllocatorOf(std.AppTreeInnerPair* self)
	{
		return (std.AppTreeNodeAllocator*)self;
	}

	internal static std.AppTreeNode** TreeRightmost(std.AppTreeVal* self)
	{
		return (std.AppTreeNode**)((byte*)*(std.AppTreeNode**)self + 8);
	}

	internal static std.AppTreeNode** TreeRoot(std.AppTreeVal* self)
	{
		return (std.AppTreeNode**)((byte*)*(std.AppTreeNode**)self + 4);
	}

	/// <summary>
	/// Recurses down the right link at offset 8 and loops down the left link at offset 0, so
	/// recursion depth follows right links only. A nonzero byte at offset 13 marks the nil head and
	/// ends each branch.
	/// </summary>
	internal static void TreeEraseSubtree(std.AppTree* self, std.AppTreeNode* _Rootnode)
	{
		std.AppTreeNode* node = _Rootnode;
		while (*((sbyte*)node + 13) == 0)
		{
			TreeEraseSubtree(self, *(std.AppTreeNode**)((byte*)node + 8));
			// The left link is read before the node is freed, because afterwards the memory can no
			// longer be used.
			node = *(std.AppTreeNode**)node;
			std.AppTreeNodeAllocator* allocator = TreeNodeAllocator((std.AppTreeCompAlloc*)self);
			DestroyAppEntry(allocator, AppEntryAddressOf((std.AppEntry*)((byte*)_Rootnode + 16)));
			FreeTreeNodeStorage(allocator, _Rootnode);
			_Rootnode = node;
		}
	}

	/// <summary>
	/// Tree nodes are 44 bytes, and the count passes through TreeNodeByteSize to avoid overflow.
	/// </summary>
	internal static std.AppTreeNode* TreeNodeAllocate(std.AppTreeNodeAllocator* self, uint _Count)
	{
		return (std.AppTreeNode*)AllocateMemory(TreeNodeByteSize(_Count));
	}

	internal static void TreeNodeDeallocate(std.AppTreeNodeAllocator* self, std.AppTreeNode* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 44u);
	}

	internal static std.AppTreeVal* ForwardTreeValue(std.AppTreeVal* _Val)
	{
		return _Val;
	}

	internal static std.String* ForwardStringRef(std.String* _Val)
	{
		return _Val;
	}

	internal static std.String* ForwardString(std.String* _Arg)
	{
		return _Arg;
	}

	internal static std.CharAllocator* ForwardCharAllocatorRef(std.CharAllocator* _Arg)
	{
		return _Arg;
	}

	internal static std.AppEntry* AppEntryAddressOf(std.AppEntry* _Val)
	{
		return _Val;
	}

	internal static void PropagateCharAllocator(std.CharAllocator* _Left, std.CharAllocator* _Right)
	{
		PropagateCharAllocator(_Left, _Right, default(std.true_type));
	}

	internal static std.StringVal* AddressOfStringVal(std.StringVal* _Val)
	{
		return _Val;
	}

	internal static std.AppTreePair* TreeCompressedPairInit(std.AppTreePair* self, std._One_then_variadic_args_t unused, std.less* _Val1, std._Zero_then_variadic_args_t* _Val2)
	{
		ForwardKeyCompare(_Val1);
		TreeValueInit((std.AppTreeInnerPair*)self, *ForwardZeroArgs(_Val2));
		return self;
	}

	internal static void DestroyAppEntry(std.AppTreeNodeAllocator* unused, std.AppEntry* _Ptr)
	{
		AppEntryScalarDelete(_Ptr, 0u);
	}

	internal static std.AppTreeNode** AddressOfNodePtr(std.AppTreeNode** _Val)
	{
		return _Val;
	}

	internal static void ConstructNodePtr(std.AppTreeNodeAllocator* unused, std.AppTreeNode** _Ptr, std.AppTreeNode** source)
	{
		*(std.AppTreeNode**)@new(4u, _Ptr) = *ForwardNodePtr(source);
	}

	/// <summary>
	/// 97612893 is the largest count where count × 44 fits in a uint (4294967292). Larger counts
	/// saturate to uint.MaxValue.
	/// </summary>
	internal static uint TreeNodeByteSize(uint _Count)
	{
		uint byteCount = _Count * 44u;
		if (97612893u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		return byteCount;
	}

	/// <summary>
	/// Destroys the wide string at offset 4, then frees the 28-byte entry only when bit 0 of flags
	/// is set.
	/// </summary>
	internal static void* AppEntryScalarDelete(std.AppEntry* self, uint flags)
	{
		AppEntryDestroy(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 28u);
		}
		return self;
	}

	internal static void AppEntryDestroy(std.AppEntry* self)
	{
		WStringDestruct((std.WString*)((byte*)self + 4));
	}

	internal static void TreeNodeDeallocateRaw(std.AppTreeNodeAllocator* unused, std.AppTreeNode* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 44u);
	}

	internal static void PropagateCharAllocator(std.CharAllocator* _Left, std.CharAllocator* _Right, std.true_type unused)
	{
		ForwardCharAllocatorRef(_Right);
	}

	internal static void DestroyNodePtr(std.AppTreeNodeAllocator* unused, std.AppTreeNode** _Ptr)
	{
	}

	internal static std.less* ForwardKeyCompare(std.less* _Arg)
	{
		return _Arg;
	}

	internal static std._Zero_then_variadic_args_t* ForwardZeroArgs(std._Zero_then_variadic_args_t* _Arg)
	{
		return _Arg;
	}

	internal static std.AppTreeInnerPair* TreeValueInit(std.AppTreeInnerPair* self, std._Zero_then_variadic_args_t unused)
	{
		TreeNodeAllocatorInit((std.AppTreeNodeAllocator*)self);
		TreeHeadInit((std.AppTreeVal*)self);
		return self;
	}

	internal static sbyte* ForwardCharPtrRef(sbyte* _Arg)
	{
		return _Arg;
	}

	internal static std.AppTreeNode** ForwardNodePtr(std.AppTreeNode** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Zeroes the head pointer and the count only. TreeSetHead must still install a real head node.
	/// </summary>
	internal static std.AppTreeVal* TreeHeadInit(std.AppTreeVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		return self;
	}

	internal static std.AppTreeNodeAllocator* TreeNodeAllocatorInit(std.AppTreeNodeAllocator* self)
	{
		return self;
	}

	internal static void ContainerSwapProxy(std._Container_base0* self, std._Container_base0* unused)
	{
	}

	/// <summary>
	/// The flag at offset 8 is written while the guard lock at offset 12 is held, so the write
	/// happens inside the same critical section as other code that takes that lock.
	/// </summary>
	internal static void AddMediaItemCallbackSignal(TS.Implement.AddMediaItemCallback* self)
	{
		GuardLockAcquire((TSGuardLock*)((byte*)self + 12));
		*(int*)((byte*)self + 8) = 1;
		GuardLockRelease((TSGuardLock*)((byte*)self + 12));
	}

	/// <summary>
	/// Destroys every element and sets last back to first. Capacity and buffer stay, so later
	/// push-backs can reuse them.
	/// </summary>
	internal static void NestedVectorClear(std.NestedVector* self)
	{
		NestedVectorOrphanAll((std.NestedVectorBase*)self);
		NestedVectorDestroyRange(self, *NestedVectorFirstRef((std.NestedVectorBase*)self), *NestedVectorLastRef((std.NestedVectorBase*)self));
		*NestedVectorLastRef((std.NestedVectorBase*)self) = *NestedVectorFirstRef((std.NestedVectorBase*)self);
	}

	internal static void NestedVectorPushBack(std.NestedVector* self, std.Int64Vector* _Val)
	{
		NestedVectorEmplaceBack(self, _Val);
	}

	/// <summary>
	/// With spare capacity (end differs from last), the element is built in place. Otherwise the
	/// reallocating path runs with the insertion point at last.
	/// </summary>
	internal static void NestedVectorEmplaceBack(std.NestedVector* self, std.Int64Vector* value)
	{
		if (NestedVectorHasUnusedCapacity(self))
		{
			NestedVectorEmplaceInPlace(self, ForwardInt64Vector(value));
		}
		else
		{
			NestedVectorEmplaceReallocate(self, *NestedVectorLastRef((std.NestedVectorBase*)self), ForwardInt64Vector(value));
		}
	}

	/// <summary>
	/// The copy is built at last first, and last then moves by one 12-byte element. If construction
	/// throws, the size is unchanged.
	/// </summary>
	internal static void NestedVectorEmplaceInPlace(std.NestedVector* self, std.Int64Vector* value)
	{
		ConstructInt64Vector(NestedVectorAlloc((std.NestedVectorBase*)self), UnfancyInt64Vector(*NestedVectorLastRef((std.NestedVectorBase*)self)), ForwardInt64Vector(value));
		NestedVectorOrphanRange(self, *NestedVectorLastRef((std.NestedVectorBase*)self), *NestedVectorLastRef((std.NestedVectorBase*)self));
		std.Int64Vector** lastRef = NestedVectorLastRef((std.NestedVectorBase*)self);
		*lastRef = (std.Int64Vector*)((byte*)*lastRef + 12);
	}

	internal static void NestedVectorDestroy(std.NestedVector* self)
	{
		NestedVectorTidy(self);
	}

	internal static std.NestedVector* NestedVectorConstruct(std.NestedVector* self)
	{
		NestedVectorValInit((std.NestedVectorBase*)self);
		return self;
	}

	/// <summary>
	/// The destroy range is empty for long elements, so clearing just sets last back to first.
	/// </summary>
	internal static void Int64VectorClear(std.Int64Vector* self)
	{
		Int64VectorOrphanAll((std.Int64VectorBase*)self);
		Int64VectorDestroyRange(self, *Int64VectorFirstRef((std.Int64VectorBase*)self), *Int64VectorLastRef((std.Int64VectorBase*)self));
		*Int64VectorLastRef((std.Int64VectorBase*)self) = *Int64VectorFirstRef((std.Int64VectorBase*)self);
	}

	internal static void Int64VectorPushBack(std.Int64Vector* self, long* _Val)
	{
		Int64VectorEmplaceBack(self, ForwardInt64Ref(_Val));
	}

	internal static void Int64VectorEmplaceBack(std.Int64Vector* self, long* value)
	{
		if (Int64VectorHasUnusedCapacity(self))
		{
			Int64VectorEmplaceInPlace(self, ForwardInt64(value));
		}
		else
		{
			Int64VectorEmplaceReallocateCopy(self, *Int64VectorLastRef((std.Int64VectorBase*)self), ForwardInt64(value));
		}
	}

	internal static void Int64VectorEmplaceInPlace(std.Int64Vector* self, long* value)
	{
		ConstructInt64(Int64VectorAlloc((std.Int64VectorBase*)self), UnfancyInt64(*Int64VectorLastRef((std.Int64VectorBase*)self)), ForwardInt64(value));
		Int64VectorOrphanRange(self, *Int64VectorLastRef((std.Int64VectorBase*)self), *Int64VectorLastRef((std.Int64VectorBase*)self));
		long** lastRef = Int64VectorLastRef((std.Int64VectorBase*)self);
		*lastRef = (long*)((byte*)*lastRef + 8);
	}

	internal static void Int64VectorPushBackMove(std.Int64Vector* self, long* _Val)
	{
		Int64VectorEmplaceBackMove(self, _Val);
	}

	/// <summary>
	/// Same capacity check as the copy form. For a long, moving and copying do the same thing.
	/// </summary>
	internal static void Int64VectorEmplaceBackMove(std.Int64Vector* self, long* value)
	{
		if (Int64VectorHasUnusedCapacity(self))
		{
			Int64VectorEmplaceInPlaceMove(self, ForwardInt64Move(value));
		}
		else
		{
			Int64VectorEmplaceReallocateMove(self, *Int64VectorLastRef((std.Int64VectorBase*)self), ForwardInt64Move(value));
		}
	}

	internal static void Int64VectorEmplaceInPlaceMove(std.Int64Vector* self, long* value)
	{
		ConstructInt64Move(Int64VectorAlloc((std.Int64VectorBase*)self), UnfancyInt64(*Int64VectorLastRef((std.Int64VectorBase*)self)), ForwardInt64Move(value));
		Int64VectorOrphanRange(self, *Int64VectorLastRef((std.Int64VectorBase*)self), *Int64VectorLastRef((std.Int64VectorBase*)self));
		long** lastRef = Int64VectorLastRef((std.Int64VectorBase*)self);
		*lastRef = (long*)((byte*)*lastRef + 8);
	}

	internal static void Int64VectorDestroy(std.Int64Vector* self)
	{
		Int64VectorTidy(self);
	}

	internal static std.Int64Vector* Int64VectorConstruct(std.Int64Vector* self)
	{
		Int64VectorValInit((std.Int64VectorBase*)self);
		return self;
	}

	internal static void WStringVectorPushBack(std.WStringVector* self, std.WString* _Val)
	{
		WStringVectorEmplaceBack(self, ForwardWStringRef(_Val));
	}

	internal static void WStringVectorEmplaceBack(std.WStringVector* self, std.WString* value)
	{
		if (WStringVectorHasUnusedCapacity(self))
		{
			WStringVectorEmplaceInPlace(self, ForwardWString(value));
		}
		else
		{
			WStringVectorEmplaceReallocateCopy(self, *WStringVectorLastRef((std.WStringVectorBase*)self), ForwardWString(value));
		}
	}

	/// <summary>
	/// WString elements are 24 bytes, so last advances by 24 after the copy is built.
	/// </summary>
	internal static void WStringVectorEmplaceInPlace(std.WStringVector* self, std.WString* value)
	{
		ConstructWString(WStringVectorAlloc((std.WStringVectorBase*)self), UnfancyWString(*WStringVectorLastRef((std.WStringVectorBase*)self)), ForwardWString(value));
		WStringVectorOrphanRange(self, *WStringVectorLastRef((std.WStringVectorBase*)self), *WStringVectorLastRef((std.WStringVectorBase*)self));
		std.WString** lastRef = WStringVectorLastRef((std.WStringVectorBase*)self);
		*lastRef = (std.WString*)((byte*)*lastRef + 24);
	}

	internal static void WStringVectorDestroy(std.WStringVector* self)
	{
		WStringVectorTidy(self);
	}

	internal static std.WStringVector* WStringVectorConstruct(std.WStringVector* self)
	{
		WStringVectorValInit((std.WStringVectorBase*)self);
		return self;
	}

	internal static std.Int64Vector** NestedVectorLastRef(std.NestedVectorBase* self)
	{
		return (std.Int64Vector**)((byte*)NestedVectorData(self) + 4);
	}

	internal static std.Int64Vector** NestedVectorFirstRef(std.NestedVectorBase* self)
	{
		return (std.Int64Vector**)NestedVectorData(self);
	}

	internal static std.Int64VectorAllocator* NestedVectorAlloc(std.NestedVectorBase* self)
	{
		return NestedVectorPairAlloc((std.NestedVectorPair*)self);
	}

	internal static void NestedVectorOrphanAll(std.NestedVectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)NestedVectorData(self));
	}

	internal static std.NestedVectorBase* NestedVectorValInit(std.NestedVectorBase* self)
	{
		NestedVectorPairInit((std.NestedVectorPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	internal static long** Int64VectorLastRef(std.Int64VectorBase* self)
	{
		return (long**)((byte*)Int64VectorData(self) + 4);
	}

	internal static long** Int64VectorFirstRef(std.Int64VectorBase* self)
	{
		return (long**)Int64VectorData(self);
	}

	internal static std.Int64Allocator* Int64VectorAlloc(std.Int64VectorBase* self)
	{
		return Int64VectorPairAlloc((std.Int64VectorPair*)self);
	}

	internal static void Int64VectorOrphanAll(std.Int64VectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)Int64VectorData(self));
	}

	internal static std.Int64VectorBase* Int64VectorValInit(std.Int64VectorBase* self)
	{
		Int64VectorPairInit((std.Int64VectorPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	internal static std.WString** WStringVectorLastRef(std.WStringVectorBase* self)
	{
		return (std.WString**)((byte*)WStringVectorData(self) + 4);
	}

	internal static std.WStringAllocator* WStringVectorAlloc(std.WStringVectorBase* self)
	{
		return WStringVectorPairAlloc((std.WStringVectorPair*)self);
	}

	internal static std.WStringVectorBase* WStringVectorValInit(std.WStringVectorBase* self)
	{
		WStringVectorPairInit((std.WStringVectorPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	internal static void NestedVectorOrphanRange(std.NestedVector* self, std.Int64Vector* first, std.Int64Vector* last)
	{
	}

	/// <summary>
	/// Same order as ColumnVectorTidy: destroy, free with the computed capacity, then null the
	/// pointers, so a repeated call does nothing.
	/// </summary>
	internal static void NestedVectorTidy(std.NestedVector* self)
	{
		NestedVectorOrphanAll((std.NestedVectorBase*)self);
		if (*NestedVectorFirstRef((std.NestedVectorBase*)self) != null)
		{
			NestedVectorDestroyRange(self, *NestedVectorFirstRef((std.NestedVectorBase*)self), *NestedVectorLastRef((std.NestedVectorBase*)self));
			NestedVectorDeallocate(NestedVectorAlloc((std.NestedVectorBase*)self), *NestedVectorFirstRef((std.NestedVectorBase*)self), NestedVectorCapacity(self));
			*NestedVectorFirstRef((std.NestedVectorBase*)self) = null;
			*NestedVectorLastRef((std.NestedVectorBase*)self) = null;
			*NestedVectorEndRef((std.NestedVectorBase*)self) = null;
		}
	}

	internal static void NestedVectorDestroyRange(std.NestedVector* self, std.Int64Vector* _First, std.Int64Vector* _Last)
	{
		DestroyInt64VectorRange(_First, _Last, NestedVectorAlloc((std.NestedVectorBase*)self));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NestedVectorHasUnusedCapacity(std.NestedVector* self)
	{
		// Full when end equals last. Both pointers are null in an empty vector with no buffer, so
		// it also counts as full and takes the reallocating path.
		return *NestedVectorEndRefConst((std.NestedVectorBase*)self) != *NestedVectorLastRefConst((std.NestedVectorBase*)self);
	}

	internal static void Int64VectorOrphanRange(std.Int64Vector* self, long* first, long* last)
	{
	}

	internal static void Int64VectorTidy(std.Int64Vector* self)
	{
		Int64VectorOrphanAll((std.Int64VectorBase*)self);
		if (*Int64VectorFirstRef((std.Int64VectorBase*)self) != null)
		{
			Int64VectorDestroyRange(self, *Int64VectorFirstRef((std.Int64VectorBase*)self), *Int64VectorLastRef((std.Int64VectorBase*)self));
			Int64VectorDeallocate(Int64VectorAlloc((std.Int64VectorBase*)self), *Int64VectorFirstRef((std.Int64VectorBase*)self), Int64VectorCapacity(self));
			*Int64VectorFirstRef((std.Int64VectorBase*)self) = null;
			*Int64VectorLastRef((std.Int64VectorBase*)self) = null;
			*Int64VectorEndRef((std.Int64VectorBase*)self) = null;
		}
	}

	internal static void Int64VectorDestroyRange(std.Int64Vector* self, long* _First, long* _Last)
	{
		DestroyInt64Range(_First, _Last, Int64VectorAlloc((std.Int64VectorBase*)self));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Int64VectorHasUnusedCapacity(std.Int64Vector* self)
	{
		return *Int64VectorEndRefConst((std.Int64VectorBase*)self) != *Int64VectorLastRefConst((std.Int64VectorBase*)self);
	}

	internal static void WStringVectorOrphanRange(std.WStringVector* self, std.WString* first, std.WString* last)
	{
	}

	internal static void WStringVectorTidy(std.WStringVector* self)
	{
		WStringVectorOrphanAll((std.WStringVectorBase*)self);
		if (*WStringVectorFirstRef((std.WStringVectorBase*)self) != null)
		{
			WStringVectorDestroyRange(self, *WStringVectorFirstRef((std.WStringVectorBase*)self), *WStringVectorLastRef((std.WStringVectorBase*)self));
			WStringVectorDeallocate(WStringVectorAlloc((std.WStringVectorBase*)self), *WStringVectorFirstRef((std.WStringVectorBase*)self), WStringVectorCapacity(self));
			*WStringVectorFirstRef((std.WStringVectorBase*)self) = null;
			*WStringVectorLastRef((std.WStringVectorBase*)self) = null;
			*WStringVectorEndRef((std.WStringVectorBase*)self) = null;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool WStringVectorHasUnusedCapacity(std.WStringVector* self)
	{
		return *WStringVectorEndRefConst((std.WStringVectorBase*)self) != *WStringVectorLastRefConst((std.WStringVectorBase*)self);
	}

	internal static std.Int64VectorAllocator* NestedVectorPairAlloc(std.NestedVectorPair* self)
	{
		return (std.Int64VectorAllocator*)self;
	}

	internal static std.Int64Vector** NestedVectorEndRefConst(std.NestedVectorBase* self)
	{
		return (std.Int64Vector**)((byte*)NestedVectorDataConst(self) + 8);
	}

	internal static std.Int64Vector** NestedVectorEndRef(std.NestedVectorBase* self)
	{
		return (std.Int64Vector**)((byte*)NestedVectorData(self) + 8);
	}

	internal static std.Int64Vector** NestedVectorLastRefConst(std.NestedVectorBase* self)
	{
		return (std.Int64Vector**)((byte*)NestedVectorDataConst(self) + 4);
	}

	internal static std.NestedVectorVal* NestedVectorData(std.NestedVectorBase* self)
	{
		return NestedVectorPairData((std.NestedVectorPair*)self);
	}

	internal static std.Int64Allocator* Int64VectorPairAlloc(std.Int64VectorPair* self)
	{
		return (std.Int64Allocator*)self;
	}

	internal static long** Int64VectorEndRefConst(std.Int64VectorBase* self)
	{
		return (long**)((byte*)Int64VectorDataConst(self) + 8);
	}

	internal static long** Int64VectorEndRef(std.Int64VectorBase* self)
	{
		return (long**)((byte*)Int64VectorData(self) + 8);
	}

	internal static long** Int64VectorLastRefConst(std.Int64VectorBase* self)
	{
		return (long**)((byte*)Int64VectorDataConst(self) + 4);
	}

	internal static std.Int64VectorVal* Int64VectorData(std.Int64VectorBase* self)
	{
		return Int64VectorPairData((std.Int64VectorPair*)self);
	}

	internal static std.WStringAllocator* WStringVectorPairAlloc(std.WStringVectorPair* self)
	{
		return (std.WStringAllocator*)self;
	}

	internal static std.WString** WStringVectorEndRefConst(std.WStringVectorBase* self)
	{
		return (std.WString**)((byte*)WStringVectorDataConst(self) + 8);
	}

	internal static std.WString** WStringVectorEndRef(std.WStringVectorBase* self)
	{
		return (std.WString**)((byte*)WStringVectorData(self) + 8);
	}

	internal static std.WString** WStringVectorLastRefConst(std.WStringVectorBase* self)
	{
		return (std.WString**)((byte*)WStringVectorDataConst(self) + 4);
	}

	internal static std.WString** WStringVectorFirstRef(std.WStringVectorBase* self)
	{
		return (std.WString**)WStringVectorData(self);
	}

	internal static std.WStringVectorVal* WStringVectorData(std.WStringVectorBase* self)
	{
		return WStringVectorPairData((std.WStringVectorPair*)self);
	}

	internal static void WStringVectorOrphanAll(std.WStringVectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)WStringVectorData(self));
	}

	internal static uint NestedVectorCapacity(std.NestedVector* self)
	{
		// Nested elements are Int64 vectors of 12 bytes, three pointers each, so the byte span is
		// divided by 12.
		return (uint)(((byte*)*NestedVectorEndRefConst((std.NestedVectorBase*)self) - (byte*)*NestedVectorFirstRefConst((std.NestedVectorBase*)self)) / 12);
	}

	internal static void NestedVectorDeallocate(std.Int64VectorAllocator* self, std.Int64Vector* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 12u);
	}

	internal static uint Int64VectorCapacity(std.Int64Vector* self)
	{
		// Shifting right by 3 divides by the 8-byte element size.
		return (uint)(((byte*)*Int64VectorEndRefConst((std.Int64VectorBase*)self) - (byte*)*Int64VectorFirstRefConst((std.Int64VectorBase*)self)) >> 3);
	}

	internal static void Int64VectorDeallocate(std.Int64Allocator* self, long* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 8u);
	}

	internal static void WStringVectorDestroyRange(std.WStringVector* self, std.WString* _First, std.WString* _Last)
	{
		DestroyWStringRange(_First, _Last, WStringVectorAlloc((std.WStringVectorBase*)self));
	}

	internal static uint WStringVectorCapacity(std.WStringVector* self)
	{
		return (uint)(((byte*)*WStringVectorEndRefConst((std.WStringVectorBase*)self) - (byte*)*WStringVectorFirstRefConst((std.WStringVectorBase*)self)) / 24);
	}

	internal static void WStringVectorDeallocate(std.WStringAllocator* self, std.WString* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 24u);
	}

	/// <summary>
	/// Copies all 24 bytes of the representation, then resets the source, so only self now refers
	/// to any heap buffer.
	/// </summary>
	internal static void WStringTakeContents(std.WString* self, std.WString* _Right, std.true_type unused)
	{
		memcpy(AddressOfWStringVal(WStringVal((std.WStringBase*)self)), AddressOfWStringVal(WStringVal((std.WStringBase*)_Right)), 24u);
		WStringTidyInit(_Right);
	}

	internal static std.NestedVectorVal* NestedVectorPairData(std.NestedVectorPair* self)
	{
		return (std.NestedVectorVal*)self;
	}

	internal static std.Int64Vector** NestedVectorFirstRefConst(std.NestedVectorBase* self)
	{
		return (std.Int64Vector**)NestedVectorDataConst(self);
	}

	internal static std.NestedVectorVal* NestedVectorDataConst(std.NestedVectorBase* self)
	{
		return NestedVectorPairDataConst((std.NestedVectorPair*)self);
	}

	internal static std.Int64VectorVal* Int64VectorPairData(std.Int64VectorPair* self)
	{
		return (std.Int64VectorVal*)self;
	}

	internal static long** Int64VectorFirstRefConst(std.Int64VectorBase* self)
	{
		return (long**)Int64VectorDataConst(self);
	}

	internal static std.Int64VectorVal* Int64VectorDataConst(std.Int64VectorBase* self)
	{
		return Int64VectorPairDataConst((std.Int64VectorPair*)self);
	}

	internal static std.WStringVectorVal* WStringVectorPairData(std.WStringVectorPair* self)
	{
		return (std.WStringVectorVal*)self;
	}

	internal static std.WString** WStringVectorFirstRefConst(std.WStringVectorBase* self)
	{
		return (std.WString**)WStringVectorDataConst(self);
	}

	internal static std.WStringVectorVal* WStringVectorDataConst(std.WStringVectorBase* self)
	{
		return WStringVectorPairDataConst((std.WStringVectorPair*)self);
	}

	internal static std.NestedVectorVal* NestedVectorPairDataConst(std.NestedVectorPair* self)
	{
		return (std.NestedVectorVal*)self;
	}

	internal static std.Int64VectorVal* Int64VectorPairDataConst(std.Int64VectorPair* self)
	{
		return (std.Int64VectorVal*)self;
	}

	internal static std.WStringVectorVal* WStringVectorPairDataConst(std.WStringVectorPair* self)
	{
		return (std.WStringVectorVal*)self;
	}

	internal static std.Int64Vector* ForwardInt64Vector(std.Int64Vector* _Arg)
	{
		return _Arg;
	}

	internal static std.Int64Vector* UnfancyInt64Vector(std.Int64Vector* _Ptr)
	{
		return _Ptr;
	}

	internal static void ConstructInt64Vector(std.Int64VectorAllocator* unused, std.Int64Vector* _Ptr, std.Int64Vector* source)
	{
		Int64VectorCopyConstruct((std.Int64Vector*)@new(12u, _Ptr), ForwardInt64Vector(source));
	}

	internal static long* ForwardInt64Ref(long* _Arg)
	{
		return _Arg;
	}

	internal static long* ForwardInt64(long* _Arg)
	{
		return _Arg;
	}

	internal static long* UnfancyInt64(long* _Ptr)
	{
		return _Ptr;
	}

	internal static void ConstructInt64(std.Int64Allocator* unused, long* _Ptr, long* source)
	{
		*(long*)@new(8u, _Ptr) = *ForwardInt64(source);
	}

	internal static long* ForwardInt64Move(long* _Arg)
	{
		return _Arg;
	}

	internal static void ConstructInt64Move(std.Int64Allocator* unused, long* _Ptr, long* source)
	{
		*(long*)@new(8u, _Ptr) = *ForwardInt64Move(source);
	}

	internal static std.WString* ForwardWStringRef(std.WString* _Arg)
	{
		return _Arg;
	}

	internal static std.WString* ForwardWString(std.WString* _Arg)
	{
		return _Arg;
	}

	internal static std.WString* UnfancyWString(std.WString* _Ptr)
	{
		return _Ptr;
	}

	internal static void ConstructWString(std.WStringAllocator* unused, std.WString* _Ptr, std.WString* source)
	{
		WStringCopyConstruct((std.WString*)@new(24u, _Ptr), ForwardWString(source));
	}

	internal static std.NestedVectorPair* NestedVectorPairInit(std.NestedVectorPair* self, std._Zero_then_variadic_args_t unused)
	{
		NestedAllocatorInit((std.Int64VectorAllocator*)self);
		NestedVectorValClear((std.NestedVectorVal*)self);
		return self;
	}

	internal static std.Int64VectorPair* Int64VectorPairInit(std.Int64VectorPair* self, std._Zero_then_variadic_args_t unused)
	{
		Int64AllocatorInit((std.Int64Allocator*)self);
		Int64VectorValClear((std.Int64VectorVal*)self);
		return self;
	}

	internal static std.WStringVectorPair* WStringVectorPairInit(std.WStringVectorPair* self, std._Zero_then_variadic_args_t unused)
	{
		WStringAllocatorInit((std.WStringAllocator*)self);
		WStringVectorValClear((std.WStringVectorVal*)self);
		return self;
	}

	internal static std.WStringVal* AddressOfWStringVal(std.WStringVal* _Val)
	{
		return _Val;
	}

	internal static std.WCharAllocator* ForwardWCharAllocatorRef(std.WCharAllocator* _Arg)
	{
		return _Arg;
	}

	internal static std.NestedVectorVal* NestedVectorValClear(std.NestedVectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static std.Int64VectorVal* Int64VectorValClear(std.Int64VectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static std.WStringVectorVal* WStringVectorValClear(std.WStringVectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Frees the old buffer, if any, and adopts the new one: last is 12 × size and end is 12 ×
	/// capacity past it. Size 3 with capacity 4 puts last 36 and end 48 bytes in.
	/// </summary>
	internal static void NestedVectorChangeArray(std.NestedVector* self, std.Int64Vector* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		NestedVectorOrphanAll((std.NestedVectorBase*)self);
		if (*NestedVectorFirstRef((std.NestedVectorBase*)self) != null)
		{
			NestedVectorDestroyRange(self, *NestedVectorFirstRef((std.NestedVectorBase*)self), *NestedVectorLastRef((std.NestedVectorBase*)self));
			NestedVectorDeallocate(NestedVectorAlloc((std.NestedVectorBase*)self), *NestedVectorFirstRef((std.NestedVectorBase*)self), NestedVectorCapacity(self));
		}
		*NestedVectorFirstRef((std.NestedVectorBase*)self) = _Newvec;
		*NestedVectorLastRef((std.NestedVectorBase*)self) = (std.Int64Vector*)((byte*)_Newvec + (int)_Newsize * 12);
		*NestedVectorEndRef((std.NestedVectorBase*)self) = (std.Int64Vector*)((byte*)_Newvec + (int)_Newcapacity * 12);
	}

	/// <summary>
	/// Grows capacity by half again, and never below _Newsize. Capacity 4 with newsize 5 gives 6,
	/// capacity 0 with newsize 1 gives 1, and capacity 10 with newsize 20 gives 20.
	/// </summary>
	internal static uint NestedVectorCalculateGrowth(std.NestedVector* self, uint _Newsize)
	{
		uint oldCapacity = NestedVectorCapacity(self);
		// Written as max - old/2 so the comparison itself cannot overflow. When 1.5 × old would
		// pass the maximum, exactly _Newsize is returned.
		if (oldCapacity > NestedVectorMaxSize(self) - oldCapacity / 2u)
		{
			return _Newsize;
		}
		uint geometric = oldCapacity + oldCapacity / 2u;
		return (geometric < _Newsize) ? _Newsize : geometric;
	}

	internal static std.Int64Vector* NestedVectorUninitializedMove(std.NestedVector* self, std.Int64Vector* _First, std.Int64Vector* _Last, std.Int64Vector* _Dest)
	{
		return UninitializedMoveInt64Vectors(_First, _Last, _Dest, NestedVectorAlloc((std.NestedVectorBase*)self));
	}

	internal static uint NestedVectorSize(std.NestedVector* self)
	{
		return (uint)(((byte*)*NestedVectorLastRefConst((std.NestedVectorBase*)self) - (byte*)*NestedVectorFirstRefConst((std.NestedVectorBase*)self)) / 12);
	}

	internal static std.Int64Vector* NestedVectorAllocate(std.Int64VectorAllocator* self, uint _Count)
	{
		return (std.Int64Vector*)AllocateMemory(Int64VectorByteSize(_Count));
	}

	internal static std.Int64VectorAllocator* NestedAllocatorInit(std.Int64VectorAllocator* self)
	{
		return self;
	}

	internal static void Int64VectorChangeArray(std.Int64Vector* self, long* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		Int64VectorOrphanAll((std.Int64VectorBase*)self);
		if (*Int64VectorFirstRef((std.Int64VectorBase*)self) != null)
		{
			Int64VectorDestroyRange(self, *Int64VectorFirstRef((std.Int64VectorBase*)self), *Int64VectorLastRef((std.Int64VectorBase*)self));
			Int64VectorDeallocate(Int64VectorAlloc((std.Int64VectorBase*)self), *Int64VectorFirstRef((std.Int64VectorBase*)self), Int64VectorCapacity(self));
		}
		*Int64VectorFirstRef((std.Int64VectorBase*)self) = _Newvec;
		*Int64VectorLastRef((std.Int64VectorBase*)self) = (long*)((byte*)_Newvec + (int)_Newsize * 8);
		*Int64VectorEndRef((std.Int64VectorBase*)self) = (long*)((byte*)_Newvec + (int)_Newcapacity * 8);
	}

	internal static uint Int64VectorCalculateGrowth(std.Int64Vector* self, uint _Newsize)
	{
		uint oldCapacity = Int64VectorCapacity(self);
		if (oldCapacity > Int64VectorMaxSize(self) - oldCapacity / 2u)
		{
			return _Newsize;
		}
		uint geometric = oldCapacity + oldCapacity / 2u;
		return (geometric < _Newsize) ? _Newsize : geometric;
	}

	internal static long* Int64VectorUninitializedMove(std.Int64Vector* self, long* _First, long* _Last, long* _Dest)
	{
		return UninitializedMoveInt64s(_First, _Last, _Dest, Int64VectorAlloc((std.Int64VectorBase*)self));
	}

	internal static uint Int64VectorSize(std.Int64Vector* self)
	{
		return (uint)(((byte*)*Int64VectorLastRefConst((std.Int64VectorBase*)self) - (byte*)*Int64VectorFirstRefConst((std.Int64VectorBase*)self)) >> 3);
	}

	internal static long* Int64Allocate(std.Int64Allocator* self, uint _Count)
	{
		return (long*)AllocateMemory(Int64ByteSize(_Count));
	}

	internal static std.Int64Allocator* Int64AllocatorInit(std.Int64Allocator* self)
	{
		return self;
	}

	internal static void WStringVectorChangeArray(std.WStringVector* self, std.WString* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		WStringVectorOrphanAll((std.WStringVectorBase*)self);
		if (*WStringVectorFirstRef((std.WStringVectorBase*)self) != null)
		{
			WStringVectorDestroyRange(self, *WStringVectorFirstRef((std.WStringVectorBase*)self), *WStringVectorLastRef((std.WStringVectorBase*)self));
			WStringVectorDeallocate(WStringVectorAlloc((std.WStringVectorBase*)self), *WStringVectorFirstRef((std.WStringVectorBase*)self), WStringVectorCapacity(self));
		}
		*WStringVectorFirstRef((std.WStringVectorBase*)self) = _Newvec;
		*WStringVectorLastRef((std.WStringVectorBase*)self) = (std.WString*)((byte*)_Newvec + (int)_Newsize * 24);
		*WStringVectorEndRef((std.WStringVectorBase*)self) = (std.WString*)((byte*)_Newvec + (int)_Newcapacity * 24);
	}

	internal static uint WStringVectorCalculateGrowth(std.WStringVector* self, uint _Newsize)
	{
		uint oldCapacity = WStringVectorCapacity(self);
		if (oldCapacity > WStringVectorMaxSize(self) - oldCapacity / 2u)
		{
			return _Newsize;
		}
		uint geometric = oldCapacity + oldCapacity / 2u;
		return (geometric < _Newsize) ? _Newsize : geometric;
	}

	internal static std.WString* WStringVectorUninitializedMove(std.WStringVector* self, std.WString* _First, std.WString* _Last, std.WString* _Dest)
	{
		return UninitializedMoveWStrings(_First, _Last, _Dest, WStringVectorAlloc((std.WStringVectorBase*)self));
	}

	internal static uint WStringVectorSize(std.WStringVector* self)
	{
		return (uint)(((byte*)*WStringVectorLastRefConst((std.WStringVectorBase*)self) - (byte*)*WStringVectorFirstRefConst((std.WStringVectorBase*)self)) / 24);
	}

	internal static std.WString* WStringAllocate(std.WStringAllocator* self, uint _Count)
	{
		return (std.WString*)AllocateMemory(WStringByteSize(_Count));
	}

	internal static std.WStringAllocator* WStringAllocatorInit(std.WStringAllocator* self)
	{
		return self;
	}

	/// <summary>
	/// 357913941 is the largest count where count × 12 fits in a uint (4294967292).
	/// </summary>
	internal static uint NestedAllocatorMaxSize(std.Int64VectorAllocator* unused)
	{
		return 357913941u;
	}

	internal static std.Int64VectorAllocator* NestedVectorAllocConst(std.NestedVectorBase* self)
	{
		return NestedVectorPairAllocConst((std.NestedVectorPair*)self);
	}

	internal static std.Int64Allocator* Int64AllocatorCopy(std.Int64Allocator* self, std.Int64Allocator* _Al)
	{
		return self;
	}

	/// <summary>
	/// 536870911 is the largest count where count × 8 fits in a uint (4294967288).
	/// </summary>
	internal static uint Int64MaxSize(std.Int64Allocator* unused)
	{
		return 536870911u;
	}

	internal static std.Int64Allocator* Int64VectorAllocConst(std.Int64VectorBase* self)
	{
		return Int64VectorPairAllocConst((std.Int64VectorPair*)self);
	}

	/// <summary>
	/// 178956970 is the largest count where count × 24 fits in a uint (4294967280).
	/// </summary>
	internal static uint WStringMaxSize(std.WStringAllocator* unused)
	{
		return 178956970u;
	}

	internal static std.WStringAllocator* WStringVectorAllocConst(std.WStringVectorBase* self)
	{
		return WStringVectorPairAllocConst((std.WStringVectorPair*)self);
	}

	internal static void NestedVectorMoveRange(std.NestedVector* self, std.Int64Vector* _First, std.Int64Vector* _Last, std.Int64Vector* _Dest, std.true_type unused)
	{
		UninitializedMoveInt64Vectors(_First, _Last, _Dest, NestedVectorAlloc((std.NestedVectorBase*)self));
	}

	/// <summary>
	/// Same contract as ColumnVectorBuy, with 8-byte elements: a capacity of 4 puts end 32 bytes
	/// past first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Int64VectorBuy(std.Int64Vector* self, uint _Newcapacity)
	{
		*Int64VectorFirstRef((std.Int64VectorBase*)self) = null;
		*Int64VectorLastRef((std.Int64VectorBase*)self) = null;
		*Int64VectorEndRef((std.Int64VectorBase*)self) = null;
		if (_Newcapacity == 0u)
		{
			return false;
		}
		if (_Newcapacity > Int64VectorMaxSize(self))
		{
			VectorLengthError();
		}
		*Int64VectorFirstRef((std.Int64VectorBase*)self) = Int64Allocate(Int64VectorAlloc((std.Int64VectorBase*)self), _Newcapacity);
		*Int64VectorLastRef((std.Int64VectorBase*)self) = *Int64VectorFirstRef((std.Int64VectorBase*)self);
		*Int64VectorEndRef((std.Int64VectorBase*)self) = (long*)((byte*)*Int64VectorFirstRef((std.Int64VectorBase*)self) + (int)_Newcapacity * 8);
		return true;
	}

	internal static void Int64VectorMoveRange(std.Int64Vector* self, long* _First, long* _Last, long* _Dest, std.true_type unused)
	{
		UninitializedMoveInt64s(_First, _Last, _Dest, Int64VectorAlloc((std.Int64VectorBase*)self));
	}

	internal static void WStringVectorMoveRange(std.WStringVector* self, std.WString* _First, std.WString* _Last, std.WString* _Dest, std.true_type unused)
	{
		UninitializedMoveWStrings(_First, _Last, _Dest, WStringVectorAlloc((std.WStringVectorBase*)self));
	}

	internal static std.Int64VectorAllocator* NestedVectorPairAllocConst(std.NestedVectorPair* self)
	{
		return (std.Int64VectorAllocator*)self;
	}

	internal static std.Int64Allocator* Int64VectorPairAllocConst(std.Int64VectorPair* self)
	{
		return (std.Int64Allocator*)self;
	}

	internal static std.WStringAllocator* WStringVectorPairAllocConst(std.WStringVectorPair* self)
	{
		return (std.WStringAllocator*)self;
	}

	/// <summary>
	/// Destroys each nested vector in place in 12-byte steps. The outer buffer is freed by the
	/// caller.
	/// </summary>
	internal static void DestroyInt64VectorRange(std.Int64Vector* _First, std.Int64Vector* _Last, std.Int64VectorAllocator* _Al, std.false_type unused)
	{
		while (_First != _Last)
		{
			DestroyInt64Vector(_Al, UnfancyInt64Vector(_First));
			_First = (std.Int64Vector*)((byte*)_First + 12);
		}
	}

	/// <summary>
	/// long needs no destruction, so this overload does nothing. The FilesInfo and ListFiles range
	/// overloads below behave the same way.
	/// </summary>
	internal static void DestroyInt64Range(long* first, long* last, std.Int64Allocator* allocator, std.true_type unused)
	{
	}

	internal static void DestroyWStringRange(std.WString* _First, std.WString* _Last, std.WStringAllocator* _Al, std.false_type unused)
	{
		while (_First != _Last)
		{
			DestroyWString(_Al, UnfancyWString(_First));
			_First = (std.WString*)((byte*)_First + 24);
		}
	}

	internal static int Int64VectorDistance(std.Int64Vector** _First, std.Int64Vector** _Last)
	{
		return Int64VectorDistanceTagged(_First, _Last, default(std.random_access_iterator_tag));
	}

	internal static uint Int64VectorByteSize(uint _Count)
	{
		uint byteCount = _Count * 12u;
		if (357913941u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		return byteCount;
	}

	internal static int Int64Distance(long** _First, long** _Last)
	{
		return Int64DistanceTagged(_First, _Last, default(std.random_access_iterator_tag));
	}

	internal static std.Int64VectorBase* Int64VectorValConstruct(std.Int64VectorBase* self, std.Int64Allocator* _Al)
	{
		Int64VectorPairInitWithAlloc((std.Int64VectorPair*)self, default(std._One_then_variadic_args_t), ForwardInt64Allocator(_Al));
		return self;
	}

	internal static long* Int64VectorCopyRange(std.Int64Vector* self, long* _First, long* _Last, long* _Dest)
	{
		return UninitializedCopyInt64s(_First, _Last, _Dest, Int64VectorAlloc((std.Int64VectorBase*)self));
	}

	internal static uint Int64ByteSize(uint _Count)
	{
		uint byteCount = _Count * 8u;
		if (536870911u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		return byteCount;
	}

	internal static int WStringDistance(std.WString** _First, std.WString** _Last)
	{
		return WStringDistanceTagged(_First, _Last, default(std.random_access_iterator_tag));
	}

	internal static uint WStringByteSize(uint _Count)
	{
		uint byteCount = _Count * 24u;
		if (178956970u < _Count)
		{
			byteCount = uint.MaxValue;
		}
		return byteCount;
	}

	internal static void DestroyInt64Vector(std.Int64VectorAllocator* unused, std.Int64Vector* _Ptr)
	{
		Int64VectorScalarDelete(_Ptr, 0u);
	}

	internal static void DestroyWString(std.WStringAllocator* unused, std.WString* _Ptr)
	{
		WStringScalarDelete(_Ptr, 0u);
	}

	internal static std.Int64Vector* UnfancyInt64VectorConst(std.Int64Vector* _Ptr)
	{
		return _Ptr;
	}

	internal static int Int64VectorDistanceTagged(std.Int64Vector** _First, std.Int64Vector** _Last, std.random_access_iterator_tag unused)
	{
		return (int)(((byte*)*_Last - (byte*)*_First) / 12);
	}

	internal static std.Int64Vector* GetUnwrappedInt64Vector(std.Int64Vector* _Src, int unused)
	{
		return _Src;
	}

	internal static void SeekInt64Vector(std.Int64Vector** _It, std.Int64Vector* _UIt)
	{
		*_It = _UIt;
	}

	internal static long* UnfancyInt64Const(long* _Ptr)
	{
		return _Ptr;
	}

	internal static int Int64DistanceTagged(long** _First, long** _Last, std.random_access_iterator_tag unused)
	{
		return (int)(((byte*)*_Last - (byte*)*_First) >> 3);
	}

	internal static long* GetUnwrappedInt64(long* _Src, int unused)
	{
		return _Src;
	}

	internal static std._Really_trivial_ptr_iterator_tag* Int64PtrCategory(std._Really_trivial_ptr_iterator_tag* tags, long** first, long** last)
	{
		return tags;
	}

	/// <summary>
	/// Long values are trivially copyable, so copying is one memmove of the whole byte range.
	/// </summary>
	internal static long* Int64UninitializedCopy(long* _First, long* _Last, long* _Dest, std.Int64Allocator* unused1, std._Really_trivial_ptr_iterator_tag unused2, std.true_type unused3)
	{
		return CopyMemmoveInt64(_First, _Last, _Dest);
	}

	internal static void SeekInt64(long** _It, long* _UIt)
	{
		*_It = _UIt;
	}

	internal static std.Int64Allocator* ForwardInt64Allocator(std.Int64Allocator* _Arg)
	{
		return _Arg;
	}

	internal static std.Int64VectorPair* Int64VectorPairInitWithAlloc(std.Int64VectorPair* self, std._One_then_variadic_args_t unused, std.Int64Allocator* _Val1)
	{
		ForwardInt64Allocator(_Val1);
		Int64VectorValClear((std.Int64VectorVal*)self);
		return self;
	}

	internal static std.WString* UnfancyWStringConst(std.WString* _Ptr)
	{
		return _Ptr;
	}

	internal static int WStringDistanceTagged(std.WString** _First, std.WString** _Last, std.random_access_iterator_tag unused)
	{
		return (int)(((byte*)*_Last - (byte*)*_First) / 24);
	}

	internal static std.WString* GetUnwrappedWString(std.WString* _Src, int unused)
	{
		return _Src;
	}

	internal static void SeekWString(std.WString** _It, std.WString* _UIt)
	{
		*_It = _UIt;
	}

	/// <summary>
	/// Tidies the vector, then frees its 12-byte header only when bit 0 of flags is set.
	/// </summary>
	internal static void* Int64VectorScalarDelete(std.Int64Vector* self, uint flags)
	{
		Int64VectorDestroy(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 12u);
		}
		return self;
	}

	internal static void* WStringScalarDelete(std.WString* self, uint flags)
	{
		WStringDestruct(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 24u);
		}
		return self;
	}

	/// <summary>
	/// Same commit rule as ColumnBackoutRelease: first is set equal to last, so the later destroy
	/// covers nothing.
	/// </summary>
	internal static std.WString* WStringBackoutRelease(std.WStringBackout* self)
	{
		*(std.WString**)self = *(std.WString**)((byte*)self + 4);
		return *(std.WString**)((byte*)self + 4);
	}

	internal static void WStringBackoutDestroy(std.WStringBackout* self)
	{
		DestroyWStringRange(*(std.WString**)self, *(std.WString**)((byte*)self + 4), *(std.WStringAllocator**)((byte*)self + 8));
	}

	internal static std.WStringBackout* WStringBackoutInit(std.WStringBackout* self, std.WString* _Dest, std.WStringAllocator* _Al_)
	{
		*(std.WString**)self = _Dest;
		*(std.WString**)((byte*)self + 4) = _Dest;
		*(std.WStringAllocator**)((byte*)self + 8) = _Al_;
		return self;
	}

	internal static std.Int64Vector* Int64VectorBackoutRelease(std.Int64VectorBackout* self)
	{
		*(std.Int64Vector**)self = *(std.Int64Vector**)((byte*)self + 4);
		return *(std.Int64Vector**)((byte*)self + 4);
	}

	internal static void Int64VectorBackoutDestroy(std.Int64VectorBackout* self)
	{
		DestroyInt64VectorRange(*(std.Int64Vector**)self, *(std.Int64Vector**)((byte*)self + 4), *(std.Int64VectorAllocator**)((byte*)self + 8));
	}

	internal static std.Int64VectorBackout* Int64VectorBackoutInit(std.Int64VectorBackout* self, std.Int64Vector* _Dest, std.Int64VectorAllocator* _Al_)
	{
		*(std.Int64Vector**)self = _Dest;
		*(std.Int64Vector**)((byte*)self + 4) = _Dest;
		*(std.Int64VectorAllocator**)((byte*)self + 8) = _Al_;
		return self;
	}

	internal static std.Int64Vector* ForwardInt64VectorConst(std.Int64Vector* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Move-constructs at last, then advances 12 bytes, so only finished elements fall inside the
	/// cleanup range.
	/// </summary>
	internal static void Int64VectorBackoutEmplace(std.Int64VectorBackout* self, std.Int64Vector* value)
	{
		ConstructInt64VectorMove(*(std.Int64VectorAllocator**)((byte*)self + 8), UnfancyInt64Vector(*(std.Int64Vector**)((byte*)self + 4)), ForwardInt64VectorMove(value));
		*(std.Int64Vector**)((byte*)self + 4) = (std.Int64Vector*)((byte*)*(std.Int64Vector**)((byte*)self + 4) + 12);
	}

	/// <summary>
	/// Returns one past the last written element: copying 3 longs moves 24 bytes and returns dest +
	/// 24. memmove allows overlapping ranges.
	/// </summary>
	internal static long* CopyMemmoveInt64(long* _First, long* _Last, long* _Dest)
	{
		sbyte* first = (sbyte*)_First;
		sbyte* dest = (sbyte*)_Dest;
		uint byteCount = (uint)((sbyte*)_Last - first);
		memmove(dest, first, byteCount);
		return (long*)(dest + byteCount);
	}

	internal static std._Really_trivial_ptr_iterator_tag* Int64PtrCategoryMove(std._Really_trivial_ptr_iterator_tag* tags, long** first, long** last)
	{
		return tags;
	}

	internal static long* Int64UninitializedMoveRange(long* _First, long* _Last, long* _Dest, std.Int64Allocator* unused1, std._Really_trivial_ptr_iterator_tag unused2, std.true_type unused3)
	{
		return CopyMemmoveInt64(_First, _Last, _Dest);
	}

	internal static void WStringBackoutEmplace(std.WStringBackout* self, std.WString* value)
	{
		ConstructWString(*(std.WStringAllocator**)((byte*)self + 8), UnfancyWString(*(std.WString**)((byte*)self + 4)), ForwardWString(value));
		*(std.WString**)((byte*)self + 4) = (std.WString*)((byte*)*(std.WString**)((byte*)self + 4) + 24);
	}

	internal static std.Int64Vector* ForwardInt64VectorMove(std.Int64Vector* _Arg)
	{
		return _Arg;
	}

	internal static void ConstructInt64VectorMove(std.Int64VectorAllocator* unused, std.Int64Vector* _Ptr, std.Int64Vector* source)
	{
		Int64VectorMoveConstruct((std.Int64Vector*)@new(12u, _Ptr), ForwardInt64VectorMove(source));
	}

	/// <summary>
	/// Takes the source's three pointers and nulls them, so the buffer ends up owned by self alone
	/// and the source becomes a valid empty vector.
	/// </summary>
	internal static void Int64VectorMoveFrom(std.Int64Vector* self, std.Int64Vector* _Right, std.true_type unused)
	{
		Int64VectorSwapProxy((std.Int64VectorBase*)self, (std.Int64VectorBase*)_Right);
		*Int64VectorFirstRef((std.Int64VectorBase*)self) = *Int64VectorFirstRef((std.Int64VectorBase*)_Right);
		*Int64VectorLastRef((std.Int64VectorBase*)self) = *Int64VectorLastRef((std.Int64VectorBase*)_Right);
		*Int64VectorEndRef((std.Int64VectorBase*)self) = *Int64VectorEndRef((std.Int64VectorBase*)_Right);
		*Int64VectorFirstRef((std.Int64VectorBase*)_Right) = null;
		*Int64VectorLastRef((std.Int64VectorBase*)_Right) = null;
		*Int64VectorEndRef((std.Int64VectorBase*)_Right) = null;
	}

	internal static void Int64VectorSwapProxy(std.Int64VectorBase* self, std.Int64VectorBase* _Right)
	{
		ContainerSwapProxy((std._Container_base0*)Int64VectorData(self), (std._Container_base0*)Int64VectorData(_Right));
	}

	internal static std.Int64Allocator* ForwardInt64AllocatorConst(std.Int64Allocator* _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ListFilesIteratorNotEqual(std.ListFilesConstIterator* self, std.ListFilesConstIterator* _Right)
	{
		return !ListFilesIteratorEqual(self, _Right);
	}

	/// <summary>
	/// Dereferencing returns the element pointer the iterator holds, without any range check.
	/// </summary>
	internal static ListFiles* ListFilesIteratorDeref(std.ListFilesIterator* self)
	{
		return UnfancyListFiles(ListFilesIteratorPtr((std.ListFilesConstIterator*)self));
	}

	internal static ListFiles* UnfancyListFiles(ListFiles* _Ptr)
	{
		return _Ptr;
	}

	internal static void FilesInfoVectorPushBack(std.FilesInfoVector* self, IOFilesInfo* _Val)
	{
		FilesInfoVectorEmplaceBack(self, _Val);
	}

	/// <summary>
	/// FilesInfo elements are 8 bytes. Same capacity test and fallback to reallocation as the other
	/// vectors.
	/// </summary>
	internal static void FilesInfoVectorEmplaceBack(std.FilesInfoVector* self, IOFilesInfo* value)
	{
		if (FilesInfoVectorHasUnusedCapacity(self))
		{
			FilesInfoVectorEmplaceInPlace(self, ForwardFilesInfo(value));
		}
		else
		{
			FilesInfoVectorEmplaceReallocate(self, *FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self), ForwardFilesInfo(value));
		}
	}

	internal static void FilesInfoVectorEmplaceInPlace(std.FilesInfoVector* self, IOFilesInfo* value)
	{
		ConstructFilesInfo(FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self), UnfancyFilesInfo(*FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self)), ForwardFilesInfo(value));
		FilesInfoVectorOrphanRange(self, *FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self), *FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self));
		IOFilesInfo** lastRef = FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self);
		*lastRef = (IOFilesInfo*)((byte*)*lastRef + 8);
	}

	internal static void FilesInfoVectorDestroy(std.FilesInfoVector* self)
	{
		FilesInfoVectorTidy(self);
	}

	internal static std.FilesInfoVector* FilesInfoVectorConstruct(std.FilesInfoVector* self)
	{
		FilesInfoVectorValInit((std.FilesInfoVectorBase*)self);
		return self;
	}

	/// <summary>
	/// ListFiles elements are 32 bytes, so shifting right by 5 turns bytes into a count.
	/// </summary>
	internal static uint ListFilesVectorSize(std.ListFilesVector* self)
	{
		return (uint)(((byte*)*ListFilesVectorLastRefConst((std.ListFilesVectorBase*)self) - (byte*)*ListFilesVectorFirstRefConst((std.ListFilesVectorBase*)self)) >> 5);
	}

	/// <summary>
	/// End is built from last and begin from first. Neither needs a node lookup.
	/// </summary>
	internal static std.ListFilesIterator* ListFilesVectorEnd(std.ListFilesVector* self, std.ListFilesIterator* result)
	{
		ListFilesIteratorInit(result, *ListFilesVectorLastRef((std.ListFilesVectorBase*)self), (std._Container_base0*)AddressOfListFilesData(ListFilesVectorData((std.ListFilesVectorBase*)self)));
		return result;
	}

	internal static std.ListFilesIterator* ListFilesVectorBegin(std.ListFilesVector* self, std.ListFilesIterator* result)
	{
		ListFilesIteratorInit(result, *ListFilesVectorFirstRef((std.ListFilesVectorBase*)self), (std._Container_base0*)AddressOfListFilesData(ListFilesVectorData((std.ListFilesVectorBase*)self)));
		return result;
	}

	internal static void ListFilesVectorDestroy(std.ListFilesVector* self)
	{
		ListFilesVectorTidy(self);
	}

	internal static std.ListFilesVector* ListFilesVectorConstruct(std.ListFilesVector* self)
	{
		ListFilesVectorValInit((std.ListFilesVectorBase*)self);
		return self;
	}

	/// <summary>
	/// The caller must keep _Pos below WStringVectorSize. The address is first + _Pos × 24, so
	/// position 2 is 48 bytes in.
	/// </summary>
	internal static std.WString* WStringVectorAt(std.WStringVector* self, uint _Pos)
	{
		return (std.WString*)((byte*)*WStringVectorFirstRef((std.WStringVectorBase*)self) + (int)(_Pos * 24u));
	}

	internal static void WStringVectorPushBackMove(std.WStringVector* self, std.WString* _Val)
	{
		WStringVectorEmplaceBackMove(self, _Val);
	}

	internal static void WStringVectorEmplaceBackMove(std.WStringVector* self, std.WString* value)
	{
		if (WStringVectorHasUnusedCapacity(self))
		{
			WStringVectorEmplaceInPlaceMove(self, ForwardWStringMove(value));
		}
		else
		{
			WStringVectorEmplaceReallocateMove(self, *WStringVectorLastRef((std.WStringVectorBase*)self), ForwardWStringMove(value));
		}
	}

	internal static void WStringVectorEmplaceInPlaceMove(std.WStringVector* self, std.WString* value)
	{
		ConstructWStringMove(WStringVectorAlloc((std.WStringVectorBase*)self), UnfancyWString(*WStringVectorLastRef((std.WStringVectorBase*)self)), ForwardWStringMove(value));
		WStringVectorOrphanRange(self, *WStringVectorLastRef((std.WStringVectorBase*)self), *WStringVectorLastRef((std.WStringVectorBase*)self));
		std.WString** lastRef = WStringVectorLastRef((std.WStringVectorBase*)self);
		*lastRef = (std.WString*)((byte*)*lastRef + 24);
	}

	internal static std.FilesInfoAllocator* FilesInfoAllocatorCopy(std.FilesInfoAllocator* self, std.FilesInfoAllocator* _Al)
	{
		return self;
	}

	internal static IOFilesInfo** FilesInfoVectorLastRefConst(std.FilesInfoVectorBase* self)
	{
		return (IOFilesInfo**)((byte*)FilesInfoVectorDataConst(self) + 4);
	}

	internal static IOFilesInfo** FilesInfoVectorLastRef(std.FilesInfoVectorBase* self)
	{
		return (IOFilesInfo**)((byte*)FilesInfoVectorData(self) + 4);
	}

	internal static IOFilesInfo** FilesInfoVectorFirstRefConst(std.FilesInfoVectorBase* self)
	{
		return (IOFilesInfo**)FilesInfoVectorDataConst(self);
	}

	internal static IOFilesInfo** FilesInfoVectorFirstRef(std.FilesInfoVectorBase* self)
	{
		return (IOFilesInfo**)FilesInfoVectorData(self);
	}

	internal static std.FilesInfoAllocator* FilesInfoVectorAllocConst(std.FilesInfoVectorBase* self)
	{
		return FilesInfoVectorPairAllocConst((std.FilesInfoVectorPair*)self);
	}

	internal static std.FilesInfoAllocator* FilesInfoVectorAlloc(std.FilesInfoVectorBase* self)
	{
		return FilesInfoVectorPairAlloc((std.FilesInfoVectorPair*)self);
	}

	internal static std.FilesInfoVectorBase* FilesInfoVectorValInit(std.FilesInfoVectorBase* self)
	{
		FilesInfoVectorPairInit((std.FilesInfoVectorPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ListFilesIteratorEqual(std.ListFilesConstIterator* self, std.ListFilesConstIterator* _Right)
	{
		ListFilesIteratorCompat(self, _Right);
		// Two iterators are equal when they hold the same element pointer. The compatibility check
		// before it is empty.
		return *(ListFiles**)self == *(ListFiles**)_Right;
	}

	internal static ListFiles* ListFilesIteratorPtr(std.ListFilesConstIterator* self)
	{
		return *(ListFiles**)self;
	}

	internal static std.ListFilesIterator* ListFilesIteratorIncrement(std.ListFilesIterator* self)
	{
		ListFilesConstIteratorIncrement((std.ListFilesConstIterator*)self);
		return self;
	}

	internal static std.ListFilesIterator* ListFilesIteratorInit(std.ListFilesIterator* self, ListFiles* _Parg, std._Container_base0* _Pvector)
	{
		ListFilesConstIteratorInit((std.ListFilesConstIterator*)self, _Parg, _Pvector);
		return self;
	}

	internal static ListFiles** ListFilesVectorLastRefConst(std.ListFilesVectorBase* self)
	{
		return (ListFiles**)((byte*)ListFilesVectorDataConst(self) + 4);
	}

	internal static ListFiles** ListFilesVectorLastRef(std.ListFilesVectorBase* self)
	{
		return (ListFiles**)((byte*)ListFilesVectorData(self) + 4);
	}

	internal static ListFiles** ListFilesVectorFirstRefConst(std.ListFilesVectorBase* self)
	{
		return (ListFiles**)ListFilesVectorDataConst(self);
	}

	internal static ListFiles** ListFilesVectorFirstRef(std.ListFilesVectorBase* self)
	{
		return (ListFiles**)ListFilesVectorData(self);
	}

	internal static std.ListFilesVectorVal* ListFilesVectorData(std.ListFilesVectorBase* self)
	{
		return ListFilesVectorPairData((std.ListFilesVectorPair*)self);
	}

	internal static std.ListFilesVectorBase* ListFilesVectorValInit(std.ListFilesVectorBase* self)
	{
		ListFilesVectorPairInit((std.ListFilesVectorPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	internal static void FilesInfoVectorOrphanRange(std.FilesInfoVector* self, IOFilesInfo* first, IOFilesInfo* last)
	{
	}

	internal static void FilesInfoVectorTidy(std.FilesInfoVector* self)
	{
		FilesInfoVectorOrphanAll((std.FilesInfoVectorBase*)self);
		if (*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) != null)
		{
			FilesInfoVectorDestroyRange(self, *FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self), *FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self));
			FilesInfoDeallocate(FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self), *FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self), FilesInfoVectorCapacity(self));
			*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) = null;
			*FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self) = null;
			*FilesInfoVectorEndRef((std.FilesInfoVectorBase*)self) = null;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool FilesInfoVectorBuy(std.FilesInfoVector* self, uint _Newcapacity)
	{
		*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) = null;
		*FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self) = null;
		*FilesInfoVectorEndRef((std.FilesInfoVectorBase*)self) = null;
		if (_Newcapacity == 0u)
		{
			return false;
		}
		if (_Newcapacity > FilesInfoVectorMaxSize(self))
		{
			VectorLengthError();
		}
		*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) = FilesInfoAllocate(FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self), _Newcapacity);
		*FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self) = *FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self);
		*FilesInfoVectorEndRef((std.FilesInfoVectorBase*)self) = (IOFilesInfo*)((byte*)*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) + (int)_Newcapacity * 8);
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool FilesInfoVectorHasUnusedCapacity(std.FilesInfoVector* self)
	{
		return *FilesInfoVectorEndRefConst((std.FilesInfoVectorBase*)self) != *FilesInfoVectorLastRefConst((std.FilesInfoVectorBase*)self);
	}

	internal static uint FilesInfoVectorSize(std.FilesInfoVector* self)
	{
		return (uint)(((byte*)*FilesInfoVectorLastRefConst((std.FilesInfoVectorBase*)self) - (byte*)*FilesInfoVectorFirstRefConst((std.FilesInfoVectorBase*)self)) >> 3);
	}

	internal static void ListFilesVectorTidy(std.ListFilesVector* self)
	{
		ListFilesVectorOrphanAll((std.ListFilesVectorBase*)self);
		if (*ListFilesVectorFirstRef((std.ListFilesVectorBase*)self) != null)
		{
			ListFilesVectorDestroyRange(self, *ListFilesVectorFirstRef((std.ListFilesVectorBase*)self), *ListFilesVectorLastRef((std.ListFilesVectorBase*)self));
			ListFilesDeallocate(ListFilesVectorAlloc((std.ListFilesVectorBase*)self), *ListFilesVectorFirstRef((std.ListFilesVectorBase*)self), ListFilesVectorCapacity(self));
			*ListFilesVectorFirstRef((std.ListFilesVectorBase*)self) = null;
			*ListFilesVectorLastRef((std.ListFilesVectorBase*)self) = null;
			*ListFilesVectorEndRef((std.ListFilesVectorBase*)self) = null;
		}
	}

	internal static std.FilesInfoAllocator* FilesInfoVectorPairAllocConst(std.FilesInfoVectorPair* self)
	{
		return (std.FilesInfoAllocator*)self;
	}

	internal static std.FilesInfoAllocator* FilesInfoVectorPairAlloc(std.FilesInfoVectorPair* self)
	{
		return (std.FilesInfoAllocator*)self;
	}

	internal static IOFilesInfo** FilesInfoVectorEndRefConst(std.FilesInfoVectorBase* self)
	{
		return (IOFilesInfo**)((byte*)FilesInfoVectorDataConst(self) + 8);
	}

	internal static IOFilesInfo** FilesInfoVectorEndRef(std.FilesInfoVectorBase* self)
	{
		return (IOFilesInfo**)((byte*)FilesInfoVectorData(self) + 8);
	}

	internal static std.FilesInfoVectorVal* FilesInfoVectorDataConst(std.FilesInfoVectorBase* self)
	{
		return FilesInfoVectorPairDataConst((std.FilesInfoVectorPair*)self);
	}

	internal static std.FilesInfoVectorVal* FilesInfoVectorData(std.FilesInfoVectorBase* self)
	{
		return FilesInfoVectorPairData((std.FilesInfoVectorPair*)self);
	}

	internal static void FilesInfoVectorOrphanAll(std.FilesInfoVectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)FilesInfoVectorData(self));
	}

	internal static std.ListFilesVectorVal* ListFilesVectorPairData(std.ListFilesVectorPair* self)
	{
		return (std.ListFilesVectorVal*)self;
	}

	internal static void ListFilesIteratorCompat(std.ListFilesConstIterator* self, std.ListFilesConstIterator* _Right)
	{
	}

	/// <summary>
	/// Moves one 32-byte ListFiles element forward.
	/// </summary>
	internal static std.ListFilesConstIterator* ListFilesConstIteratorIncrement(std.ListFilesConstIterator* self)
	{
		*(ListFiles**)self = (ListFiles*)((byte*)*(ListFiles**)self + 32);
		return self;
	}

	internal static std.ListFilesConstIterator* ListFilesConstIteratorInit(std.ListFilesConstIterator* self, ListFiles* _Parg, std._Container_base0* _Pvector)
	{
		*(ListFiles**)self = _Parg;
		IteratorAdoptNone((std._Iterator_base0*)self, _Pvector);
		return self;
	}

	internal static ListFiles** ListFilesVectorEndRef(std.ListFilesVectorBase* self)
	{
		return (ListFiles**)((byte*)ListFilesVectorData(self) + 8);
	}

	internal static std.ListFilesVectorVal* ListFilesVectorDataConst(std.ListFilesVectorBase* self)
	{
		return ListFilesVectorPairDataConst((std.ListFilesVectorPair*)self);
	}

	internal static std.ListFilesAllocator* ListFilesVectorAlloc(std.ListFilesVectorBase* self)
	{
		return ListFilesVectorPairAlloc((std.ListFilesVectorPair*)self);
	}

	internal static void ListFilesVectorOrphanAll(std.ListFilesVectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)ListFilesVectorData(self));
	}

	internal static void FilesInfoVectorDestroyRange(std.FilesInfoVector* self, IOFilesInfo* _First, IOFilesInfo* _Last)
	{
		DestroyFilesInfoRange(_First, _Last, FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self));
	}

	internal static uint FilesInfoVectorCapacity(std.FilesInfoVector* self)
	{
		return (uint)(((byte*)*FilesInfoVectorEndRefConst((std.FilesInfoVectorBase*)self) - (byte*)*FilesInfoVectorFirstRefConst((std.FilesInfoVectorBase*)self)) >> 3);
	}

	/// <summary>
	/// Uses Int64ByteSize because FilesInfo elements are also 8 bytes. That keeps the byte count
	/// equal to the count × 8 that FilesInfoDeallocate frees.
	/// </summary>
	internal static IOFilesInfo* FilesInfoAllocate(std.FilesInfoAllocator* self, uint _Count)
	{
		return (IOFilesInfo*)AllocateMemory(Int64ByteSize(_Count));
	}

	internal static void FilesInfoDeallocate(std.FilesInfoAllocator* self, IOFilesInfo* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 8u);
	}

	internal static void ListFilesVectorDestroyRange(std.ListFilesVector* self, ListFiles* _First, ListFiles* _Last)
	{
		DestroyListFilesRange(_First, _Last, ListFilesVectorAlloc((std.ListFilesVectorBase*)self));
	}

	internal static uint ListFilesVectorCapacity(std.ListFilesVector* self)
	{
		return (uint)(((byte*)*ListFilesVectorEndRefConst((std.ListFilesVectorBase*)self) - (byte*)*ListFilesVectorFirstRefConst((std.ListFilesVectorBase*)self)) >> 5);
	}

	internal static void ListFilesDeallocate(std.ListFilesAllocator* self, ListFiles* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 32u);
	}

	internal static std.FilesInfoVectorVal* FilesInfoVectorPairDataConst(std.FilesInfoVectorPair* self)
	{
		return (std.FilesInfoVectorVal*)self;
	}

	internal static std.FilesInfoVectorVal* FilesInfoVectorPairData(std.FilesInfoVectorPair* self)
	{
		return (std.FilesInfoVectorVal*)self;
	}

	/// <summary>
	/// The same limit as for longs, because both element types are 8 bytes.
	/// </summary>
	internal static uint FilesInfoMaxSize(std.FilesInfoAllocator* unused)
	{
		return 536870911u;
	}

	internal static std.ListFilesVectorVal* ListFilesVectorPairDataConst(std.ListFilesVectorPair* self)
	{
		return (std.ListFilesVectorVal*)self;
	}

	internal static std.ListFilesAllocator* ListFilesVectorPairAlloc(std.ListFilesVectorPair* self)
	{
		return (std.ListFilesAllocator*)self;
	}

	internal static ListFiles** ListFilesVectorEndRefConst(std.ListFilesVectorBase* self)
	{
		return (ListFiles**)((byte*)ListFilesVectorDataConst(self) + 8);
	}

	internal static IOFilesInfo* ForwardFilesInfo(IOFilesInfo* _Arg)
	{
		return _Arg;
	}

	internal static IOFilesInfo* UnfancyFilesInfo(IOFilesInfo* _Ptr)
	{
		return _Ptr;
	}

	internal static std.FilesInfoVectorBase* FilesInfoVectorValConstruct(std.FilesInfoVectorBase* self, std.FilesInfoAllocator* _Al)
	{
		FilesInfoVectorPairInitWithAlloc((std.FilesInfoVectorPair*)self, default(std._One_then_variadic_args_t), ForwardFilesInfoAllocator(_Al));
		return self;
	}

	internal static IOFilesInfo* FilesInfoVectorUninitializedCopy(std.FilesInfoVector* self, IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest)
	{
		return UninitializedCopyFilesInfos(_First, _Last, _Dest, FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self));
	}

	internal static std.ListFilesVectorVal* AddressOfListFilesData(std.ListFilesVectorVal* _Val)
	{
		return _Val;
	}

	internal static std.WString* ForwardWStringMove(std.WString* _Arg)
	{
		return _Arg;
	}

	internal static void ConstructWStringMove(std.WStringAllocator* unused, std.WString* _Ptr, std.WString* source)
	{
		WStringMoveConstruct((std.WString*)@new(24u, _Ptr), ForwardWStringMove(source));
	}

	internal static std.FilesInfoVectorPair* FilesInfoVectorPairInit(std.FilesInfoVectorPair* self, std._Zero_then_variadic_args_t unused)
	{
		FilesInfoAllocatorInit((std.FilesInfoAllocator*)self);
		FilesInfoVectorValClear((std.FilesInfoVectorVal*)self);
		return self;
	}

	internal static std.ListFilesVectorPair* ListFilesVectorPairInit(std.ListFilesVectorPair* self, std._Zero_then_variadic_args_t unused)
	{
		ListFilesAllocatorInit((std.ListFilesAllocator*)self);
		ListFilesVectorValClear((std.ListFilesVectorVal*)self);
		return self;
	}

	internal static std.FilesInfoVectorVal* FilesInfoVectorValClear(std.FilesInfoVectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static std.ListFilesVectorVal* ListFilesVectorValClear(std.ListFilesVectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static void FilesInfoVectorChangeArray(std.FilesInfoVector* self, IOFilesInfo* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		FilesInfoVectorOrphanAll((std.FilesInfoVectorBase*)self);
		if (*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) != null)
		{
			FilesInfoVectorDestroyRange(self, *FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self), *FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self));
			FilesInfoDeallocate(FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self), *FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self), FilesInfoVectorCapacity(self));
		}
		*FilesInfoVectorFirstRef((std.FilesInfoVectorBase*)self) = _Newvec;
		*FilesInfoVectorLastRef((std.FilesInfoVectorBase*)self) = (IOFilesInfo*)((byte*)_Newvec + (int)_Newsize * 8);
		*FilesInfoVectorEndRef((std.FilesInfoVectorBase*)self) = (IOFilesInfo*)((byte*)_Newvec + (int)_Newcapacity * 8);
	}

	internal static uint FilesInfoVectorCalculateGrowth(std.FilesInfoVector* self, uint _Newsize)
	{
		uint oldCapacity = FilesInfoVectorCapacity(self);
		if (oldCapacity > FilesInfoVectorMaxSize(self) - oldCapacity / 2u)
		{
			return _Newsize;
		}
		uint geometric = oldCapacity + oldCapacity / 2u;
		return (geometric < _Newsize) ? _Newsize : geometric;
	}

	internal static IOFilesInfo* FilesInfoVectorUninitializedMove(std.FilesInfoVector* self, IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest)
	{
		return UninitializedMoveFilesInfos(_First, _Last, _Dest, FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self));
	}

	internal static std.FilesInfoAllocator* FilesInfoAllocatorInit(std.FilesInfoAllocator* self)
	{
		return self;
	}

	internal static std.ListFilesAllocator* ListFilesAllocatorInit(std.ListFilesAllocator* self)
	{
		return self;
	}

	internal static void FilesInfoVectorMoveRange(std.FilesInfoVector* self, IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest, std.true_type unused)
	{
		UninitializedMoveFilesInfos(_First, _Last, _Dest, FilesInfoVectorAlloc((std.FilesInfoVectorBase*)self));
	}

	internal static std.FilesInfoAllocator* ForwardFilesInfoAllocator(std.FilesInfoAllocator* _Arg)
	{
		return _Arg;
	}

	internal static std.FilesInfoVectorPair* FilesInfoVectorPairInitWithAlloc(std.FilesInfoVectorPair* self, std._One_then_variadic_args_t unused, std.FilesInfoAllocator* _Val1)
	{
		ForwardFilesInfoAllocator(_Val1);
		FilesInfoVectorValClear((std.FilesInfoVectorVal*)self);
		return self;
	}

	internal static int FilesInfoDistance(IOFilesInfo** _First, IOFilesInfo** _Last)
	{
		return FilesInfoDistanceTagged(_First, _Last, default(std.random_access_iterator_tag));
	}

	internal static void DestroyFilesInfoRange(IOFilesInfo* first, IOFilesInfo* last, std.FilesInfoAllocator* allocator, std.true_type unused)
	{
	}

	internal static void DestroyListFilesRange(ListFiles* first, ListFiles* last, std.ListFilesAllocator* allocator, std.true_type unused)
	{
	}

	internal static IOFilesInfo* UnfancyFilesInfoConst(IOFilesInfo* _Ptr)
	{
		return _Ptr;
	}

	internal static int FilesInfoDistanceTagged(IOFilesInfo** _First, IOFilesInfo** _Last, std.random_access_iterator_tag unused)
	{
		return (int)(((byte*)*_Last - (byte*)*_First) >> 3);
	}

	internal static IOFilesInfo* GetUnwrappedFilesInfo(IOFilesInfo* _Src, int unused)
	{
		return _Src;
	}

	internal static std._Really_trivial_ptr_iterator_tag* FilesInfoPtrCategory(std._Really_trivial_ptr_iterator_tag* tags, IOFilesInfo** first, IOFilesInfo** last)
	{
		return tags;
	}

	internal static IOFilesInfo* FilesInfoUninitializedCopyTagged(IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest, std.FilesInfoAllocator* unused1, std._Really_trivial_ptr_iterator_tag unused2, std.true_type unused3)
	{
		return CopyMemmoveFilesInfo(_First, _Last, _Dest);
	}

	internal static void SeekFilesInfo(IOFilesInfo** _It, IOFilesInfo* _UIt)
	{
		*_It = _UIt;
	}

	internal static std._Really_trivial_ptr_iterator_tag* FilesInfoPtrCategoryMove(std._Really_trivial_ptr_iterator_tag* tags, IOFilesInfo** first, IOFilesInfo** last)
	{
		return tags;
	}

	internal static IOFilesInfo* FilesInfoUninitializedMoveTagged(IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest, std.FilesInfoAllocator* unused1, std._Really_trivial_ptr_iterator_tag unused2, std.true_type unused3)
	{
		return CopyMemmoveFilesInfo(_First, _Last, _Dest);
	}

	/// <summary>
	/// Same contract as CopyMemmoveInt64: a plain overlapping-safe byte copy that returns the end
	/// of the written range.
	/// </summary>
	internal static IOFilesInfo* CopyMemmoveFilesInfo(IOFilesInfo* _First, IOFilesInfo* _Last, IOFilesInfo* _Dest)
	{
		sbyte* first = (sbyte*)_First;
		sbyte* dest = (sbyte*)_Dest;
		uint byteCount = (uint)((sbyte*)_Last - first);
		memmove(dest, first, byteCount);
		return (IOFilesInfo*)(dest + byteCount);
	}

	/// <summary>
	/// Hands the text pointer, the offset-16 length, the start offset and the character to
	/// WCharTraitsFind, which produces the result.
	/// </summary>
	internal static uint WStringFindChar(std.WString* self, [MarshalAs(UnmanagedType.U2)] char _Ch, uint _Off)
	{
		std.WStringVal* val = WStringValConst((std.WStringBase*)self);
		return WCharTraitsFind(WStringPtrConst(val), *(uint*)((byte*)val + 16), _Off, _Ch);
	}

	/// <summary>
	/// Measures with wcslen, so _Ptr must be terminated, then appends that many units.
	/// </summary>
	internal static std.WString* WStringAppend(std.WString* self, char* _Ptr)
	{
		return WStringAppend(self, _Ptr, ConvertSize(WCharTraitsLength(_Ptr)));
	}

	internal static void WStringPropagateAllocator(std.WStringBase* self, std.WCharAllocator* _Al)
	{
		PropagateWCharAllocator(WStringAlloc(self), _Al);
	}

	/// <summary>
	/// The allocator is stateless, so result is returned as the caller passed it.
	/// </summary>
	internal static std.WCharAllocator* WStringGetAllocator(std.WString* self, std.WCharAllocator* result)
	{
		WStringAllocConst((std.WStringBase*)self);
		return result;
	}

	/// <summary>
	/// Throws through StringPositionError if _Roff is past the end of _Right. _Count is then limited
	/// by WStringValClampSuffixSize before copying from offset _Roff, measured in characters, so the
	/// byte offset is _Roff * 2.
	/// </summary>
	internal static std.WString* WStringAssign(std.WString* self, std.WString* _Right, uint _Roff, uint _Count)
	{
		std.WStringVal* rightVal = WStringValConst((std.WStringBase*)_Right);
		WStringCheckOffset(rightVal, _Roff);
		_Count = WStringValClampSuffixSize(rightVal, _Roff, _Count);
		// _Roff counts UTF-16 units, so 3 becomes a 6-byte offset into the source buffer.
		return WStringAssign(self, (char*)((byte*)WStringPtrConst(rightVal) + (int)(_Roff * 2u)), _Count);
	}

	/// <summary>
	/// An offset equal to the length is allowed and selects an empty suffix. Only a larger offset
	/// throws.
	/// </summary>
	internal static void WStringCheckOffset(std.WStringVal* self, uint _Off)
	{
		if (*(uint*)((byte*)self + 16) < _Off)
		{
			StringPositionError();
		}
	}

	internal static std.WString* ForwardWStringLvalue(std.WString* _Val)
	{
		return _Val;
	}

	internal static void PropagateWCharAllocator(std.WCharAllocator* _Left, std.WCharAllocator* _Right)
	{
		PropagateWCharAllocator(_Left, _Right, default(std.true_type));
	}

	internal static std.WStringBase* WStringCopyConstructAlloc(std.WStringBase* self, std.WCharAllocator* _Al)
	{
		WStringPairInitCopyAlloc((std.WStringPair*)self, default(std._One_then_variadic_args_t), ForwardWCharAllocatorMove(_Al));
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool WCharTraitsEq(char* _Left, char* _Right)
	{
		return *(ushort*)_Left == *(ushort*)_Right;
	}

	internal static void PropagateWCharAllocator(std.WCharAllocator* _Left, std.WCharAllocator* _Right, std.true_type unused)
	{
		ForwardWCharAllocatorRef(_Right);
	}

	internal static std.WCharAllocator* ForwardWCharAllocatorMove(std.WCharAllocator* _Arg)
	{
		return _Arg;
	}

	internal static std.WStringPair* WStringPairInitCopyAlloc(std.WStringPair* self, std._One_then_variadic_args_t unused, std.WCharAllocator* _Val1)
	{
		ForwardWCharAllocatorMove(_Val1);
		WStringValTidyInit((std.WStringVal*)self);
		return self;
	}

	/// <summary>
	/// Writes _C into _N units one at a time and returns the start: wmemset(p, 'x', 3) fills
	/// p[0..2]. A count of 0 writes nothing.
	/// </summary>
	internal static char* wmemset(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
	{
		char* cursor = _S;
		while (0u < _N)
		{
			*cursor = _C;
			cursor++;
			_N--;
		}
		return _S;
	}

	/// <summary>
	/// The caller must keep _Pos below StringVectorSize. Elements are 24 bytes, so position 1 is 24
	/// bytes in.
	/// </summary>
	internal static std.String* StringVectorAt(std.StringVector* self, uint _Pos)
	{
		return (std.String*)((byte*)*StringVectorFirstRef((std.StringVectorBase*)self) + (int)(_Pos * 24u));
	}

	internal static uint StringVectorSize(std.StringVector* self)
	{
		return (uint)(((byte*)*StringVectorLastRefConst((std.StringVectorBase*)self) - (byte*)*StringVectorFirstRefConst((std.StringVectorBase*)self)) / 24);
	}

	internal static void StringVectorPushBack(std.StringVector* self, std.String* _Val)
	{
		StringVectorEmplaceBack(self, _Val);
	}

	internal static void StringVectorEmplaceBack(std.StringVector* self, std.String* value)
	{
		if (StringVectorHasUnusedCapacity(self))
		{
			StringVectorEmplaceInPlace(self, ForwardStringConst(value));
		}
		else
		{
			StringVectorEmplaceReallocate(self, *StringVectorLastRef((std.StringVectorBase*)self), ForwardStringConst(value));
		}
	}

	internal static void StringVectorEmplaceInPlace(std.StringVector* self, std.String* value)
	{
		// Copy-constructs at last, then advances 24 bytes, the same pattern as the wide-string
		// vector.
		ConstructStringCopy(StringVectorAlloc((std.StringVectorBase*)self), UnfancyString(*StringVectorLastRef((std.StringVectorBase*)self)), ForwardStringConst(value));
		StringVectorOrphanRange(self, *StringVectorLastRef((std.StringVectorBase*)self), *StringVectorLastRef((std.StringVectorBase*)self));
		std.String** lastRef = StringVectorLastRef((std.StringVectorBase*)self);
		*lastRef = (std.String*)((byte*)*lastRef + 24);
	}

	internal static void StringVectorDestroy(std.StringVector* self)
	{
		StringVectorTidy(self);
	}

	internal static std.StringVector* StringVectorConstruct(std.StringVector* self)
	{
		StringVectorValInit((std.StringVectorBase*)self);
		return self;
	}

	internal static std.String** StringVectorLastRefConst(std.StringVectorBase* self)
	{
		return (std.String**)((byte*)StringVectorDataConst(self) + 4);
	}

	internal static std.String** StringVectorLastRef(std.StringVectorBase* self)
	{
		return (std.String**)((byte*)StringVectorData(self) + 4);
	}

	internal static std.String** StringVectorFirstRefConst(std.StringVectorBase* self)
	{
		return (std.String**)StringVectorDataConst(self);
	}

	internal static std.String** StringVectorFirstRef(std.StringVectorBase* self)
	{
		return (std.String**)StringVectorData(self);
	}

	internal static std.StringAllocator* StringVectorAlloc(std.StringVectorBase* self)
	{
		return StringVectorPairAlloc((std.StringVectorPair*)self);
	}

	internal static std.StringVectorBase* StringVectorValInit(std.StringVectorBase* self)
	{
		StringVectorPairInit((std.StringVectorPair*)self, default(std._Zero_then_variadic_args_t));
		return self;
	}

	internal static void StringVectorOrphanRange(std.StringVector* self, std.String* first, std.String* last)
	{
	}

	internal static void StringVectorTidy(std.StringVector* self)
	{
		StringVectorOrphanAll((std.StringVectorBase*)self);
		if (*StringVectorFirstRef((std.StringVectorBase*)self) != null)
		{
			StringVectorDestroyRange(self, *StringVectorFirstRef((std.StringVectorBase*)self), *StringVectorLastRef((std.StringVectorBase*)self));
			StringVectorDeallocate(StringVectorAlloc((std.StringVectorBase*)self), *StringVectorFirstRef((std.StringVectorBase*)self), StringVectorCapacity(self));
			*StringVectorFirstRef((std.StringVectorBase*)self) = null;
			*StringVectorLastRef((std.StringVectorBase*)self) = null;
			*StringVectorEndRef((std.StringVectorBase*)self) = null;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool StringVectorHasUnusedCapacity(std.StringVector* self)
	{
		return *StringVectorEndRefConst((std.StringVectorBase*)self) != *StringVectorLastRefConst((std.StringVectorBase*)self);
	}

	internal static std.StringAllocator* StringVectorPairAlloc(std.StringVectorPair* self)
	{
		return (std.StringAllocator*)self;
	}

	internal static std.String** StringVectorEndRefConst(std.StringVectorBase* self)
	{
		return (std.String**)((byte*)StringVectorDataConst(self) + 8);
	}

	internal static std.String** StringVectorEndRef(std.StringVectorBase* self)
	{
		return (std.String**)((byte*)StringVectorData(self) + 8);
	}

	internal static std.StringVectorVal* StringVectorDataConst(std.StringVectorBase* self)
	{
		return StringVectorPairDataConst((std.StringVectorPair*)self);
	}

	internal static std.StringVectorVal* StringVectorData(std.StringVectorBase* self)
	{
		return StringVectorPairData((std.StringVectorPair*)self);
	}

	internal static void StringVectorOrphanAll(std.StringVectorBase* self)
	{
		ContainerOrphanAll((std._Container_base0*)StringVectorData(self));
	}

	internal static void StringVectorDestroyRange(std.StringVector* self, std.String* _First, std.String* _Last)
	{
		DestroyStringRange(_First, _Last, StringVectorAlloc((std.StringVectorBase*)self));
	}

	internal static uint StringVectorCapacity(std.StringVector* self)
	{
		return (uint)(((byte*)*StringVectorEndRefConst((std.StringVectorBase*)self) - (byte*)*StringVectorFirstRefConst((std.StringVectorBase*)self)) / 24);
	}

	internal static void StringVectorDeallocate(std.StringAllocator* self, std.String* _Ptr, uint _Count)
	{
		DeallocateMemory(_Ptr, _Count * 24u);
	}

	internal static std.StringVectorVal* StringVectorPairDataConst(std.StringVectorPair* self)
	{
		return (std.StringVectorVal*)self;
	}

	internal static std.StringVectorVal* StringVectorPairData(std.StringVectorPair* self)
	{
		return (std.StringVectorVal*)self;
	}

	internal static std.String* ForwardStringConst(std.String* _Arg)
	{
		return _Arg;
	}

	internal static std.String* UnfancyString(std.String* _Ptr)
	{
		return _Ptr;
	}

	internal static void ConstructStringCopy(std.StringAllocator* unused, std.String* _Ptr, std.String* source)
	{
		StringCopyConstruct((std.String*)@new(24u, _Ptr), ForwardStringConst(source));
	}

	internal static std.StringVectorPair* StringVectorPairInit(std.StringVectorPair* self, std._Zero_then_variadic_args_t unused)
	{
		StringAllocatorInit((std.StringAllocator*)self);
		StringVectorValClear((std.StringVectorVal*)self);
		return self;
	}

	internal static std.StringVectorVal* StringVectorValClear(std.StringVectorVal* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		return self;
	}

	internal static void StringVectorChangeArray(std.StringVector* self, std.String* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		StringVectorOrphanAll((std.StringVectorBase*)self);
		if (*StringVectorFirstRef((std.StringVectorBase*)self) != null)
		{
			StringVectorDestroyRange(self, *StringVectorFirstRef((std.StringVectorBase*)self), *StringVectorLastRef((std.StringVectorBase*)self));
			StringVectorDeallocate(StringVectorAlloc((std.StringVectorBase*)self), *StringVectorFirstRef((std.StringVectorBase*)self), StringVectorCapacity(self));
		}
		*StringVectorFirstRef((std.StringVectorBase*)self) = _Newvec;
		*StringVectorLastRef((std.StringVectorBase*)self) = (std.String*)((byte*)_Newvec + (int)_Newsize * 24);
		*StringVectorEndRef((std.StringVectorBase*)self) = (std.String*)((byte*)_Newvec + (int)_Newcapacity * 24);
	}

	internal static uint StringVectorCalculateGrowth(std.StringVector* self, uint _Newsize)
	{
		uint oldCapacity = StringVectorCapacity(self);
		if (oldCapacity > StringVectorMaxSize(self) - oldCapacity / 2u)
		{
			return _Newsize;
		}
		uint geometric = oldCapacity + oldCapacity / 2u;
		return (geometric < _Newsize) ? _Newsize : geometric;
	}

	internal static std.String* StringVectorUninitializedMove(std.StringVector* self, std.String* _First, std.String* _Last, std.String* _Dest)
	{
		return UninitializedMoveStrings(_First, _Last, _Dest, StringVectorAlloc((std.StringVectorBase*)self));
	}

	/// <summary>
	/// Narrow strings are also 24 bytes, so WStringByteSize gives the right byte count, and it
	/// matches StringVectorDeallocate's count × 24.
	/// </summary>
	internal static std.String* StringAllocate(std.StringAllocator* self, uint _Count)
	{
		return (std.String*)AllocateMemory(WStringByteSize(_Count));
	}

	internal static std.StringAllocator* StringAllocatorInit(std.StringAllocator* self)
	{
		return self;
	}

	internal static uint StringMaxSize(std.StringAllocator* unused)
	{
		return 178956970u;
	}

	internal static std.StringAllocator* StringVectorAllocConst(std.StringVectorBase* self)
	{
		return StringVectorPairAllocConst((std.StringVectorPair*)self);
	}

	internal static void StringVectorMoveRange(std.StringVector* self, std.String* _First, std.String* _Last, std.String* _Dest, std.true_type unused)
	{
		UninitializedMoveStrings(_First, _Last, _Dest, StringVectorAlloc((std.StringVectorBase*)self));
	}

	internal static std.StringAllocator* StringVectorPairAllocConst(std.StringVectorPair* self)
	{
		return (std.StringAllocator*)self;
	}

	internal static void DestroyStringRange(std.String* _First, std.String* _Last, std.StringAllocator* _Al, std.false_type unused)
	{
		while (_First != _Last)
		{
			DestroyString(_Al, UnfancyString(_First));
			_First = (std.String*)((byte*)_First + 24);
		}
	}

	internal static int StringDistance(std.String** _First, std.String** _Last)
	{
		return StringDistanceTagged(_First, _Last, default(std.random_access_iterator_tag));
	}

	internal static void DestroyString(std.StringAllocator* unused, std.String* _Ptr)
	{
		StringScalarDelete(_Ptr, 0u);
	}

	internal static std.String* UnfancyStringConst(std.String* _Ptr)
	{
		return _Ptr;
	}

	internal static int StringDistanceTagged(std.String** _First, std.String** _Last, std.random_access_iterator_tag unused)
	{
		return (int)(((byte*)*_Last - (byte*)*_First) / 24);
	}

	internal static std.String* GetUnwrappedString(std.String* _Src, int unused)
	{
		return _Src;
	}

	internal static void SeekString(std.String** _It, std.String* _UIt)
	{
		*_It = _UIt;
	}

	/// <summary>
	/// Destroys the string, then frees its 24 bytes only when bit 0 of flags is set.
	/// </summary>
	internal static void* StringScalarDelete(std.String* self, uint flags)
	{
		StringDestruct(self);
		if ((flags & 1u) != 0u)
		{
			delete(self, 24u);
		}
		return self;
	}

	internal static std.String* StringBackoutRelease(std.StringBackout* self)
	{
		*(std.String**)self = *(std.String**)((byte*)self + 4);
		return *(std.String**)((byte*)self + 4);
	}

	internal static void StringBackoutDestroy(std.StringBackout* self)
	{
		DestroyStringRange(*(std.String**)self, *(std.String**)((byte*)self + 4), *(std.StringAllocator**)((byte*)self + 8));
	}

	internal static std.StringBackout* StringBackoutInit(std.StringBackout* self, std.String* _Dest, std.StringAllocator* _Al_)
	{
		*(std.String**)self = _Dest;
		*(std.String**)((byte*)self + 4) = _Dest;
		*(std.StringAllocator**)((byte*)self + 8) = _Al_;
		return self;
	}

	internal static void StringBackoutEmplace(std.StringBackout* self, std.String* value)
	{
		ConstructStringMove(*(std.StringAllocator**)((byte*)self + 8), UnfancyString(*(std.String**)((byte*)self + 4)), ForwardStringMove(value));
		*(std.String**)((byte*)self + 4) = (std.String*)((byte*)*(std.String**)((byte*)self + 4) + 24);
	}

	internal static std.String* ForwardStringMove(std.String* _Arg)
	{
		return _Arg;
	}

	internal static void ConstructStringMove(std.StringAllocator* unused, std.String* _Ptr, std.String* source)
	{
		StringMoveConstruct((std.String*)@new(24u, _Ptr), ForwardStringMove(source));
	}

	/// <summary>
	/// _Off is a byte offset added straight to the text pointer. It is not checked against the
	/// length.
	/// </summary>
	internal static sbyte* StringCharAt(std.String* self, uint _Off)
	{
		std.StringVal* val = StringValConst((std.StringBase*)self);
		return (sbyte*)((byte*)StringPtrConst(val) + (int)_Off);
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		// Converts the signed count to uint and forwards it to the unsigned overload.
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	/// <summary>
	/// Carries both the exception that stopped the load and the one raised during cleanup, so
	/// neither is lost.
	/// </summary>
	internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
	{
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		// The handler is added to the module-wide uninitializer list. RegisterUninitializeHandlers
		// puts DomainUnloadHandler there.
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static Guid ToGuid(_GUID* guid)
	{
		// Reads 16 bytes in native order: a uint at 0, ushorts at 4 and 6, then single bytes 8 to
		// 15.
		return new Guid(*(uint*)guid, *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// True only when the stored reason value is greater than 1.
		return __scrt_native_dllmain_reason > 1u;
	}

	[SecuritySafeCritical]
	internal static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldInitializeNative()
	{
		// True when per-process initialization exists and has not run, or when native
		// initialization exists, has not run, and the startup state is still uninitialized.
		return (HasPerProcessInitialization() && !perProcessInitialized) || (HasNativeInitialization() && !nativeInitialized && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetDefaultDomainFlag()
	{
		return enteredDefaultDomain;
	}

	/// <summary>
	/// These reset helpers each return one shared field to its starting value: 0, false or
	/// NotStarted.
	/// </summary>
	internal static void ResetDomainInitialized()
	{
		domainInitialized = 0;
	}

	internal static void ResetUninitializing()
	{
		uninitializing = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		isDefaultDomain = false;
	}

	internal static void ResetPerDomainProgress()
	{
		perDomainProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetPerProcessProgress()
	{
		perProcessProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetVtableProgress()
	{
		vtableProgress = CrtImplementationDetails.Progress.NotStarted;
	}

	[SecuritySafeCritical]
	internal static void InitializeDefaultDomainChecked(CrtImplementationDetails.LanguageSupport* self)
	{
		// The message is set before the step runs, so a failure inside it is reported by
		// LanguageSupportInitialize's catch through GetLoadErrorMessage with this text.
		SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		RunKeepAliveInDefaultDomain();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RegisterUninitializeHandlers(CrtImplementationDetails.LanguageSupport* self)
	{
		// Same pattern: this message is what the load exception carries if registering
		// DomainUnloadHandler throws.
		SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnloadHandler));
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static int NativeExitCallback(void* cookie)
	{
		// Clears per-process state. _cexit runs, and the startup state resets, only when this
		// start path did the native initialization. nativeInitialized is cleared in both cases,
		// and the result is always 0.
		_exit_callback();
		perProcessInitialized = false;
		if (nativeInitializedByStart)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			nativeInitializedByStart = false;
		}
		nativeInitialized = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal static void DomainUnloadHandler(object sender, EventArgs e)
	{
		// Runs only in an initialized domain and only for the first caller to swap uninitializing
		// to 1. The shared count is decremented before this domain's exit callbacks run, and
		// reaching 0 also triggers UninitializeDefaultDomain.
		if (domainInitialized != 0 && Interlocked.Exchange(ref uninitializing, 1) == 0)
		{
			bool lastReference = Interlocked.Decrement(ref initializedDomainCount) == 0;
			RunAppExitCallbacks();
			if (lastReference)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void CleanupAfterFailure(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
	{
		// Repeats the unload steps after a failed load. An exception during cleanup is wrapped
		// together with the original; a thrown object that is not an Exception is reported as
		// null.
		try
		{
			bool lastReference = Interlocked.Decrement(ref initializedDomainCount) == 0;
			RunAppExitCallbacks();
			if (lastReference)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal static CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* self)
	{
		// Allocates the GCHandle slot that the load message helpers read and write.
		// LanguageSupportDestroy frees it.
		AllocLoadErrorMessage((gcroot*)self);
		return self;
	}

	[SecurityCritical]
	internal static void LanguageSupportDestroy(CrtImplementationDetails.LanguageSupport* self)
	{
		FreeLoadErrorMessage((gcroot*)self);
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* self)
	{
		// Records whether the domain count was raised, so the catch blocks undo it only when it
		// actually happened.
		bool incremented = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// The increment and the flag run in a finally block of an empty constrained
				// region, so the thread cannot be interrupted between them, which keeps the count
				// and the flag in step.
				Interlocked.Increment(ref initializedDomainCount);
				incremented = true;
			}
			LanguageSupportInitializeCore(self);
		}
		catch (Exception exception)
		{
			if (incremented)
			{
				CleanupAfterFailure(self, exception);
			}
			// The message reflects the last step that set one before the failure, and the caught
			// exception is attached as the inner exception.
			ThrowModuleLoadException(GetLoadErrorMessage((gcroot*)self), exception);
		}
		catch
		{
			if (incremented)
			{
				CleanupAfterFailure(self, null);
			}
			ThrowModuleLoadException(GetLoadErrorMessage((gcroot*)self), null);
		}
	}

	[SecuritySafeCritical]
	internal static string GetLoadErrorMessage(gcroot* self)
	{
		// The gcroot stores a GCHandle as a 32-bit int. Rebuilding the handle from it gives the
		// current message.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)self);
		return (string)gcHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static gcroot* SetLoadErrorMessage(gcroot* self, string message)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)self);
		gcHandle.Target = message;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void FreeLoadErrorMessage(gcroot* self)
	{
		// Frees the handle and zeroes the slot, so a stale value cannot be turned back into a
		// handle.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)self);
		gcHandle.Free();
		*(int*)self = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static gcroot* AllocLoadErrorMessage(gcroot* self)
	{
		// The handle starts with a null target. SetLoadErrorMessage fills it in later.
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)handle.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static ValueType GetLockHandle()
	{
		// Returns the handle boxed as a ValueType, or null when no lock handle exists.
		if (lockHandle != null)
		{
			return GCHandle.FromIntPtr(new IntPtr(lockHandle));
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void SetLockObject(object value)
	{
		// The handle is cleared first, so SetLockHandleTarget stores a new one instead of reusing
		// the old.
		lockHandle = null;
		SetLockHandleTarget(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return GetLockObject() != null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockRef()
	{
		// The first reference creates the lock object and resets the count, so the count runs from
		// 1 for a new lock.
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockRef()
	{
		// The handle is freed only when the last reference goes, which is when the count reaches
		// 0.
		lockRefCount--;
		if (lockRefCount == 0)
		{
			FreeLockHandle();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		// Returns false without waiting when no lock object exists. Otherwise it enters the
		// monitor and returns true.
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		// Mirrors TryEnterLock: it exits only if the lock object exists and reports whether it
		// did.
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		// Adds a reference, creating the lock if needed, then reports whether a lock object now
		// exists.
		AddLockRef();
		return IsLockInitialized();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void UninitializeLock()
	{
		ReleaseLockRef();
	}

	[SecurityCritical]
	internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, void*** __ponexitend_e, void*** __ponexitbegin_e)
	{
		delegate*<void> added = null;
		// A null function is rejected with -1 before the lock is taken.
		if (func == null)
		{
			return -1;
		}
		// No lock object means nothing is registered, and -1 is returned.
		if (TryEnterLock())
		{
			try
			{
				try
				{
					void** begin = (void**)DecodePointer(*__ponexitbegin_e);
					void** end = (void**)DecodePointer(*__ponexitend_e);
					int usedBytes = (int)((byte*)end - (byte*)begin);
					// Full when capacity - 1 is below the number of used slots. With 32 slots and
					// 128 bytes used (32 entries), 31 < 32 triggers growth; with 31 entries, 31 <
					// 31 is false and the append proceeds.
					if (*__pexit_list_size - 1 < (uint)usedBytes >> 2)
					{
						try
						{
							uint currentBytes = *__pexit_list_size * 4;
							// Grows by the current size, capped at 2048 bytes, and the slot count
							// by the same amount capped at 512. So 32 slots (128 bytes) become 64
							// slots (256 bytes), and 1000 slots become 1512.
							uint extraBytes = (currentBytes < 2048u) ? currentBytes : 2048u;
							IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(currentBytes + extraBytes)));
							// ReAllocHGlobal can move the block, so end is rebuilt from the byte
							// offset it had in the old block.
							end = (void**)((byte*)grown.ToPointer() + usedBytes);
							begin = (void**)grown.ToPointer();
							uint currentSize = *__pexit_list_size;
							uint extraSize = (512u < currentSize) ? 512u : currentSize;
							*__pexit_list_size = currentSize + extraSize;
						}
						catch (OutOfMemoryException)
						{
							// If the larger growth fails for lack of memory, a smaller increase of
							// 4 slots (16 bytes) is tried once. A second failure is swallowed by the
							// outer catch and -1 is returned.
							IntPtr grown = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(*__pexit_list_size * 4 + 16)));
							// Same rebasing as in the main growth path, applied to the smaller
							// fallback block.
							end = (void**)((byte*)grown.ToPointer() + ((byte*)end - (byte*)begin));
							begin = (void**)grown.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 4;
						}
					}
					*end = func;
					// The function goes into the first free slot and end moves past it. Both
					// bounds are re-encoded only after that.
					end++;
					added = func;
					*__ponexitbegin_e = (void**)EncodePointer(begin);
					*__ponexitend_e = (void**)EncodePointer(end);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				TryExitLock();
			}
			// added is set only after the append finishes, so an out-of-memory error caught above
			// leaves it null and the method returns -1.
			if (added != null)
			{
				return 0;
			}
		}
		return -1;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static int _initatexit_m()
	{
		// 128 bytes holds 32 four-byte slots. Begin equal to end marks an empty list. The result
		// is 1 only if the lock could be initialized.
		int result = 0;
		if (InitializeLock())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (void**)EncodePointer(block.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static int _initatexit_app_domain()
	{
		// Unlike _initatexit_m, this returns 1 even when the lock could not be initialized and no
		// list was created.
		if (InitializeLock())
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (void**)EncodePointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// Taken from a type known to live in this module, so the handle resolves tokens from this
		// module's own metadata.
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// The pointer value is treated as a metadata method token, resolved within this module,
		// and replaced by that method's native entry point.
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
