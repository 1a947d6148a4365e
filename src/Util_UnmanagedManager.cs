/*
 * Static wrappers over Marshal.AllocHGlobal and Marshal.FreeHGlobal. The count and size queries
 * always return 0 and Log has an empty body, so nothing is recorded.
 */
using System;

public class Util_UnmanagedManager
{
	public Util_UnmanagedManager()
	{
	}

	public static IntPtr AllocHGlobal(int size, bool output = true)
	{
		IntPtr p = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
		if (p == IntPtr.Zero) {
			Log("Util_UnmanagedManager::AllocHGlobal p == IntPtr.Zero");
			return IntPtr.Zero;
		}
		return p;
	}

	public static bool FreeHGlobal(IntPtr p, bool output = true)
	{
		// A zero pointer is refused with false and not passed to FreeHGlobal. Any other pointer
		// must come from AllocHGlobal and be freed once.
		if (p == IntPtr.Zero) {
			Log("Util_UnmanagedManager::FreeHGlobal p == IntPtr.Zero");
			return false;
		}
		System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
		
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
	
	private static void Log(string log, bool output = true)
	{
	}
}
