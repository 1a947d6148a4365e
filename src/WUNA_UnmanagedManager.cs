/*
 * Thin wrappers over Marshal.AllocHGlobal and Marshal.FreeHGlobal; logging does nothing and both
 * allocation queries report 0.
 */
using System;
using System.Runtime.InteropServices;

public class WUNA_UnmanagedManager {

	private static void Log(string log)
	{
	}

	public static IntPtr AllocHGlobal(int size)
	{
		IntPtr ptr = Marshal.AllocHGlobal(size);
		if(IntPtr.Zero == ptr)
		{
			Log("WUNA_UnmanagedManager::AllocHGlobal p == IntPtr.Zero");
			return IntPtr.Zero;
		}

		return ptr;
	}


	/// <summary>
	/// A zero pointer is rejected with false and nothing is freed.
	/// </summary>
	public static bool FreeHGlobal(IntPtr p)
	{
		if (IntPtr.Zero == p)
		{
			Log("WUNA_UnmanagedManager::FreeHGlobal p == IntPtr.Zero");
			return false;
		}
		Marshal.FreeHGlobal(p);
		return true;
	}


	public static int GetAllocedCount()
	{
		return 0;
	}


	public static int GetUsedAllocsize()
	{
		return 0;
	}

}
