/*
 * Converts primitive values and strings into byte arrays, and reads them back from a buffer at a
 * given offset. createBuffer picks a conversion by the exact runtime type name of the value.
 * loadBuffer<T> picks an overload by the type name of T, passing a dummy value of that type. Each
 * overload returns the value and the offset just past it: int and float take 4 bytes, short 2,
 * byte 1, double and long 8, bool 1, char 2, and a string takes sLength bytes. Numbers use
 * BitConverter, so they follow the platform byte order, and strings are UTF-16 through
 * Encoding.Unicode.
 */
using System;
using ValteRio;

/// <summary>
/// 汎用データキャッシュ
/// </summary>
public class CacheCommon {

	/// <summary>
	/// byte配列を生成します
	/// </summary>
	public static Byte[] createBuffer(
		object obj ,
		int sLength = -1
	)
	{
		byte[] bytes = null;
		
		if( obj == null )
		{
			if( sLength == -1 || sLength == 0 )
			{
			    if( obj == null )
			    {
			        bytes = new byte[0 +
			         2
					];
			    }
			}
			else
			{
				//nullはsLengthの長さ分の0の配列
				bytes = new byte[sLength];
				for( int ii = 0 ; ii < sLength ; ii++ )
				{
					bytes[ii] = 0;
				}
			}
		}
		else if( obj.GetType().FullName == typeof(int).FullName )
		{
			bytes = BitConverter.GetBytes( (int)obj );
		}
		else if( obj.GetType().FullName == typeof(short).FullName )
		{
			bytes = BitConverter.GetBytes( (short)obj );
		}
		else if( obj.GetType().FullName == typeof(byte).FullName )
		{
			bytes = new byte[]{ (byte)obj };
		}
		else if( obj.GetType().FullName == typeof(float).FullName )
		{
			bytes = BitConverter.GetBytes( (float)obj );
		}
		else if( obj.GetType().FullName == typeof(double).FullName )
		{
			bytes = BitConverter.GetBytes( (double)obj );
		}
		else if( obj.GetType().FullName == typeof(string).FullName )
		{
			if( sLength == -1 || sLength == 0 )
			{
				if( ((string)obj).Length <= 0 )
				{
					bytes = new byte[0];
				}
				else
				{
					// Encoding.Unicode uses two bytes per UTF-16 unit, so "ab" becomes 4 bytes,
					// with no terminator added.
					bytes = System.Text.Encoding.Unicode.GetBytes( (string)obj );
				}
			}
			else
			{
				byte[] org = null;
				// A fixed sLength gives an array of exactly that size, so a string field read back
				// with the same sLength keeps later offsets aligned.
				bytes = new byte[sLength];
				
				if( ((string)obj).Length <= 0 )
				{
					for( int ii = 0 ; ii < sLength ; ii++ )
					{
						bytes[ii] = 0;
					}
				}
				else
				{
					org = System.Text.Encoding.Unicode.GetBytes( (string)obj );
					// Example: "abc" gives 6 bytes. With sLength 4, only the bytes for "ab" are
					// copied. With sLength 8, all 6 are copied and 2 zero bytes follow. An odd
					// sLength can cut a character in half.
					for( int ii = 0 ; ii < org.Length && ii < sLength ; ii++ )
					{
						bytes[ii] = org[ii];
					}
				}
			}
		}
		else if( obj.GetType().FullName == typeof(long).FullName )
		{
			bytes = BitConverter.GetBytes( (long)obj );
		}
		else if( obj.GetType().FullName == typeof(bool).FullName )
		{
			bytes = BitConverter.GetBytes( (bool)obj );
		}
		else if( obj.GetType().FullName == typeof(char).FullName )
		{
			bytes = BitConverter.GetBytes( (char)obj );
		}
		else
		{
			// bytes stays null on this path, so callers receive null.
			ValteRioDebugLogSystem.debugLog(
				"CacheCommon.createBuffer no math val : " + 
				obj.GetType().FullName
			);
		}
		
		return bytes;
	}

	/// <summary>
	/// byte配列からデータを読む
	/// </summary>
	public static T loadBuffer<T>(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset
	)
	{
		// The last argument of each call below only selects the overload; its value is never read.
		string strT = typeof(T).FullName;
		object obj = null;
		
		if( strT == typeof(int).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				int.MaxValue
			);
		}
		else if( strT == typeof(short).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				short.MaxValue
			);
		}
		else if( strT == typeof(byte).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				byte.MaxValue
			);
		}
		else if( strT == typeof(float).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				float.MaxValue
			);
		}
		else if( strT == typeof(double).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				double.MaxValue
			);
		}
		else if( strT == typeof(string).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				string.Empty
			);
		}
		else if( strT == typeof(long).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				long.MaxValue
			);
		}
		else if( strT == typeof(bool).FullName )
		{
			obj = loadBuffer(
				buf ,
				i_offset ,
				sLength ,
				out o_offset ,
				true
			);
		}
		else if( strT == typeof(char).FullName )
		{
			// char is read inline, with the same result and offset step as the char overload.
			obj = BitConverter.ToChar( buf , i_offset );
			o_offset = i_offset + 1 * 2;
		}
		else
		{
			ValteRioDebugLogSystem.debugLog(
				"CacheCommon.createBuffer no math val : " + 
				strT
			);
			
			// obj stays null here. For a value type T, the unboxing cast below then throws
			// NullReferenceException; for a reference type T it returns null.
			o_offset = i_offset;
		}
		
		return (T)obj;
	}
	
	public static int loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		int val 
	)
	{
		// BitConverter throws if fewer than 4 bytes remain at i_offset.
		int retval = BitConverter.ToInt32( buf , i_offset );
		o_offset = i_offset + 4;
		
		return retval;
	}

	public static short loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		short val 
	)
	{
		short retval = BitConverter.ToInt16( buf , i_offset );
		o_offset = i_offset + 2;
		
		return retval;
	}

	public static byte loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		byte val 
	)
	{
		byte retval = buf[i_offset];
		o_offset = i_offset + 1;
		
		return retval;
	}

	public static float loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		float val 
	)
	{
		float retval = BitConverter.ToSingle( buf , i_offset );
		o_offset = i_offset + 4;
		
		return retval;
	}

	public static double loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		double val 
	)
	{
		double retval = BitConverter.ToDouble( buf , i_offset );
		o_offset = i_offset + 8;
		
		return retval;
	}

	public static string loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		string val 
	)
	{
		//　終端が0x00なので０、０を削除しておく
		string retval = System.Text.Encoding.Unicode.GetString( buf , i_offset , sLength );
		// Appending "\0" and then trimming removes every trailing NUL. Example: "ab" stored in 8
		// bytes decodes to "ab\0\0" and comes back as "ab".
		retval = (retval + "\0").TrimEnd('\0');
		
		// The offset moves by the full sLength, not by the trimmed length, so it matches a string
		// written with the same sLength.
		o_offset = i_offset + sLength;
		
		return retval;
	}

	public static long loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		long val 
	)
	{
		long retval = BitConverter.ToInt64( buf , i_offset);
		o_offset = i_offset + 8;
		
		return retval;
	}

	public static bool loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		bool val 
	)
	{
		// Reads one byte, and any nonzero value gives true.
		bool retval = BitConverter.ToBoolean( buf , i_offset);
		o_offset = i_offset + 1;
		
		return retval;
	}

	public static char loadBuffer(
		Byte[] buf ,
		int i_offset ,
		int sLength ,
		out int o_offset ,
		char val 
	)
	{
		char retval = BitConverter.ToChar( buf , i_offset);
		o_offset = i_offset + 1 * 2;
		
		return retval;
	}
}
