/*
 * Checks that KMLWriter output reads back through both readers. KMLReader walks it one header and
 * value at a time, and the caller picks the typed read. KMLTree parses the whole stream into keyed
 * values and nested subtrees. The cases cover typed and binary values, multi-line text, sections,
 * serialized objects, malformed input and comment lines.
 */
using System.IO;
using System.Text;
using Snippets;
using Xunit;

namespace TordeNo.Tests
{
	public class LibKmlTests
	{
		[Fact]
		public void WrittenPropertiesReadBackInOrder()
		{
			KMLWriter w = new KMLWriter();
			w.writeProperty("name", "zombie");
			w.writeProperty("hp", 42);
			w.writeProperty("speed", 1.5f);
			w.writeProperty("alive", true);
			w.writeBinaryProperty("bin", new byte[] { 0, 13, 10, 255 });

			KMLReader r = new KMLReader(w.getMemoryStream());
			string key;
			// Each property reads back as a header, which gives the status and the key, followed
			// by a typed read that the caller must match to what was written.
			Assert.Equal(KMLReaderStatus.Ok, r.readHeader(out key));
			Assert.Equal("name", key);
			Assert.Equal("zombie", r.readString());
			r.readHeader(out key);
			Assert.Equal(42, r.readInteger());
			r.readHeader(out key);
			Assert.Equal(1.5f, r.readFloat());
			r.readHeader(out key);
			Assert.True(r.readBool());
			r.readHeader(out key);
			// The bytes 13 and 10 are a carriage return and a line feed, so a binary value must
			// not be split as text lines.
			Assert.Equal(new byte[] { 0, 13, 10, 255 }, r.readBinaryData());
			Assert.Equal(KMLReaderStatus.KMLR_EOF, r.readHeader(out key));
		}

		[Fact]
		public void ValueWithLineBreaksSurvives()
		{
			KMLWriter w = new KMLWriter();
			// The line breaks and the brace-wrapped key inside this value must neither end it nor
			// start another property.
			w.writeProperty("text", "line1\nline2\r\n{not a key}");
			w.writeProperty("after", "x");

			KMLTree t = KMLTree.createKMLTree(w.getMemoryStream());
			Assert.Equal("line1\nline2\r\n{not a key}", t.getString("text", null));
			Assert.Equal("x", t.getString("after", null));
		}

		[Fact]
		public void NestedSectionsBecomeSubtrees()
		{
			KMLWriter w = new KMLWriter();
			w.incTabLevel("levelInfo");
			w.writeProperty("width", 3);
			w.incTabLevel("cellList");
			for(int i = 0; i < 2; i++)
			{
				w.incTabLevel("cell");
				w.writeProperty("x", i);
				w.decTabLevel();
			}
			w.decTabLevel();
			w.decTabLevel();
			// Written with a key and no value, vc is still found as a subtree.
			w.writeProperty("vc");

			KMLTree t = KMLTree.createKMLTree(w.getMemoryStream().ToArray());
			KMLTree info = t.getSubtree("levelInfo");
			Assert.Equal(3, info.getInt("width", 0));
			Assert.Equal(-1, info.getInt("height", -1));
			var cells = info.getSubtree("cellList").findAll("cell");
			Assert.Equal(2, cells.Count);
			Assert.Equal(1, cells[1].getInt("x", -1));
			Assert.NotNull(t.getSubtree("vc"));
			// The section's closing key is not kept as an entry of the tree.
			Assert.Null(t.getSubtree("/levelInfo"));
		}

		[Fact]
		public void ClosingKeysAreSeenBySequentialReaders()
		{
			KMLWriter w = new KMLWriter();
			w.incTabLevel("path");
			w.writeProperty("nm", "a");
			w.decTabLevel();

			KMLReader r = new KMLReader(w.getMemoryStream());
			string key;
			r.readHeader(out key); r.readString();
			r.readHeader(out key); r.readString();
			// After its one property the reader is still inside path, and the next header is that
			// section's closing key.
			Assert.Equal(1, r.getTabLevel());
			r.readHeader(out key);
			Assert.Equal("/path", key);
		}

		public class Node { public float x; public string text; }

		[Fact]
		public void SerializedObjectsComeBack()
		{
			KMLWriter w = new KMLWriter();
			w.writeSerializedProperty("nd", new Node { x = 2.5f, text = "go" });
			Node n = KMLTree.createKMLTree(w.getMemoryStream()).findAll("nd")[0].getSerializedValue<Node>();
			Assert.Equal(2.5f, n.x);
			Assert.Equal("go", n.text);
		}

		[Fact]
		public void MalformedDataGivesNoTree()
		{
			// One line without a {key} prefix makes the whole tree fail to build, and a reader's
			// first header on text like this reports an error.
			Assert.Null(KMLTree.createKMLTree(Encoding.UTF8.GetBytes("{key}ok\nnot kml\n")));
			Assert.Equal(KMLReaderStatus.KMLR_ERROR, new KMLReader(Encoding.UTF8.GetBytes("garbage")).readHeader(out string key));
		}

		[Fact]
		public void CommentLinesAreSkipped()
		{
			KMLTree t = KMLTree.createKMLTree(Encoding.UTF8.GetBytes("// comment\n{a}1\n"));
			Assert.Equal(1, t.getInt("a", 0));
		}
	}
}
