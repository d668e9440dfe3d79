/*
 * Builds and edits Android-resource-style XML files. CreateConfigXml writes a new file holding a
 * declaration and a root element that carries the tools namespace. InsertKeyValue reloads that
 * file, updates or appends the child whose name attribute matches the key, and rewrites the whole
 * file. The element tag and text are chosen from the value's runtime type.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace FenvaDex.Union {
	public static class XmlUtils {

		/// <summary>
		/// The file is written immediately, so a later InsertKeyValue can read it back.
		/// </summary>
		public static XmlDocument CreateConfigXml(string filePath, string rootElement) {
			XmlDocument xmlDocument = new XmlDocument();
			XmlDeclaration declaration = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null);
			xmlDocument.AppendChild(declaration);
			XmlElement root = xmlDocument.CreateElement(rootElement);
			root.SetAttribute("xmlns:tools", "http://schemas.android.com/tools");
			xmlDocument.AppendChild(root);
			XmlWriteToFile(xmlDocument, filePath);
			return xmlDocument;
		}

		/// <summary>
		/// The passed document is reloaded from filePath, so any unsaved changes in it are
		/// replaced. rootNode is an XPath expression. If it matches nothing, the file is rewritten
		/// unchanged.
		/// </summary>
		public static void InsertKeyValue(string k, object v, string filePath, XmlDocument xmlDocument, string rootNode) {
			// A null or empty key, a null value, or an empty string array leaves the file
			// untouched.
			if (string.IsNullOrEmpty(k) || v == null) {
				return;
			}

			string[] arrayValue = v as string[];
			if (arrayValue != null && arrayValue.Length == 0) {
				return;
			}

			// With whitespace and comments ignored, the root's children are elements, which the
			// typed foreach below casts each node to.
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;
			XmlReader reader = XmlReader.Create(filePath, settings);
			try {
			xmlDocument.Load(reader);
			XmlNode root = xmlDocument.SelectSingleNode(rootNode);
			if (root != null) {
				XmlNodeList childNodes = root.ChildNodes;
				bool found = false;
				foreach (XmlElement element in childNodes) {
					if (element.GetAttribute("name") == k) {
						string[] values = v as string[];
						if (values != null) {
							// RemoveAll also removes attributes, so name is set again before the
							// items are added.
							element.RemoveAll();
							element.SetAttribute("name", k);
							InsertStringArrayValue(xmlDocument, element, values);
						} else {
							element.InnerText = ValueToString(v);
						}

						found = true;
						break;
					}
				}

				// Example: key "debug" with value true and no match produces a bool element with
				// name="debug" and text "true".
				if (!found) {
					XmlElement newElement = GetXmlElementByValueType(xmlDocument, v);
					string[] values = v as string[];
					if (values != null) {
						newElement.RemoveAll();
						newElement.SetAttribute("name", k);
						InsertStringArrayValue(xmlDocument, newElement, values);
					} else {
						newElement.SetAttribute("name", k);
						newElement.InnerText = ValueToString(v);
					}

					root.AppendChild(newElement);
				}
			}

			} finally {
				reader.Close();
			}
			XmlWriteToFile(xmlDocument, filePath);
		}

		/// <summary>
		/// Null or empty entries are skipped, so ["a", "", "b"] yields two item elements.
		/// </summary>
		private static void InsertStringArrayValue(XmlDocument xmlDocument, XmlElement xmlElement, string[] insertValue) {
			if (insertValue == null || insertValue.Length == 0) {
				return;
			}

			foreach (string value in insertValue) {
				XmlElement item = xmlDocument.CreateElement("item");
				if (!string.IsNullOrEmpty(value)) {
					item.InnerText = value;
					xmlElement.AppendChild(item);
				}
			}
		}

		/// <summary>
		/// Enums map to integer like int values. Any other type throws ArgumentException before
		/// anything is written.
		/// </summary>
		private static XmlElement GetXmlElementByValueType(XmlDocument xml, object v) {
			XmlElement element;
			if (v is bool) {
				element = xml.CreateElement("bool");
			} else if (v is string) {
				element = xml.CreateElement("string");
			} else if (v is int) {
				element = xml.CreateElement("integer");
			} else if (v is Enum) {
				element = xml.CreateElement("integer");
			} else if (v is string[]) {
				element = xml.CreateElement("string-array");
			} else {
				throw new ArgumentException("please add filed type support...");
			}

			return element;
		}

		/// <summary>
		/// The document is serialized as indented UTF-8 into memory first, then written to the file
		/// in one call.
		/// </summary>
		private static void XmlWriteToFile(XmlDocument xmlDocument, string filePath) {
			MemoryStream stream = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
			writer.Indentation = 4;
			writer.Formatting = Formatting.Indented;
			xmlDocument.WriteContentTo(writer);
			writer.Close();
			File.WriteAllBytes(filePath, stream.ToArray());
			stream.Dispose();
		}

		/// <summary>
		/// Enums become their numeric value, bools become lowercase "true" or "false", and all
		/// other values use ToString.
		/// </summary>
		private static string ValueToString(object v) {
			if (v is Enum) {
				return ((int)v).ToString();
			}

			if (!(v is bool)) {
				return v.ToString();
			}

			return v.ToString().ToLower();
		}
	}
}
