/*
 * Maps a WUPP_USERCLONE_TYPENUM code to a CLR type, and through that type to an unmanaged byte
 * size and to a value read from native memory. GetType is the single lookup. GetDataSize passes
 * its type to Marshal.SizeOf and GetData passes it to Marshal.PtrToStructure, so size and read
 * always agree. UserData is the struct behind the USERDATA code.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// NEX for Unity Plugin
/// </summary>

/// <summary>
/// 初期設定クラス
/// </summary>
public class WiiUNexPluginUser
{
    #region//定数構造体----------------------------------------------------------------------------

    /// <summary>
    /// クローンコピー用型情報
    /// </summary>
    public enum WUPP_USERCLONE_TYPENUM
    {
        ///< char型
        WUPP_USERCLONE_TYPENUM_S8 = 0,

        ///< unsigned char
        WUPP_USERCLONE_TYPENUM_U8,

        ///< short型
        WUPP_USERCLONE_TYPENUM_S16,

        ///< unsigned short型
        WUPP_USERCLONE_TYPENUM_U16,

        ///< int型
        WUPP_USERCLONE_TYPENUM_S32,

        ///< unsigned int型
        WUPP_USERCLONE_TYPENUM_U32,

        ///< long型
        WUPP_USERCLONE_TYPENUM_S64,

        ///< unsigned long型
        WUPP_USERCLONE_TYPENUM_U64,

        ///< float型
        WUPP_USERCLONE_TYPENUM_F32,

        ///< double型
        WUPP_USERCLONE_TYPENUM_F64,

        ///< オリジナル型
        WUPP_USERCLONE_TYPENUM_USERDATA,

        ///< max
        WUPP_USERCLONE_TYPENUM_MAX
    };

    /// <summary>
    /// 型情報取得
    /// </summary>
    /// <returns></returns>
    public static Type GetType(WUPP_USERCLONE_TYPENUM elementTypeNum)
    {
        Type retType;
        // Each numeric code maps to the CLR type of the same width and sign. For example, S16
        // gives short (2 bytes) and U64 gives ulong (8 bytes).
        switch (elementTypeNum)
        {
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_S8:
                retType = typeof(sbyte);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_U8:
                retType = typeof(byte);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_S16:
                retType = typeof(short);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_U16:
                retType = typeof(ushort);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_S32:
                retType = typeof(int);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_U32:
                retType = typeof(uint);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_S64:
                retType = typeof(long);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_U64:
                retType = typeof(ulong);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_F32:
                retType = typeof(float);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_F64:
                retType = typeof(double);
                break;
            case WUPP_USERCLONE_TYPENUM.WUPP_USERCLONE_TYPENUM_USERDATA:
                retType = typeof(UserData);
                break;
            // MAX and any out-of-range value fall here. Marshal.SizeOf(typeof(object)) then throws
            // ArgumentException in GetDataSize, because object has no unmanaged layout.
            default:
                retType = typeof(System.Object);
                break;
        }
        return retType;
    }

    /// <summary>
    /// クローンコピー用データ構造体サイズ取得
    /// </summary>
    /// <returns>データ構造体サイズ</returns>
    public static int GetDataSize(WUPP_USERCLONE_TYPENUM elementTypeNum)
    {
        // The name is qualified so the static overload taking the code is called. S8 yields 1 and
        // F64 yields 8. UserData yields 16, because long is aligned to 8 and leaves 4 bytes of
        // padding after id.
        return Marshal.SizeOf(WiiUNexPluginUser.GetType(elementTypeNum));
    }

    public static System.Object GetData(IntPtr pVal, WUPP_USERCLONE_TYPENUM elementTypeNum)
    {
        // The result is boxed, so callers unbox to the exact mapped type, for example (int) for
        // S32 and not (long). pVal must point to at least GetDataSize bytes.
        return Marshal.PtrToStructure(pVal, WiiUNexPluginUser.GetType(elementTypeNum));
    }


    /// <summary>
    /// オリジナル型
    /// </summary>
    public struct UserData
    {
        /// <summary>
        /// Sequential by default as a struct: id sits at offset 0 and point at offset 8.
        /// </summary>
        public int id;
        public long point;
        public UserData(int id, long point)
        {
            this.id = id;
            this.point = point;
        }
    }

    #endregion
}
