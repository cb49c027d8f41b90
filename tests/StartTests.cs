using System;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartTests
{
	private static readonly List<int> calls = new List<int>();

	private static void First()
	{
		calls.Add(1);
	}

	private static void Second()
	{
		calls.Add(2);
	}

	internal static int RegisterAppDomainExit(delegate*<void> function)
	{
		fixed (uint* size = &ModuleFunctions.__exit_list_size_app_domain)
		fixed (void*** end = &ModuleFunctions.__onexitend_app_domain)
		fixed (void*** begin = &ModuleFunctions.__onexitbegin_app_domain)
		{
			return ModuleFunctions._atexit_helper(function, size, end, begin);
		}
	}

	[Fact]
	public void FirstUseStartsTheModule()
	{
		Assert.Equal(1, ModuleFunctions.domainInitialized);
		Assert.Equal(b.Progress.Finished, ModuleFunctions.perProcessProgress);
		Assert.Equal(b.Progress.Finished, ModuleFunctions.perDomainProgress);
		calls.Clear();
		Assert.Equal(0, RegisterAppDomainExit(&First));
		ModuleFunctions._app_exit_callback();
		Assert.Equal(new[] { 1 }, calls);
		ModuleFunctions._initatexit_app_domain();
	}
}
