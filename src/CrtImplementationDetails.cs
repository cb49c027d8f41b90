// The module's managed runtime support: start-up progress, the load exceptions and the handlers
// that run when the app domain or the process goes away.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CrtImplementationDetails
{
	internal enum Progress
	{
		NotStarted,
		Started,
		Finished
	}

	/// <summary>
	/// Holds the load error message handle in its only 4-byte word (see ModuleFunctions.GetLoadErrorMessage).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	[NativeCppClass]
	internal struct LanguageSupport
	{
	}

	[Serializable]
	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message)
			: base(message)
		{
		}

		public ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Thrown when the clean-up after a failed load fails too: the first failure is the inner
	/// exception, the clean-up's is NestedException.
	/// </summary>
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public Exception NestedException { get; }

		public override string ToString()
		{
			string nested = (NestedException != null) ? NestedException.ToString() : string.Empty;
			return base.ToString() + Environment.NewLine + "Nested exception: " + nested;
		}
	}

	/// <summary>
	/// Calls every handler added with AddHandler, last added first, when the app domain unloads or
	/// the process exits.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private ModuleUninitializer()
		{
			EventHandler handler = SingletonDomainUnload;
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		internal void AddHandler(EventHandler handler)
		{
			lock (this)
			{
				Push(handler);
			}
		}

		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			lock (this)
			{
				foreach (EventHandler handler in this)
				{
					handler(source, arguments);
				}
			}
		}
	}

	internal class ThisModule
	{
	}
}
