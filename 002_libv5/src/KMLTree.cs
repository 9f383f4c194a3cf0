using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Snippets
{
	//! A whole KML document read into memory as a tree
	/*!
		Each property is a node; the properties that follow it at a deeper tab level,
		or that a {key,k...} property holds as KML inside KML, are its children.
		Section closings ({/key}) carry no data and are left out.
		\sa KMLReader, KMLWriter
	*/
	public class KMLTree
	{
		public string key;
		public string value;
		public byte[] data;
		public List<KMLTree> children = new List<KMLTree>();

		public static KMLTree createKMLTree(byte[] data)
		{
			if(data == null)
				return null;
			return createKMLTree(new MemoryStream(data));
		}

		//! Reads the stream from its start. Returns null if the data is not well formed.
		public static KMLTree createKMLTree(Stream str)
		{
			if(str == null)
				return null;

			KMLReader kml = new KMLReader(str);
			KMLTree root = new KMLTree();
			List<KMLTree> parents = new List<KMLTree>() { root };
			List<int> levels = new List<int>() { -1 };

			while(true)
			{
				string header;
				int dataLength;
				KMLReaderStatus status = kml.readHeader(out header, out dataLength);
				if(status == KMLReaderStatus.KMLR_EOF)
					break;
				if(status != KMLReaderStatus.Ok)
					return null;

				KMLTree node = new KMLTree();
				node.key = header;
				int level = kml.getTabLevel();
				if(dataLength >= 0)
				{
					bool innerKml = kml.isKmlInsideKml;
					node.data = kml.readBinaryData();
					node.value = Encoding.UTF8.GetString(node.data);
					if(innerKml)
					{
						KMLTree inner = createKMLTree(node.data);
						if(inner == null)
							return null;
						node.children = inner.children;
					}
				}
				else
				{
					node.value = kml.readString();
				}

				if(header.StartsWith("/"))
					continue;

				while(levels[levels.Count - 1] >= level)
				{
					levels.RemoveAt(levels.Count - 1);
					parents.RemoveAt(parents.Count - 1);
				}
				parents[parents.Count - 1].children.Add(node);
				parents.Add(node);
				levels.Add(level);
			}
			return root;
		}

		//! The first child with that key, or null.
		public KMLTree getSubtree(string key)
		{
			foreach(KMLTree child in children)
				if(child.key == key)
					return child;
			return null;
		}

		//! Every child with that key, in order.
		public List<KMLTree> findAll(string key)
		{
			return children.FindAll(child => child.key == key);
		}

		public string getString(string key, string defaultValue)
		{
			KMLTree child = getSubtree(key);
			return child == null ? defaultValue : child.value;
		}

		public int getInt(string key, int defaultValue)
		{
			KMLTree child = getSubtree(key);
			return child == null ? defaultValue : cpp.atoi(child.value, defaultValue);
		}

		public float getFloat(string key, float defaultValue)
		{
			KMLTree child = getSubtree(key);
			return child == null ? defaultValue : cpp.atof(child.value, defaultValue);
		}

		public bool getBool(string key, bool defaultValue)
		{
			KMLTree child = getSubtree(key);
			return child == null ? defaultValue : cpp.atob(child.value);
		}

		//! The child's value split at separator into ints, or null if there is no such child.
		public int[] getIntArray(string key, char separator)
		{
			KMLTree child = getSubtree(key);
			if(child == null)
				return null;
			return Array.ConvertAll(child.value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries), s => cpp.atoi(s.Trim(), 0));
		}

		//! The raw data of a {key,length} child, or null.
		public byte[] getBytes(string key)
		{
			KMLTree child = getSubtree(key);
			if(child == null)
				return null;
			return child.data ?? Encoding.UTF8.GetBytes(child.value);
		}

		//! The ints written by KMLWriter.writeBinaryProperty(key, int[]), or defaultValue.
		public int[] getBytesAsIntArray(string key, int[] defaultValue)
		{
			byte[] bytes = getBytes(key);
			if(bytes == null)
				return defaultValue;
			int[] ret = new int[bytes.Length / 4];
			Buffer.BlockCopy(bytes, 0, ret, 0, ret.Length * 4);
			return ret;
		}

		//! This node's data, written by KMLWriter.writeSerializedProperty, as an object.
		public T getSerializedValue<T>()
		{
			try
			{
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
				settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
				using(System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new MemoryStream(data), settings))
				{
					return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
				}
			}
			catch(Exception)
			{
				return default(T);
			}
		}
	}
}
