/*
 * Holds a key-to-text dictionary read from and written to an XML file of string elements with name
 * attributes. loadFromXML reads through FileIO, unpacks GZip content when GZipTools detects it and
 * records that in wasCompressed, so saveAsXML writes the file back the same way. Lang reads keys
 * through getText and treats null or empty results as missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snippets;
using System.Xml.Linq;
using System.IO;

namespace Snippets
{
    public class TranslationPack {
        Dictionary<String, String> translation = new Dictionary<String, String>();
        bool wasCompressed = false;


        public bool loadFromXML(string fn, bool replaceCRonName = true) {
            // Clearing first means a failed load leaves the pack empty or holding only entries
            // read before the exception; any failure, including a missing file, returns false.
            translation.Clear();

            try {
                wasCompressed = false;

                MemoryStream filestream = FileIO.readContentFile(fn);
                if (filestream == null) {
                    throw new  System.IO.FileNotFoundException(fn);
                }

                if(GZipTools.isCompressedStream(filestream)) {
                    wasCompressed = true;
                    filestream = GZipTools.getDecompressedStream(filestream, false);
                }

                var buf = filestream.ToArray();
                var translationXML = System.Text.Encoding.UTF8.GetString(buf, 0, buf.Length);
                

                
                var xdoc = XDocument.Parse(translationXML);
                var matches = xdoc.Descendants("string");

                foreach (var node in matches) {
                    // An element without a name attribute throws here and ends the load with
                    // false; a repeated name keeps its last value.
                    String key = node.Attribute("name").Value.ToString();
                    String val = node.Value.ToString();

                    if (replaceCRonName)
                        key = key.Replace("\\n", "\n");

                    // Turns the two-character sequences backslash-n and backslash-t into real
                    // newline and tab characters.
                    val = val.Replace("\\n", "\n");
                    val = val.Replace("\\t", "\t");

                    if (val.Contains("\\'"))
                        val = val.Replace("\\'", "'");

                    translation[key] = val;
                }

                return true;
            } catch {
                return false;
            }
        }

        public string getText(String key) {
            if (key == null)
                return "";

            // key is reused as the out target: a null key gives an empty string, an unknown key
            // gives null.
            if (!translation.TryGetValue(key, out key))
                return null;

            return key;
        }

        public void setText(String key, String value) {
            // Removing first lets Add overwrite an existing key instead of throwing.
            translation.Remove(key);
            translation.Add(key, value);
        }

        public void removeText(String key) {
            translation.Remove(key);
        }

        public Dictionary<String, String> getRawDictionary() {
            // The live dictionary is returned, so changes through it alter this pack.
            return translation;
        }


        void writeToMS(MemoryStream ms, string str) {
            var buf = cpp.stringToBytes(str);
            ms.Write(buf, 0, buf.Length);
        }

        public bool saveAsXML(string fn) {
            var ms = new MemoryStream();

            writeToMS(ms, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n");
            writeToMS(ms, "<resources>\n");

            foreach (string k in translation.Keys) {
                // SecurityElement.Escape replaces XML special characters in key and value so the
                // written file parses again.
                writeToMS(ms, String.Format("\t<string name=\"{0}\">{1}</string>\n", System.Security.SecurityElement.Escape(k), System.Security.SecurityElement.Escape(translation[k])));
            }

            writeToMS(ms, "</resources>\n");

            // Restores the compression state found at load time.
            if(wasCompressed) {
                ms = GZipTools.getCompressedStream(ms, false);
            }

            FileIO.writeLocalFile(fn, ms);
            return true;
        }
        
        }
}
