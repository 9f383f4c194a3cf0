using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Snippets
{
	//! For writing KML files, the counterpart of KMLReader
	/*!
		Each property is written in its own line as {key}value, indented with one tab
		per tab level. Values that can't stand in one line (binary data, serialized
		objects, strings holding line breaks) are written as {key,length} followed by
		the raw bytes. incTabLevel(name) opens a section that decTabLevel() closes
		with {/name}.
		\sa KMLReader, KMLTree
	*/
	public class KMLWriter
	{
		Stream output;
		int tabLevel;
		Stack<string> openSections = new Stack<string>();

		public KMLWriter() : this(new MemoryStream())
		{
		}

		public KMLWriter(Stream str)
		{
			output = str;
		}

		public Stream getStream()
		{
			return output;
		}

		public MemoryStream getMemoryStream()
		{
			return output as MemoryStream;
		}

		public void incTabLevel()
		{
			openSections.Push(null);
			tabLevel++;
		}

		//! Writes the section header {name} and indents what follows.
		public void incTabLevel(string name)
		{
			writeProperty(name);
			openSections.Push(name);
			tabLevel++;
		}

		public void decTabLevel()
		{
			if(tabLevel == 0)
				return;
			tabLevel--;
			string name = openSections.Pop();
			if(name != null)
				writeProperty("/" + name);
		}

		public void writeProperty(string key)
		{
			writeProperty(key, "");
		}

		public void writeProperty(string key, string value)
		{
			if(value == null)
				value = "";
			if(value.IndexOf('\r') >= 0 || value.IndexOf('\n') >= 0)
			{
				writeBinaryProperty(key, Encoding.UTF8.GetBytes(value));
				return;
			}
			write(new string('\t', tabLevel) + "{" + key + "}" + value + "\n");
		}

		public void writeProperty(string key, int value)
		{
			writeProperty(key, value.ToString(cpp.culture));
		}

		public void writeProperty(string key, long value)
		{
			writeProperty(key, value.ToString(cpp.culture));
		}

		public void writeProperty(string key, float value)
		{
			writeProperty(key, value.ToString("R", cpp.culture));
		}

		public void writeProperty(string key, double value)
		{
			writeProperty(key, value.ToString("R", cpp.culture));
		}

		public void writeProperty(string key, bool value)
		{
			writeProperty(key, value ? "1" : "0");
		}

		public void writeBinaryProperty(string key, byte[] data)
		{
			write(new string('\t', tabLevel) + "{" + key + "," + data.Length.ToString(cpp.culture) + "}");
			output.Write(data, 0, data.Length);
			write("\n");
		}

		public void writeBinaryProperty(string key, int[] data)
		{
			byte[] bytes = new byte[data.Length * 4];
			Buffer.BlockCopy(data, 0, bytes, 0, bytes.Length);
			writeBinaryProperty(key, bytes);
		}

		//! Stores the object as XML, read back by KMLReader.readSerializedProperty or KMLTree.getSerializedValue.
		public void writeSerializedProperty(string key, object obj)
		{
			MemoryStream ms = new MemoryStream();
			new System.Xml.Serialization.XmlSerializer(obj.GetType()).Serialize(ms, obj);
			writeBinaryProperty(key, ms.ToArray());
		}

		void write(string str)
		{
			byte[] data = Encoding.UTF8.GetBytes(str);
			output.Write(data, 0, data.Length);
		}
	}
}
