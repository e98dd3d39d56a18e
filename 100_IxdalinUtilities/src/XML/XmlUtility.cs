/*
 * Serializes objects to XML files or streams with XmlSerializer, reads them back, and checks
 * whether an object survives a serialize and deserialize round trip. Serializer types come from
 * Reflection.GetType, so a proxy object is handled as its base type. Each Serialize overload
 * either writes straight to a StreamWriter or wraps it in an indented NonXsiTextWriter that leaves
 * out the schema-namespace attributes.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Ixdalin.Utilities.Reflection;

namespace Ixdalin.Utilities.XML
{
	public static class XmlUtility
	{
		#region Serialization/Deserialization

		public static void Serialize(object obj, string path, XmlAttributeOverrides xmlAttributeOverrides)
		{
			Serialize(obj, path, xmlAttributeOverrides, false);
		}
	
		public static void Serialize(object obj, string path, XmlAttributeOverrides xmlAttributeOverrides, bool useNonXsiTextWriter)
		{
			XmlSerializer ser;

			if (xmlAttributeOverrides == null)
			{
				ser = new XmlSerializer(Reflection.Reflection.GetType(obj));
			}
			else
			{
				ser = new XmlSerializer(Reflection.Reflection.GetType(obj), xmlAttributeOverrides);
			}

			TextWriter writer = new StreamWriter(path);

            if (useNonXsiTextWriter)
            {
                NonXsiTextWriter nonXsiTextWriter = new NonXsiTextWriter(writer);
                nonXsiTextWriter.Formatting = Formatting.Indented;        // for formatting
                ser.Serialize(nonXsiTextWriter, obj);
            }
            else
            {
                ser.Serialize(writer, obj);
            }
			// Closing the StreamWriter flushes its buffered text to the file and releases the file
			// handle; without it the file could be left incomplete.
			writer.Close();
		}

		public static void Serialize(object obj, string path)
		{
			Serialize(obj, path, false);
		}

		public static void Serialize(object obj, string path, bool useNonXsiTextWriter)
		{
			XmlSerializer ser = new XmlSerializer(Reflection.Reflection.GetType(obj));
			TextWriter writer = new StreamWriter(path);

			if (useNonXsiTextWriter)
			{
				NonXsiTextWriter nonXsiTextWriter = new NonXsiTextWriter(writer);
				nonXsiTextWriter.Formatting = Formatting.Indented;        // for formatting
				ser.Serialize(nonXsiTextWriter, obj);
			}
			else
			{
				ser.Serialize(writer, obj);
			}

			writer.Close();
		}

		public static void Serialize(object obj, Stream stream)
		{
			Serialize(obj, stream, false);
		}

		public static void Serialize(object obj, Stream stream, bool useNonXsiTextWriter)
		{
			XmlSerializer ser = new XmlSerializer(Reflection.Reflection.GetType(obj));
			TextWriter writer = new StreamWriter(stream);

			if (useNonXsiTextWriter)
			{
				NonXsiTextWriter nonXsiTextWriter = new NonXsiTextWriter(writer);
				nonXsiTextWriter.Formatting = Formatting.Indented;        // for formatting
				ser.Serialize(nonXsiTextWriter, obj);
			}
			else
			{
				ser.Serialize(writer, obj);
			}

			// do not close writer - it will close the stream and prevent subsequent reads
		}

		public static object Deserialize(Type type, string path)
		{
			XmlSerializer ser = new XmlSerializer(type);
			// The reader is closed in the finally block whether deserialization succeeds or
			// throws, and the catch block rethrows the exception unchanged.
			TextReader reader = new StreamReader(path);
			object obj = null;

			try
			{
				obj = ser.Deserialize(reader);
			}
			catch
			{
				throw;
			}
			finally
			{
				reader.Close();
			}

			return obj;
		}

		public static object Deserialize(Type type, Stream stream)
		{
			XmlSerializer ser = new XmlSerializer(type);
			// Closing this StreamReader also closes the caller's stream, unlike Serialize(object,
			// Stream), which leaves the stream open.
			TextReader reader = new StreamReader(stream);
			object obj = null;

			try
			{
				obj = ser.Deserialize(reader);
			}
			catch
			{
				throw;
			}
			finally
			{
				reader.Close();
			}

			return obj;
		}

		/// <summary>
		/// Returns true only when the object serializes without error and, if the XML text is not
		/// empty, deserializes back from it. Any exception from either step yields false. The
		/// deserialized copy is discarded, so the object itself is not changed.
		/// </summary>
		public static bool ValidateInvalidXML(object obj)
		{
			bool isValidXml = false;
			string value = string.Empty;
			TextReader textReader = null;
			XmlSerializer xmlSerializer = new XmlSerializer(Reflection.Reflection.GetType(obj));
			TextWriter textWriter = new StringWriter();

			try
			{
				xmlSerializer.Serialize(textWriter, obj);
				value = textWriter.ToString();

				// An empty result skips the read-back step but still counts as valid.
				if (!string.IsNullOrEmpty(value))
				{
					textReader = new StringReader(value);
					xmlSerializer.Deserialize(textReader);
				}

				isValidXml = true;
			}
			catch
			{
				isValidXml = false;
			}
			finally
			{
				textWriter.Close();
				if (textReader != null)
				{
					textReader.Close();
				}
			}

			return isValidXml;
		}

		#endregion

	}
}
