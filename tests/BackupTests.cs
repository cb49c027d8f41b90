/*
 * Drives the native device-backup filter and two guard-locked callbacks through ModuleFunctions,
 * laying out their memory by hand and reading it back at fixed offsets. The filter tests fill a
 * zeroed DeviceBackupCallback with an app list, a filter mask and a version.
 * DeviceBackupShouldBackupFile then judges each device and local file name against that state. The
 * stored app list points into the caller's AppListInfo array, so that array has to stay alive
 * while the callback is used.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using TS.Implement;
using Xunit;
using AppListInfo = libts.service.ios._AppListInfo;
using TSGuardLock = libts.core.TSGuardLock;

public unsafe class BackupTests
{
	/// <summary>
	/// A null string maps to a null pointer, which lets tests pass null names to the native side.
	/// </summary>
	private static sbyte* Ansi(string text)
	{
		return (text != null) ? (sbyte*)Marshal.StringToHGlobalAnsi(text) : null;
	}

	/// <summary>
	/// Zeroed so that every slot and setting a test leaves alone reads as null or zero. The
	/// empty-slot checks rely on this.
	/// </summary>
	private static DeviceBackupCallback* NewCallback()
	{
		DeviceBackupCallback* callback = (DeviceBackupCallback*)Marshal.AllocHGlobal(sizeof(DeviceBackupCallback));
		ModuleFunctions.memset(callback, 0, (uint)sizeof(DeviceBackupCallback));
		return callback;
	}

	/// <summary>
	/// Each entry is 64 bytes with its identifier pointer at byte 4. Entry 2 therefore keeps its
	/// pointer at byte 2 × 64 + 4 = 132, and all other bytes stay zero.
	/// </summary>
	private static AppListInfo* Apps(params string[] identifiers)
	{
		AppListInfo* apps = (AppListInfo*)Marshal.AllocHGlobal(sizeof(AppListInfo) * identifiers.Length);
		ModuleFunctions.memset(apps, 0, (uint)(sizeof(AppListInfo) * identifiers.Length));
		for (int i = 0; i < identifiers.Length; i++)
		{
			*(sbyte**)((byte*)apps + i * sizeof(AppListInfo) + 4) = Ansi(identifiers[i]);
		}
		return apps;
	}

	/// <summary>
	/// Slot 7 is read from bytes 12 + 7 × 4 = 40 to 43 of the callback.
	/// </summary>
	private static AppListInfo* Slot(DeviceBackupCallback* callback, int index)
	{
		return ((AppListInfo**)((byte*)callback + 12))[index];
	}

	private static bool ShouldBackup(DeviceBackupCallback* callback, string deviceFileName, string localFileName)
	{
		// Starts at -1, so a call that never writes the result fails the range check instead of
		// reading as false.
		int shouldBackupFile = -1;
		ModuleFunctions.DeviceBackupShouldBackupFile(callback, Ansi(deviceFileName), Ansi(localFileName), &shouldBackupFile);
		Assert.InRange(shouldBackupFile, 0, 1);
		return shouldBackupFile == 1;
	}

	[Fact]
	public void BackupKeepsTheFilesOfTheSelectedAppsAndTheIndexFiles()
	{
		DeviceBackupCallback* callback = NewCallback();
		ModuleFunctions.DeviceBackupSetAppList(callback, Apps("net.whatsapp.WhatsApp", "jp.naver.line"), 2);
		// With filter 1 the WhatsApp file is kept and the LINE file is not. The Manifest.db index
		// file is kept whatever domain it names.
		ModuleFunctions.DeviceBackupSetFilter(callback, 1);
		ModuleFunctions.DeviceBackupSetVersion(callback, 12.4f);
		Assert.True(ShouldBackup(callback, "AppDomain-net.whatsapp.WhatsApp-Documents/ChatStorage.sqlite", "3d/3d0d7e5fb2ce288813306e4d4636395e047a3d28"));
		Assert.False(ShouldBackup(callback, "AppDomain-jp.naver.line-Library/x", "ab/ab01"));
		Assert.True(ShouldBackup(callback, "HomeDomain-Library/x", "Manifest.db"));
	}

	[Fact]
	public void AppListFillsEachKnownAppsOwnSlot()
	{
		DeviceBackupCallback* callback = NewCallback();
		AppListInfo* apps = Apps("com.viber", "com.example.unknown", "net.whatsapp.WhatsAppSMB", "com.viber");
		ModuleFunctions.DeviceBackupSetAppList(callback, apps, 4);
		// Slot 2 points at entry 3, the second com.viber, so a later duplicate replaces the
		// earlier one. The unknown identifier at entry 1 fills no slot.
		Assert.True(Slot(callback, 2) == apps + 3);
		Assert.True(Slot(callback, 7) == apps + 2);
		foreach (int empty in new[] { 0, 1, 3, 4, 5, 6, 8, 9 })
		{
			Assert.True(Slot(callback, empty) == null);
		}
		// A null list and a zero count both empty the slots that an earlier call filled.
		ModuleFunctions.DeviceBackupSetAppList(callback, null, 4);
		Assert.True(Slot(callback, 2) == null && Slot(callback, 7) == null);
		ModuleFunctions.DeviceBackupSetAppList(callback, apps, 4);
		ModuleFunctions.DeviceBackupSetAppList(callback, apps, 0);
		Assert.True(Slot(callback, 2) == null && Slot(callback, 7) == null);
	}

	[Fact]
	public void DeviceNameMatchesOnlyFilteredAppsIgnoringCase()
	{
		DeviceBackupCallback* callback = NewCallback();
		ModuleFunctions.DeviceBackupSetAppList(callback, Apps("net.whatsapp.WhatsApp", "jp.naver.line"), 2);
		// 1 << 4 = 16 selects LINE and not WhatsApp, the reverse of filter 1.
		ModuleFunctions.DeviceBackupSetFilter(callback, 1 << 4);
		// The identifier inside the device name is matched without regard to case.
		Assert.True(ShouldBackup(callback, "AppDomain-JP.NAVER.LINE-Library/x", "ab/ab01"));
		Assert.False(ShouldBackup(callback, "AppDomain-net.whatsapp.WhatsApp-Documents/x", "ab/ab01"));
		Assert.False(ShouldBackup(callback, null, "ab/ab01"));
	}

	[Fact]
	public void IndexFilesAreKeptByTheLastPartOfTheLocalName()
	{
		DeviceBackupCallback* callback = NewCallback();
		// No app list or filter is set, so only the index-file rule can keep a file. The device
		// name "x" names no app.
		ModuleFunctions.DeviceBackupSetVersion(callback, 12f);
		Assert.True(ShouldBackup(callback, "x", "backup/Manifest.db"));
		Assert.False(ShouldBackup(callback, "x", "backup/Manifest.mbdb"));
		// Both '/' and '\\' end a directory part, and only the whole last part counts. That is why
		// "Info.plist/other" and "xInfo.plist" are refused.
		Assert.True(ShouldBackup(callback, "x", "backup\\Status.plist"));
		Assert.True(ShouldBackup(callback, "x", "Info.plist"));
		Assert.True(ShouldBackup(callback, "x", "/Manifest.plist"));
		Assert.False(ShouldBackup(callback, "x", "Info.plist/other"));
		Assert.False(ShouldBackup(callback, "x", "backup/xInfo.plist"));
		Assert.False(ShouldBackup(callback, "x", null));
		// At 12 Manifest.db is kept and Manifest.mbdb refused; at 9.3 the reverse holds.
		ModuleFunctions.DeviceBackupSetVersion(callback, 9.3f);
		Assert.True(ShouldBackup(callback, "x", "backup/Manifest.mbdb"));
		Assert.False(ShouldBackup(callback, "x", "backup/Manifest.db"));
	}

	[Fact]
	public void MediaItemSignalSetsTheFlagAndFreesTheLock()
	{
		AddMediaItemCallback callback;
		// The struct is uninitialised stack memory, so the lock at byte 12 is built before
		// anything takes it and is destroyed at the end.
		TSGuardLock* guardLock = (TSGuardLock*)((byte*)&callback + 12);
		ModuleFunctions.GuardLockConstruct(guardLock);
		*(int*)((byte*)&callback + 8) = 0;
		ModuleFunctions.AddMediaItemCallbackSignal(&callback);
		Assert.Equal(1, *(int*)((byte*)&callback + 8));
		IntPtr lockAddress = (IntPtr)guardLock;
		// Another thread must be able to take and drop the lock. The 5000 ms Join limit turns a
		// lock left held into a failure instead of a hang.
		Thread other = new Thread(() =>
		{
			ModuleFunctions.GuardLockAcquire((TSGuardLock*)lockAddress);
			ModuleFunctions.GuardLockRelease((TSGuardLock*)lockAddress);
		});
		other.Start();
		Assert.True(other.Join(5000));
		ModuleFunctions.GuardLockDestroy(guardLock);
	}

	[Fact]
	public void BookProgressDeleteFreesTheObjectOnlyWithBitZero()
	{
		// Freeing the stack object would abort the process: without bit 0 only the lock goes.
		BookProgressCallback onStack;
		ModuleFunctions.GuardLockConstruct((TSGuardLock*)((byte*)&onStack + 12));
		// Flags 2 leaves bit 0 clear. The call returns the object's address in both cases.
		Assert.True(ModuleFunctions.BookProgressCallbackScalarDelete(&onStack, 2u) == &onStack);
		BookProgressCallback* onHeap = (BookProgressCallback*)ModuleFunctions.@new((uint)sizeof(BookProgressCallback));
		ModuleFunctions.GuardLockConstruct((TSGuardLock*)((byte*)onHeap + 12));
		// Once bit 0 has freed it, onHeap is only compared and never read.
		Assert.True(ModuleFunctions.BookProgressCallbackScalarDelete(onHeap, 1u) == onHeap);
	}
}
