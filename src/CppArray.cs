/*
 * Packs managed strings and lists into unmanaged blocks described by a count-and-pointer header,
 * and reads such headers back into lists or strings. Each block the builders allocate, payload or
 * header, is appended to the caller's useptr list, so that list holds what the caller must release
 * afterwards. The string-list builder nests calls: each string gets its own header, and those
 * header pointers are then written out as an IntPtr array under one more header.
 */
using System;
using System.Runtime.InteropServices;

//---------
// *CppArray_*
//---------
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CppArray_INT
{
	public IntPtr ptr;
	public CppArray_INT(IntPtr src){ this = WiiUNexPlugin.ExchangePtrToStruct<CppArray_INT>( src );}
};

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct CppArray
{
    public Int32 count;
    public IntPtr ptr;
    public CppArray(IntPtr src){ this = WiiUNexPlugin.ExchangePtrToStruct<CppArray>( src );}
    /// <summary>
    /// Appends count elements read from ptr at a stride of Marshal.SizeOf(T); an existing list is
    /// extended, not cleared, and a null one is created first.
    /// </summary>
    public void ToList<T>(ref System.Collections.Generic.List<T> list)
    {
        if(list == null)
        {
            list = new System.Collections.Generic.List<T>();
        }
        
        IntPtr ptr2 = ptr;
        for (int i = 0; i < count; ++i)
        {
            list.Add( (T)System.Runtime.InteropServices.Marshal.PtrToStructure( ptr2, typeof(T)));
            ptr2 += System.Runtime.InteropServices.Marshal.SizeOf( typeof( T));
        }
    }

	public string ToStr()
	{
        // A zero pointer or non-positive count yields an empty string, matching the header
        // StringToIntPtr writes for null or empty input.
        if( (count < 1)  ||  (ptr == System.IntPtr.Zero))
        {
            return string.Empty;
        }
        // count is taken as the number of UTF-16 characters, which includes the terminator written
        // by StringToIntPtr; the terminator is not part of the string.
        return Marshal.PtrToStringUni( ptr, count).TrimEnd('\0');
	}

	//----
	// main function
	public static System.IntPtr StringToIntPtr(ref System.Collections.Generic.List<System.IntPtr> useptr, string param)
	{
		CppArray cppParam;
		cppParam.count		= 0;
		cppParam.ptr		= IntPtr.Zero;

		
		if (null != param && param.Length > 0)
		{
			// For "ab" the terminator makes count 3 and the buffer 6 bytes, two per UTF-16 char.
			param += '\0';
			
			cppParam.count			= param.Length;
			cppParam.ptr			= Util_UnmanagedManager.AllocHGlobal(2 * param.Length, true);
			useptr.Add(cppParam.ptr);
			char[] paramAry	= param.ToCharArray();
			Marshal.Copy(paramAry, 0, cppParam.ptr, paramAry.Length);
		}
		
		// The header is allocated even when no payload was, so null or empty input still yields a
		// header with count 0 and a zero pointer.
		IntPtr ret = Util_UnmanagedManager.AllocHGlobal(Marshal.SizeOf(cppParam), true);
		Marshal.StructureToPtr(cppParam, ret, false);
		useptr.Add(ret);
		return ret;
	}
    

	//----
	// main function
	public static System.IntPtr StringToIntPtr(ref System.Collections.Generic.List<System.IntPtr> useptr, ref System.Collections.Generic.List<string> param)
	{
		System.Collections.Generic.List<System.IntPtr> tmp = new System.Collections.Generic.List<System.IntPtr>();
		
		if ((param != null) && (param.Count > 0))
		{
			for (int i = 0; i < param.Count; i++)
			{
				tmp.Add(StringToIntPtr(ref useptr, param[i]));
			}
		}
		// Reuses ListToIntPtr with T = IntPtr so the per-string header pointers become a
		// contiguous pointer array; null or empty param gives a header with count 0.
		return ListToIntPtr<System.IntPtr>(ref useptr, ref tmp);
	}
    

	//----
	// main function
	public static System.IntPtr ListToIntPtr<T>(ref System.Collections.Generic.List<System.IntPtr> useptr, ref System.Collections.Generic.List<T> param)
	{
        CppArray cppParam;
		cppParam.count		= 0;
		cppParam.ptr		= IntPtr.Zero;

        if ((param != null) && (param.Count > 0))
        {
            cppParam.count = param.Count;
            
            // Elements are laid out back to back at this stride; three Int32 values take 12 bytes.
            Int32 size = Marshal.SizeOf( typeof( T));

            if ( param.Count > 0)
            {
                cppParam.ptr = Util_UnmanagedManager.AllocHGlobal( size * param.Count, true);
                useptr.Add( cppParam.ptr);
            }

            IntPtr ptr = cppParam.ptr;
            for (int i = 0; i < param.Count; i++)
            {
				Marshal.StructureToPtr(param[i], ptr, false);
                ptr = ptr + size;
            }
        }
        
        IntPtr ret = Util_UnmanagedManager.AllocHGlobal(Marshal.SizeOf(cppParam), true);
        Marshal.StructureToPtr(cppParam, ret, false);
		useptr.Add(ret);
        return ret;
	}
}
