using System.Runtime.InteropServices;
using AppListInfo = libts.service.ios._AppListInfo;

internal unsafe partial class ModuleFunctions
{
	// Bundle identifiers of the apps whose data a device backup can select, as native ANSI
	// strings; their order is the slot order of DeviceBackupSetAppList.
	internal static sbyte* APP_IDENTIFIER_WHATAPP = (sbyte*)Marshal.StringToHGlobalAnsi("net.whatsapp.WhatsApp");

	internal static sbyte* APP_IDENTIFIER_KIK = (sbyte*)Marshal.StringToHGlobalAnsi("com.kik.chat");

	internal static sbyte* APP_IDENTIFIER_VIBER = (sbyte*)Marshal.StringToHGlobalAnsi("com.viber");

	internal static sbyte* APP_IDENTIFIER_TANGO = (sbyte*)Marshal.StringToHGlobalAnsi("com.sgiggle.Tango");

	internal static sbyte* APP_IDENTIFIER_LINE = (sbyte*)Marshal.StringToHGlobalAnsi("jp.naver.line");

	internal static sbyte* APP_IDENTIFIER_WECHAT = (sbyte*)Marshal.StringToHGlobalAnsi("com.tencent.xin");

	internal static sbyte* APP_IDENTIFIER_FACEBOOK = (sbyte*)Marshal.StringToHGlobalAnsi("com.facebook.Messenger");

	internal static sbyte* APP_IDENTIFIER_WHATAPP_BUSINESS = (sbyte*)Marshal.StringToHGlobalAnsi("net.whatsapp.WhatsAppSMB");

	/// <summary>
	/// True when the device-side name holds, ignoring case, the identifier of an app whose slot is
	/// set and whose bit (1 &lt;&lt; slot) is set in the filter at +8.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DeviceBackupIsAppFile(DeviceBackupCallback* self, sbyte* deviceFileName)
	{
		if (deviceFileName == null)
		{
			return false;
		}
		int filter = *(int*)((byte*)self + 8);
		AppListInfo** slots = (AppListInfo**)((byte*)self + 12);
		for (int i = 0; i < 10; i++)
		{
			if (slots[i] != null && (filter & (1 << i)) != 0 && FindSubstring(deviceFileName, *(sbyte**)((byte*)slots[i] + 4), true) != null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the local name's last part is one of the index files every backup keeps; below
	/// version 10 the manifest database is Manifest.mbdb rather than Manifest.db.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool DeviceBackupIsIndexFile(DeviceBackupCallback* self, sbyte* localFileName)
	{
		if (localFileName == null)
		{
			return false;
		}
		sbyte* name = localFileName;
		// FindLastChar gives the first character when the separator is absent, so only a result
		// that is a separator marks where the last part starts.
		sbyte* slash = FindLastChar(localFileName, (sbyte)'/');
		sbyte* backslash = FindLastChar(localFileName, (sbyte)'\\');
		if (slash != null && *slash == '/')
		{
			name = slash + 1;
		}
		if (backslash != null && *backslash == '\\' && backslash >= name)
		{
			name = backslash + 1;
		}
		string lastPart = new string(name);
		string manifest = (*(float*)((byte*)self + 52) < 10f) ? "Manifest.mbdb" : "Manifest.db";
		return lastPart == "Info.plist" || lastPart == "Status.plist" || lastPart == "Manifest.plist" || lastPart == manifest;
	}

	internal static std.AppTreeCompAlloc* TreeConstruct(std.AppTreeCompAlloc* self, std.less* _Parg)
	{
		std._Zero_then_variadic_args_t zero = default(std._Zero_then_variadic_args_t);
		TreeCompressedPairInit((std.AppTreePair*)self, default(std._One_then_variadic_args_t), _Parg, &zero);
		TreeSetHead(self);
		return self;
	}

	/// <summary>
	/// The head node: its three links point at itself, colour black (1) at +12 and isnil 1 at +13.
	/// </summary>
	internal static std.AppTreeNode* TreeBuyHeadNode(std.AppTreeCompAlloc* self)
	{
		std.AppTreeNodeAllocator* al = TreeNodeAllocator(self);
		std.AppTreeNode* node = TreeNodeAllocate(al, 1u);
		ConstructNodePtr(al, AddressOfNodePtr((std.AppTreeNode**)node), &node);
		ConstructNodePtr(al, AddressOfNodePtr((std.AppTreeNode**)((byte*)node + 4)), &node);
		ConstructNodePtr(al, AddressOfNodePtr((std.AppTreeNode**)((byte*)node + 8)), &node);
		*((byte*)node + 12) = 1;
		*((byte*)node + 13) = 1;
		return node;
	}

	internal static void FreeTreeNodeStorage(std.AppTreeNodeAllocator* _Al, std.AppTreeNode* _Ptr)
	{
		DestroyNodePtr(_Al, AddressOfNodePtr((std.AppTreeNode**)((byte*)_Ptr + 8)));
		DestroyNodePtr(_Al, AddressOfNodePtr((std.AppTreeNode**)((byte*)_Ptr + 4)));
		DestroyNodePtr(_Al, AddressOfNodePtr((std.AppTreeNode**)_Ptr));
		TreeNodeDeallocate(_Al, _Ptr, 1u);
	}

	internal static std.AppTreeIteratorBase* TreeIteratorDefault(std.AppTreeIteratorBase* self)
	{
		return TreeIteratorBaseInit(self);
	}

	internal static void TreeDestroy(std.AppTree* self)
	{
		TreeEraseSubtree(self, *TreeRoot(TreeValue((std.AppTreeCompAlloc*)self)));
		TreeFreeHead((std.AppTreeCompAlloc*)self);
	}
}
