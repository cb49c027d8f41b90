// Decides which files of a device backup are kept for the selected apps:
//   libts.Example.exe IDENTIFIERS FILTER VERSION [DEVICE-NAME LOCAL-NAME]...
// IDENTIFIERS are the device's app identifiers, comma-separated; FILTER selects apps by slot bit;
// VERSION is the device's iOS version. Prints yes or no for each pair, then the two names.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using AppListInfo = libts.service.ios._AppListInfo;

internal static unsafe class Program
{
	private static int Main(string[] args)
	{
		if (args.Length < 3 || args.Length % 2 == 0)
		{
			Console.Error.WriteLine("usage: libts.Example.exe IDENTIFIERS FILTER VERSION [DEVICE-NAME LOCAL-NAME]...");
			return 2;
		}
		string[] identifiers = args[0].Split(',');
		DeviceBackupCallback* callback = (DeviceBackupCallback*)Marshal.AllocHGlobal(sizeof(DeviceBackupCallback));
		AppListInfo* apps = (AppListInfo*)Marshal.AllocHGlobal(sizeof(AppListInfo) * identifiers.Length);
		ModuleFunctions.memset(callback, 0, (uint)sizeof(DeviceBackupCallback));
		ModuleFunctions.memset(apps, 0, (uint)(sizeof(AppListInfo) * identifiers.Length));
		for (int i = 0; i < identifiers.Length; i++)
		{
			*(sbyte**)((byte*)apps + i * sizeof(AppListInfo) + 4) = (sbyte*)Marshal.StringToHGlobalAnsi(identifiers[i]);
		}
		ModuleFunctions.DeviceBackupSetAppList(callback, apps, identifiers.Length);
		ModuleFunctions.DeviceBackupSetFilter(callback, int.Parse(args[1], CultureInfo.InvariantCulture));
		ModuleFunctions.DeviceBackupSetVersion(callback, float.Parse(args[2], CultureInfo.InvariantCulture));
		for (int i = 3; i < args.Length; i += 2)
		{
			IntPtr deviceFileName = Marshal.StringToHGlobalAnsi(args[i]);
			IntPtr localFileName = Marshal.StringToHGlobalAnsi(args[i + 1]);
			int shouldBackupFile;
			ModuleFunctions.DeviceBackupShouldBackupFile(callback, (sbyte*)deviceFileName, (sbyte*)localFileName, &shouldBackupFile);
			Console.WriteLine("{0} {1} {2}", (shouldBackupFile != 0) ? "yes" : "no", args[i], args[i + 1]);
			Marshal.FreeHGlobal(deviceFileName);
			Marshal.FreeHGlobal(localFileName);
		}
		for (int i = 0; i < identifiers.Length; i++)
		{
			Marshal.FreeHGlobal(*(IntPtr*)((byte*)apps + i * sizeof(AppListInfo) + 4));
		}
		Marshal.FreeHGlobal((IntPtr)apps);
		Marshal.FreeHGlobal((IntPtr)callback);
		return 0;
	}
}
