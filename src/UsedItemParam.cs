/*
 * Keeps a shared static list of per-item stat records plus number-parsing helpers; load reads the
 * used-item XML from the archive and replaces the list.
 */
using System;

internal class UsedItemParam
{
	public static System.Collections.Generic.List<Database> m_list = new System.Collections.Generic.List<Database>();

	/// <summary>
	/// Any parse failure, including null, bad format or overflow, gives false with p set to zero
	/// instead of throwing.
	/// </summary>
	public static bool c_int(string t, out int p)
	{
		try
		{
			p = int.Parse(t);
			return true;
		}
		catch (Exception)
		{
			p = (0);
			return false;
		}
	}

	public static bool c_short(string t, out short p)
	{
		try
		{
			p = short.Parse(t);
			return true;
		}
		catch (Exception)
		{
			p = (0);
			return false;
		}
	}

	/// <summary>
	/// Values outside 0 to 255, such as "300", overflow and give false.
	/// </summary>
	public static bool c_byte(string t, out byte p)
	{
		try
		{
			p = byte.Parse(t);
			return true;
		}
		catch (Exception)
		{
			p = (0);
			return false;
		}
	}

	public static bool c_float(string t, out float p)
	{
		try
		{
			// Parsing follows the current culture's decimal separator.
			p = float.Parse(t);
			return true;
		}
		catch (Exception)
		{
			p = (0f);
			return false;
		}
	}

	public static void load()
	{
		if (!FileLoader.isFileInArchive(GameResourcesRoot.DATA_BASE_PATH + "used_item.xml"))
		{
			// A missing file leaves m_list unchanged.
			return;
		}
		ValteRioXmlReader.ReadData data = ValteRioXmlReader.loadGetDataList(GameResourcesRoot.DATA_BASE_PATH + "used_item.xml", false);
		// Assigns a new list, so references to the old one keep its entries.
		m_list = new System.Collections.Generic.List<Database>();

	}

	public struct Database
	{
		public int id;
		public int atk;
		public int def;
		public int abs;
		public int hit;
		public float asp;
		public float mov;
		public float eadp;
		public float emov;
		public int skil;
		public float exp_u;
		public float exp_c;
		public int gspd;
	}
}
