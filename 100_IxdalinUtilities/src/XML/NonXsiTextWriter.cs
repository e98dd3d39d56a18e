/*
 * Writes XML through an XmlTextWriter while dropping xmlns:xsd and xmlns:xsi declarations and any
 * attribute in the XML Schema instance namespace. WriteStartAttribute, WriteString and
 * WriteEndAttribute share one skip flag, so a dropped attribute's start, value and end are all
 * left unwritten.
 */
using System.IO;
using System.Xml;

namespace Ixdalin.Utilities.XML
{
	/// <summary>
	/// A TextWriter override which removes any xmlns:xsd or xmlns:xsi attributes
	/// </summary>
	public class NonXsiTextWriter : XmlTextWriter
	{
		/// <summary>
		/// True only between the start and end of a dropped attribute.
		/// </summary>
		private bool m_Skip = false;

		public NonXsiTextWriter(TextWriter w) : base(w) { }

		public NonXsiTextWriter(Stream w, System.Text.Encoding encoding) : base(w, encoding) { }

		public NonXsiTextWriter(string filename, System.Text.Encoding encoding) : base(filename, encoding) { }

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			// Because && binds tighter than ||, an attribute in the schema-instance namespace is
			// dropped whatever its prefix or name, for example xsi:nil.
			if ((prefix == "xmlns") && ((localName == "xsd") || (localName == "xsi")) || (ns == "http://www.w3.org/2001/XMLSchema-instance"))
			{
				this.m_Skip = true;
			}
			else
			{
				base.WriteStartAttribute(prefix, localName, ns);
			}
		}

		public override void WriteString(string text)
		{
			if (!this.m_Skip)
			{
				base.WriteString(text);
			}
		}

		public override void WriteEndAttribute()
		{
			if (this.m_Skip)
			{
				this.m_Skip = false;
			}
			else
			{
				base.WriteEndAttribute();
			}
		}
	}
}
