/*
 * Converts between a tab-indented text format and an XElement tree whose elements carry a "type"
 * attribute naming a JsonType. Load reads the text line by line, takes the number of leading empty
 * tab fields as the depth, and uses a stack of open objects to decide where each entry is
 * attached. Dump walks the tree back into the same format. Only the object and string types are
 * written, and any other type throws NotSupportedException.
 */
using Agilent.B1500.ObjectModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Xml.Linq;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	static public class GateChargeAdapterConfigDictionary
	{
		/// <summary>
		/// Used both to split fields on read and to indent on write.
		/// </summary>
		const char separator = '\t';

		const string comment = "#";

		const string RootName = "root";

		public enum JsonType
		{
			@string,

			number,

			boolean,

			@object,

			array,

			@null,
		}

		static public XElement CreateRoot() { return CreateObject(RootName); }

		static public XElement CreateObject(string name)
		{
			return new XElement(name, CreateTypeAttr(JsonType.@object));
		}

		static public XElement CreateString(string name, string value = null)
		{
			return new XElement(name, CreateTypeAttr(JsonType.@string), value ?? string.Empty);
		}

		static public XElement Loads(string config)
		{
			using(StringReader reader = new StringReader(config))
			{
				return Load(reader);
			}
		}

		static public XElement Load(string path)
		{
			using(var reader = File.OpenText(path))
			{
				return Load(reader);
			}
		}

		static public XElement Load(TextReader reader)
		{
			// The root stays at the bottom of the stack, so the depth of the top object is
			// stack.Count - 1.
			var config = CreateRoot();

			var stack = new Stack<XElement>();
			stack.Push(config);
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				// omit comment.
				if (line.Trim() == string.Empty || line.StartsWith(comment)){ continue; }

				// trim all
				var dirt = line.Split(separator);
				var splitted = dirt.Select(s => s.Trim()).ToArray();

				// For example, "\t\tGain\t2" splits into "", "", "Gain", "2", which gives indent
				// 2, name Gain and value 2. Fields that contain only spaces also count as empty
				// after trimming.
				var indent = splitted.TakeWhile(s => string.IsNullOrEmpty(s)).Count();

				var name = splitted.Length > indent ? splitted[indent] : string.Empty;
				// Fields after the value are ignored.
				var value = splitted.Length > (indent + 1) ? splitted[indent + 1] : string.Empty;

				// empty line
				if (name == string.Empty) { continue; }

				// Pops until the object at depth indent is on top. An indent deeper than the open
				// objects is not rejected, and the entry is attached to the current top.
				while (stack.Count - 1 > indent)
				{
					stack.Pop();
				}
				if (value != string.Empty)
				{
					// string
					stack.Peek().Add(CreateString(name, value));
				}
				else
				{
					// named object.
					var obj = CreateObject(name);
					// Pushing the new object makes the following deeper lines its members.
					stack.Peek().Add(obj);
					stack.Push(obj);
				}
			}
			return config;
		}

		static public string Dumps(XElement config)
		{
			using(StringWriter writer = new StringWriter())
			{
				Dump(config, writer);
				return writer.ToString();
			}
		}

		static public void Dump(XElement config, string path)
		{
			using (var writer = File.CreateText(path))
			{
				Dump(config, writer);
			}
		}

		static public void Dump(XElement config, TextWriter writer)
		{
			// Writes the root's children rather than the root itself, each followed by a blank
			// line, which Load skips. A string with an empty value is written as its name plus a
			// tab and reads back as an object.
			foreach (var item in config.Elements())
			{
				DumpObjeect(item, writer);
				writer.WriteLine();
			}
		}

		static private void DumpObjeect(XElement obj, TextWriter writer, int indent = 0)
		{
			// Reads the type from the attribute written by CreateTypeAttr.
			var type = (JsonType)Enum.Parse(typeof(JsonType), obj.Attribute("type").Value);
			var name = obj.Name;
			switch (type)
			{
				case JsonType.@object:
					Indent(writer, indent);
					writer.WriteLine("{0}", name);
					foreach (var member in obj.Elements())
					{
						DumpObjeect(member, writer, indent + 1);
					}
					break;
				case JsonType.@string:
					Indent(writer, indent);
					writer.WriteLine("{0}{1}{2}", name, separator, obj.Value);
					break;
				default:
					throw new NotSupportedException();
			}
		}

		static private XAttribute CreateTypeAttr(JsonType type)
		{
			return new XAttribute("type", type.ToString());
		}

		static private void Indent(TextWriter writer, int indent)
		{
			for (int i = 0; i < indent; i++)
			{
				writer.Write(separator);
			}
		}
	}
}
