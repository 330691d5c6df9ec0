/*
 * Parses XML from a byte array, a Unity Resources asset or a FileLoader archive entry, passing an
 * XmlTextReader to a callback. It can also flatten a document into a map keyed by the slash-joined
 * path of the open element names. Both load overloads catch every exception and log it through
 * ValteRioDebugLogSystem, so a failure ends the parse quietly and the caller sees only what was
 * read up to that point. The path overload ends in the byte overload, and both loadGetDataList
 * methods run the same element walk as their callback.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

public class ValteRioXmlReader
{

    public delegate void Callback(XmlTextReader reader);


    public static void load(byte[] buf, Callback callback)
    {
      XmlTextReader textReader = null;

      try
      {
        MemoryStream stream = new MemoryStream(buf);
        // With XmlResolver set to null, the reader fetches no external DTDs or entities.
        textReader = new XmlTextReader(stream); textReader.XmlResolver = null;
        // Exceptions thrown by the callback land in the same catch as parse errors.
        callback(textReader);

      }
      catch (System.Exception e)
      {
        ValteRioDebugLogSystem.debugLog(e);
      }
    }
  

    public static void load(string path, Callback callback, bool unity)
    {
      try
      {
          if (unity)
          {
              // Resources paths take no extension, so it is stripped before the lookup; a missing
              // asset returns without calling the callback or logging anything.
              TextAsset text_asset = Resources.Load(Path.ChangeExtension(path, null), typeof(TextAsset)) as TextAsset;
              if (text_asset == null)
              {
                  return;
              }
              load(text_asset.bytes, callback);
          }
          else
          {
              // Outside Resources the file must exist in the FileLoader archive; if it does not,
              // the path is logged and the callback never runs.
              if (!FileLoader.isFileInArchive(path))
              {
                  ValteRioDebugLogSystem.debugLog("no file xml : " + path);
                  return;
              }
              byte[] buf = FileLoader.load(path);
              load(buf, callback);
          }
      }
      catch(Exception e)
      {
          ValteRioDebugLogSystem.debugLog(e);
      }
    }

    public class ReadData
    {
      /// <summary>
      /// Keys are slash-joined element paths; values are the text found at that path.
      /// </summary>
      private Dictionary<string, string> m_map = new Dictionary<string, string>();

      public ReadData()
      {
      }
      public string getData(string tag)
      {
        string buf;
        if (m_map.TryGetValue(tag, out buf))
        {
          return buf;
        }
        // An absent tag returns null instead of throwing.
        return null;
      }
      public void addData(string tag, string data)
      {
        // Dictionary.Add throws on a duplicate key, so a repeated path stops the parse at that
        // point; load logs the exception and earlier entries stay.
        m_map.Add(tag, data);
      }
      public void remove(string tag)
      {
        m_map.Remove(tag);
      }
      public void debugDump()
      {
      }
    }

    static public ReadData loadGetDataList(string path,bool unity)
    {
      // Stays null if the callback never runs, for example when the file is missing.
      ReadData read_data = null;
      load(path, (XmlTextReader reader) =>
      {
        read_data = new ReadData();
        List<string> name_list = new List<string>();
        while (reader.Read())
        {
          // A self-closing element raises no EndElement and holds no text, so it is not pushed.
          if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
          {
            name_list.Add(reader.LocalName);
          }
          else if (reader.NodeType == XmlNodeType.Text)
          {
            // Example: the text in <config><speed>5</speed></config> is stored under config/speed
            // with value 5. Whitespace between elements arrives as a Whitespace node, not Text, so
            // it is not stored, and attribute values are never read.
            string str = string.Empty;
            for (int i = 0; i < name_list.Count - 1; i++)
            {
              str += name_list[i] + "/";
            }
            if (name_list.Count > 0)
              str += name_list[name_list.Count - 1];
            read_data.addData(str, reader.Value);
          }
          else if (reader.NodeType == XmlNodeType.EndElement)
          {
            // Closing an element pops its name, so later text gets the parent's path.
            if (name_list.Count > 0)
              name_list.RemoveAt(name_list.Count - 1);
          }
        }
      }, unity);

      return read_data;
    }


    /// <summary>
    /// Runs the same walk as the path overload; a null buffer makes load throw inside its try, so
    /// this returns null.
    /// </summary>
    static public ReadData loadGetDataList(byte[] buf)
    {
        ReadData read_data = null;
        load(buf, (XmlTextReader reader) =>
        {
            read_data = new ReadData();
            List<string> name_list = new List<string>();
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
                {
                    name_list.Add(reader.LocalName);
                }
                else if (reader.NodeType == XmlNodeType.Text)
                {
                    string str = string.Empty;
                    for (int i = 0; i < name_list.Count - 1; i++)
                    {
                        str += name_list[i] + "/";
                    }
                    if (name_list.Count > 0)
                        str += name_list[name_list.Count - 1];
                    read_data.addData(str, reader.Value);
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    if (name_list.Count > 0)
                        name_list.RemoveAt(name_list.Count - 1);
                }
            }
        });

        return read_data;
    }

}
