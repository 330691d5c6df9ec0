/*
 * Runs one text entry for a serial code and hands the typed text to a callback. The constructor
 * opens either the iOS6iPadKeybordObject input or a Unity TouchScreenKeyboard prefilled with the
 * given text. The caller must then call main every frame until isEnd returns true. On the
 * TouchScreenKeyboard path, confirming sends a copy of the text to the callback once, and
 * cancelling ends the entry without a callback.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class KeyInputManager_serial
{

	public delegate void KeyCallback(string str);
	
	private KeyCallback	mCallback;
	private bool		mIsEnd		= false;


	private TouchScreenKeyboard	mKey		= null;
	
	public KeyInputManager_serial(
			string				base_str					,
			TouchScreenKeyboardType type					,
			KeyCallback			call						)
	{
		mCallback = call;
		
		string temp_str = string.Copy( base_str );
		
		if( iOS6iPadKeybordObject.isUse() )
		{
			iOS6iPadKeybordObject.open(	temp_str , 
										0 , 
										delegate(string text) 
										{ 
											// This delegate is handed to iOS6iPadKeybordObject, so
											// on that path main only polls for closing and never
											// calls the callback itself.
											if( mCallback != null )
											{
												mCallback( text );
											}
										}
									);
		}
		else
		{
			mKey = TouchScreenKeyboard.Open( temp_str ,type );
		}
	}
	
	//----------------------------
	
	public void main()
	{
		if( iOS6iPadKeybordObject.isUse() )
		{
			iOS6iPadKeybordObject.waitmain();
			if(!iOS6iPadKeybordObject.isOpen())
			{
				mIsEnd = true;
			}
		}
		else
		{
			// A confirmed keyboard counts as finished even if it is still active, so done is
			// checked first.
			if( mKey.done == true )
			{
				if( mCallback != null )
				{
					mCallback( string.Copy(mKey.text) );
				}
				mIsEnd = true;
			}
			else if( mKey.active == false )
			{
				mIsEnd = true;
			}
		}
	}
	//----------------------------
	public static bool isFont( string s )
	{
		char[] c = s.ToCharArray();
		
		for( int i=0;i<c.Length;i++ )
		{

		}
		
		return( true );
	}
	//----------------------------
	public bool isEnd()
	{
		return( mIsEnd );
	}

	//----------------------------
	public static string convertSerialCode( string s )
	{
		// Every character outside ASCII letters and digits is removed before uppercasing. For
		// example, "ab-12 cd" becomes "AB12CD".
		Regex regex = new Regex("[^0-9a-zA-Z]");
		
		string ret_str = regex.Replace(s, string.Empty);
		ret_str = ret_str.ToUpper();
		
		return( ret_str );
	}
	
}
