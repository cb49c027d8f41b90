/*
 * Tests for module start-up and shut-down: the app-domain and process exit lists, the
 * reference-counted lock that guards them, clean-up after a failed load, and the domain unload
 * handler. All tests share global module state, so parallel runs are turned off and most tests
 * reset the app-domain list with _initatexit_app_domain after running it. Callbacks append
 * integers to one shared list so the order of exit calls can be checked. The last test tears the
 * module down and then starts it again, so other tests and the real exit still find it
 * initialized.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartTests
{
	/// <summary>
	/// First appends 1, Second appends 2 and RegistersSecond appends 3.
	/// </summary>
	private static readonly List<int> calls = new List<int>();

	private static void First()
	{
		calls.Add(1);
	}

	private static void Second()
	{
		calls.Add(2);
	}

	/// <summary>
	/// Registers another entry on the same list while that list is running, to check that such
	/// entries are still called.
	/// </summary>
	private static void RegistersSecond()
	{
		calls.Add(3);
		RegisterAppDomainExit(&Second);
	}

	private static void Throws()
	{
		throw new ApplicationException("clean-up");
	}

	/// <summary>
	/// Pins the size, end and begin globals of the app-domain list so _atexit_helper can grow the
	/// array and move its end in place. The tests expect 0 on success, and -1 for a null function
	/// or when the lock is gone.
	/// </summary>
	private static int RegisterAppDomainExit(delegate*<void> function)
	{
		fixed (uint* size = &ModuleFunctions.__exit_list_size_app_domain)
		fixed (void*** end = &ModuleFunctions.__onexitend_app_domain)
		fixed (void*** begin = &ModuleFunctions.__onexitbegin_app_domain)
		{
			return ModuleFunctions._atexit_helper(function, size, end, begin);
		}
	}

	/// <summary>
	/// Same as above, but for the process-wide list, which the unload handler runs only for the
	/// last domain.
	/// </summary>
	private static int RegisterProcessExit(delegate*<void> function)
	{
		fixed (uint* size = &ModuleFunctions.__exit_list_size)
		fixed (void*** end = &ModuleFunctions.__onexitend_m)
		fixed (void*** begin = &ModuleFunctions.__onexitbegin_m)
		{
			return ModuleFunctions._atexit_helper(function, size, end, begin);
		}
	}

	[Fact]
	public void FirstUseStartsTheModule()
	{
		// The module has already started before any test runs, so both progress flags read
		// Finished.
		Assert.Equal(1, ModuleFunctions.domainInitialized);
		Assert.Equal(CrtImplementationDetails.Progress.Finished, ModuleFunctions.perProcessProgress);
		Assert.Equal(CrtImplementationDetails.Progress.Finished, ModuleFunctions.perDomainProgress);
		calls.Clear();
		Assert.Equal(0, RegisterAppDomainExit(&First));
		ModuleFunctions._app_exit_callback();
		Assert.Equal(new[] { 1 }, calls);
		// Running the list leaves its size at 0, so it is set up again before another test
		// registers.
		ModuleFunctions._initatexit_app_domain();
	}

	[Fact]
	public void ExitListRunsLastRegisteredFirstAndOnlyOnce()
	{
		calls.Clear();
		// A null function is refused with -1 and nothing is added.
		Assert.Equal(-1, RegisterAppDomainExit(null));
		RegisterAppDomainExit(&First);
		RegisterAppDomainExit(&Second);
		ModuleFunctions._app_exit_callback();
		Assert.Equal(new[] { 2, 1 }, calls);
		Assert.Equal(0u, ModuleFunctions.__exit_list_size_app_domain);
		// The second run finds nothing, so no entry is called twice.
		ModuleFunctions._app_exit_callback();
		Assert.Equal(new[] { 2, 1 }, calls);
		ModuleFunctions._initatexit_app_domain();
	}

	[Fact]
	public void ExitListGrowsAndRunsWhatIsRegisteredWhileItRuns()
	{
		calls.Clear();
		for (int i = 0; i < 40; i++)
		{
			Assert.Equal(0, RegisterAppDomainExit(&First));
		}
		// With 40 entries registered the size reads 64, so this global counts allocated slots, not
		// entries.
		Assert.Equal(64u, ModuleFunctions.__exit_list_size_app_domain);
		RegisterAppDomainExit(&RegistersSecond);
		ModuleFunctions._app_exit_callback();
		Assert.Equal(42, calls.Count);
		// The last entry registered runs first (3), then the Second it added during the run (2),
		// then the forty First calls, 42 calls in all.
		Assert.Equal(new[] { 3, 2, 1 }, calls.GetRange(0, 3));
		Assert.All(calls.GetRange(2, 40), call => Assert.Equal(1, call));
		ModuleFunctions._initatexit_app_domain();
	}

	[Fact]
	public void LockCountsReferencesAndGoesAwayOnlyAtZero()
	{
		// The current count is saved so the loops can take it to zero and then restore it exactly.
		int references = ModuleFunctions.lockRefCount;
		object lockObject = ModuleFunctions.GetLockObject();
		Assert.True(ModuleFunctions.InitializeLock());
		// One release after one extra acquire leaves the count above zero, so the same lock object
		// remains.
		ModuleFunctions.UninitializeLock();
		Assert.Same(lockObject, ModuleFunctions.GetLockObject());
		for (int i = 0; i < references; i++)
		{
			ModuleFunctions.UninitializeLock();
		}
		// At zero the lock is gone: entering and exiting fail, and registration returns -1.
		Assert.False(ModuleFunctions.IsLockInitialized());
		Assert.False(ModuleFunctions.TryEnterLock());
		Assert.False(ModuleFunctions.TryExitLock());
		Assert.Equal(-1, RegisterAppDomainExit(&First));
		for (int i = 0; i < references; i++)
		{
			ModuleFunctions.InitializeLock();
		}
		Assert.True(ModuleFunctions.TryEnterLock());
		Assert.True(ModuleFunctions.TryExitLock());
	}

	[Fact]
	public void FailedCleanUpAfterAFailedLoadReportsBothExceptions()
	{
		RegisterAppDomainExit(&Throws);
		// Adds a domain, which the failed clean-up is expected to drop again, bringing the count
		// back to 1.
		Interlocked.Increment(ref ModuleFunctions.initializedDomainCount);
		CrtImplementationDetails.LanguageSupport support;
		ModuleFunctions.LanguageSupportConstruct(&support);
		Exception inner = new InvalidOperationException("stage");
		CrtImplementationDetails.ModuleLoadExceptionHandlerException error = null;
		try
		{
			// Throws is on the exit list, so the clean-up itself fails. That failure must be
			// reported together with the original load failure.
			ModuleFunctions.CleanupAfterFailure(&support, inner);
		}
		catch (CrtImplementationDetails.ModuleLoadExceptionHandlerException exception)
		{
			error = exception;
		}
		finally
		{
			ModuleFunctions.LanguageSupportDestroy(&support);
		}
		Assert.NotNull(error);
		Assert.Same(inner, error.InnerException);
		Assert.Equal("clean-up", error.NestedException.Message);
		Assert.Contains("clean-up", error.ToString());
		Assert.Equal(1, ModuleFunctions.initializedDomainCount);
		// Clean-up still emptied the list, so a new registration runs alone.
		calls.Clear();
		RegisterAppDomainExit(&First);
		ModuleFunctions._app_exit_callback();
		Assert.Equal(new[] { 1 }, calls);
		ModuleFunctions._initatexit_app_domain();
	}

	[Fact]
	public void DomainUnloadRunsTheProcessListOnlyForTheLastDomain()
	{
		calls.Clear();
		RegisterAppDomainExit(&First);
		RegisterProcessExit(&Second);
		// With two domains counted, the first unload runs only the app-domain list.
		Interlocked.Increment(ref ModuleFunctions.initializedDomainCount);
		ModuleFunctions.DomainUnloadHandler(null, EventArgs.Empty);
		// A second unload straight away adds no calls; the process list runs only after
		// ResetUninitializing and a fresh list.
		ModuleFunctions.DomainUnloadHandler(null, EventArgs.Empty);
		Assert.Equal(new[] { 1 }, calls);
		ModuleFunctions.ResetUninitializing();
		ModuleFunctions._initatexit_app_domain();
		// This is the last domain, so the process list runs too. The count, per-process flag,
		// native state and lock all return to their unstarted values.
		ModuleFunctions.DomainUnloadHandler(null, EventArgs.Empty);
		Assert.Equal(new[] { 1, 2 }, calls);
		Assert.Equal(0, ModuleFunctions.initializedDomainCount);
		Assert.False(ModuleFunctions.perProcessInitialized);
		Assert.Equal(__scrt_native_startup_state.uninitialized, ModuleFunctions.__scrt_current_native_startup_state);
		Assert.False(ModuleFunctions.IsLockInitialized());

		// Start again, as the module's start does, for the tests that follow and the real exit.
		ModuleFunctions.ResetUninitializing();
		CrtImplementationDetails.LanguageSupport support;
		ModuleFunctions.LanguageSupportConstruct(&support);
		try
		{
			// Repeats the module start. The finally block destroys the support object whether or
			// not this throws.
			ModuleFunctions.LanguageSupportInitialize(&support);
		}
		finally
		{
			ModuleFunctions.LanguageSupportDestroy(&support);
		}
		Assert.Equal(1, ModuleFunctions.initializedDomainCount);
		Assert.Equal(__scrt_native_startup_state.initialized, ModuleFunctions.__scrt_current_native_startup_state);
	}
}
