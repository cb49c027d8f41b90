using System;
using System.Runtime.InteropServices;

internal unsafe partial class ModuleFunctions
{
	/// <summary>
	/// The default domain has been entered. Process-wide in a mixed module; a plain static here.
	/// </summary>
	internal static bool enteredDefaultDomain;

	/// <summary>
	/// Per-process initialization is done.
	/// </summary>
	internal static bool perProcessInitialized;

	/// <summary>
	/// Native initialization is done.
	/// </summary>
	internal static bool nativeInitialized;

	/// <summary>
	/// Native initialization was done by this module's start, so its shut-down runs _cexit.
	/// </summary>
	internal static bool nativeInitializedByStart;

	/// <summary>
	/// Count of app domains that initialized the module.
	/// </summary>
	internal static int initializedDomainCount;

	/// <summary>
	/// Start of the process exit list, stored encoded with EncodePointer.
	/// </summary>
	internal static void** __onexitbegin_m;

	/// <summary>
	/// One past the last used slot of the process exit list, stored encoded with EncodePointer.
	/// </summary>
	internal static void** __onexitend_m;

	/// <summary>
	/// Capacity of the process exit list in 4-byte slots.
	/// </summary>
	internal static uint __exit_list_size;

	internal static __scrt_native_startup_state __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;

	/// <summary>
	/// No DllMain runs a managed start here, so there is no loader-lock reason: always safe.
	/// </summary>
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

	/// <summary>
	/// The module's start: runs on the first use of the module, as the module initializer does.
	/// </summary>
	static ModuleFunctions()
	{
		CrtImplementationDetails.LanguageSupport languageSupport;
		LanguageSupportConstruct(&languageSupport);
		try
		{
			LanguageSupportInitialize(&languageSupport);
		}
		finally
		{
			LanguageSupportDestroy(&languageSupport);
		}
	}

	/// <summary>
	/// The start sequence. Each stage sets its load error message first, so a failure names it.
	/// </summary>
	internal static void LanguageSupportInitializeCore(CrtImplementationDetails.LanguageSupport* self)
	{
		SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load during vtable initialization.\n");
		isDefaultDomain = AppDomain.CurrentDomain.IsDefaultAppDomain();
		enteredDefaultDomain |= isDefaultDomain;
		vtableProgress = CrtImplementationDetails.Progress.Started;
		vtableProgress = CrtImplementationDetails.Progress.Finished;
		if (isDefaultDomain)
		{
			SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load during native initialization.\n");
			__security_init_cookie();
			nativeInitialized = true;
			if (!__scrt_is_safe_for_managed_code() || __scrt_current_native_startup_state == __scrt_native_startup_state.initializing)
			{
				abort();
			}
			if (__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
			{
				nativeProgress = CrtImplementationDetails.Progress.Started;
				__scrt_current_native_startup_state = __scrt_native_startup_state.initializing;
				__scrt_current_native_startup_state = __scrt_native_startup_state.initialized;
				nativeInitializedByStart = true;
				nativeProgress = CrtImplementationDetails.Progress.Finished;
			}
			SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load during process initialization.\n");
			perProcessProgress = CrtImplementationDetails.Progress.Started;
			_initatexit_m();
			perProcessProgress = CrtImplementationDetails.Progress.Finished;
			perProcessInitialized = true;
		}
		else if (ShouldInitializeNative())
		{
			InitializeDefaultDomainChecked(self);
		}
		SetLoadErrorMessage((gcroot*)self, "The C++ module failed to load during appdomain initialization.\n");
		perDomainProgress = CrtImplementationDetails.Progress.Started;
		_initatexit_app_domain();
		perDomainProgress = CrtImplementationDetails.Progress.Finished;
		domainInitialized = 1;
		RegisterUninitializeHandlers(self);
	}

	internal static bool HasPerProcessInitialization()
	{
		return true;
	}

	internal static bool HasNativeInitialization()
	{
		return true;
	}

	/// <summary>
	/// Runs KeepAliveCallback for the default domain. No hosting API here can enter the default
	/// domain from another one, so it runs in the current domain.
	/// </summary>
	internal static void RunKeepAliveInDefaultDomain()
	{
		KeepAliveCallback(null);
	}

	/// <summary>
	/// The default domain's shut-down.
	/// </summary>
	internal static void UninitializeDefaultDomain()
	{
		if (enteredDefaultDomain)
		{
			NativeExitCallback(null);
		}
	}

	internal static void _exit_callback()
	{
		RunExitList(ref __onexitbegin_m, ref __onexitend_m, ref __exit_list_size);
	}

	internal static void _app_exit_callback()
	{
		RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain, ref __exit_list_size_app_domain);
	}

	/// <summary>
	/// Calls the list's functions from the last registered back to the first. A slot is nulled
	/// before its call; when a call registers more, the walk goes on from the list's new end. The
	/// list is freed afterwards, so a second run calls nothing.
	/// </summary>
	internal static void RunExitList(ref void** encodedBegin, ref void** encodedEnd, ref uint size)
	{
		if (size == 0u)
		{
			return;
		}
		void** begin = (void**)DecodePointer(encodedBegin);
		if (begin == null)
		{
			return;
		}
		void** end = (void**)DecodePointer(encodedEnd);
		void** savedBegin = begin;
		void** savedEnd = end;
		while (--end >= begin)
		{
			delegate*<void> function = (delegate*<void>)*end;
			if (function == null)
			{
				continue;
			}
			*end = null;
			function();
			void** newBegin = (void**)DecodePointer(encodedBegin);
			void** newEnd = (void**)DecodePointer(encodedEnd);
			if (newBegin != savedBegin || newEnd != savedEnd)
			{
				begin = savedBegin = newBegin;
				end = savedEnd = newEnd;
			}
		}
		Marshal.FreeHGlobal(new IntPtr(begin));
		encodedBegin = (void**)EncodePointer(null);
		encodedEnd = encodedBegin;
		size = 0u;
		UninitializeLock();
	}

	internal static void SetLockHandleTarget(object value)
	{
		if (lockHandle == null)
		{
			lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
			return;
		}
		GCHandle handle = (GCHandle)GetLockHandle();
		handle.Target = value;
	}

	internal static object GetLockObject()
	{
		ValueType handle = GetLockHandle();
		return (handle != null) ? ((GCHandle)handle).Target : null;
	}

	internal static void FreeLockHandle()
	{
		((GCHandle)GetLockHandle()).Free();
		lockHandle = null;
	}

	internal static void __ehvec_dtor(void* ptr, uint size, uint count, delegate*<void*, void> destructor)
	{
		byte* element = (byte*)ptr + size * count;
		while (count-- > 0u)
		{
			element -= size;
			destructor(element);
		}
	}
}
