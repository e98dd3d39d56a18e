using System;using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;

namespace Ixdalin.RcpProxy.Events
{
    /// <summary>
    /// Length-tagged record: a 2-byte total length, a 2-byte code, then either raw bytes or nested
    /// records. Big-endian; the length includes the 4 header bytes.
    /// </summary>
    internal class TagNode
    {
        /// <summary>
        /// Constructor for tag with single octet value (1 byte)
        /// </summary>
        /// <param name="tagCode">Configuration tag code</param>
        /// <param name="value">Tag value</param>
        public TagNode(ConfigTag tagCode, byte value)
        {
            TagCode = tagCode;
            buffer = new byte[1];
            buffer[0] = value;
        }

        /// <summary>
        /// Constructor for tag with double octet value (2 byte)
        /// </summary>
        /// <param name="tagCode">Configuration tag code</param>
        /// <param name="value">Tag value</param>
        public TagNode(ConfigTag tagCode, ushort value)
        {
            TagCode = tagCode;
            buffer = BitConverter.GetBytes(value);
            // BitConverter uses machine order, which is little-endian on .NET Framework; reversing
            // gives big-endian, so 0x1234 becomes 12 34.
            Array.Reverse(buffer);
        }

        /// <summary>
        /// Constructor for tag with string value
        /// </summary>
        /// <param name="tagCode">Configuration tag code</param>
        /// <param name="value">Tag value</param>
        public TagNode(ConfigTag tagCode, string value)
        {
            TagCode = tagCode;
            // A null string throws here; callers substitute an empty string.
            buffer = Encoding.UTF8.GetBytes(value);
        }

        /// <summary>
        /// Constructor for tag with group of tags as value
        /// </summary>
        /// <param name="tagCode">Configuration tag code</param>
        /// <param name="subTags">Tag value</param>
        public TagNode(ConfigTag tagCode, List<TagNode> subTags)
        {
            TagCode = tagCode;
            SubTags = subTags;
        }

        /// <summary>
        /// Raed TAG info from RcpInputStream
        /// </summary>
        /// <param name="ris"></param>
        public TagNode(IRcpInputStream ris)
        {
            // The 4-byte header must be present.
            if (ris.Available() < 4)
            {
                throw new RcpProxyException("Payload remaining < 4");
            }

            ushort totalLength = ris.ReadUShort();
            if (totalLength < 4)
            {
                throw new RcpProxyException("Tag length < 4");
            }

            // Payload size after the header, e.g. a total of 6 leaves 2 bytes.
            ushort lengthOnly = (ushort) (totalLength - 4);

            ushort tagCode = ris.ReadUShort();
            // Unknown codes only log a warning and are then read as leaf records, so later readers
            // can skip them.
            if (!Enum.IsDefined(typeof(ConfigTag), tagCode))
            {
                logger.Warn("Invalid tag code specified 0x" + tagCode.ToString("X"));
            }
            TagCode = (ConfigTag)tagCode;

            if (ris.Available() < lengthOnly)
            {
                throw new RcpProxyException($"Tag length was {lengthOnly}, but remaining length was {ris.Available()}");
            }

            // Only the listed codes nest; every other code, including unknown ones, is read as raw
            // bytes.
            if (IsContainer())
            {
                SubTags = new List<TagNode>();
                var start = ris.Available();
                int length = 0;
                // Reads child records until the consumed bytes reach the declared size; a child
                // that crosses the boundary ends the loop with an overshoot.
                while (length < lengthOnly)
                {
                    SubTags.Add(new TagNode(ris));
                    length = start - ris.Available();
                }

                // Overshoot means a child's length disagreed with its parent's.
                if (length != lengthOnly)
                {
                    throw new RcpProxyException($"Group internal length exceeded specification.");
                }
            }
            else
            {
                buffer = new byte[lengthOnly];
                ris.Read(buffer, 0, lengthOnly);
            }
        }

        public ConfigTag TagCode { get; private set; }
        public List<TagNode> SubTags { get; private set; }

        /// <summary>
        /// Function to convert tag buffer to single octet value
        /// </summary>
        /// <returns>byte value for the tag</returns>
        public byte ValueAsByte()
        {
            // Throws on an empty value buffer; extra bytes are ignored.
            return buffer[0];
        }

        /// <summary>
        /// Function to convert tag buffer to 2 octet value
        /// </summary>
        /// <returns>ushort value for the tag</returns>
        public ushort ValueAsUShort()
        {
            // Copied before reversing so the stored buffer stays big-endian. At least 2 bytes are
            // needed, and for longer buffers the reversed first two bytes are taken, not the tag's
            // first two.
            var data = buffer.ToArray();
            Array.Reverse(data);
            return BitConverter.ToUInt16(data, 0);
        }

        /// <summary>
        /// Reads 4 bytes big-endian, the same way as ValueAsUShort.
        /// </summary>
        public uint ValueAsUInt()
        {
            var data = buffer.ToArray();
            Array.Reverse(data);

            return BitConverter.ToUInt32(data, 0);
        }

        /// <summary>
        /// Function to convert tag buffer to string value
        /// </summary>
        /// <returns>string value for the tag</returns>
        public string ValueAsString()
        {
            return Encoding.UTF8.GetString(buffer, 0, buffer.Length);

        }

        public bool ValueAsBool()
        {
            var value = ValueAsByte();
            if (value != 0)
                return true;  

            return false;
        }

        public void WriteOutputStream(IRcpOutputStream ros)
        {
            // The length is computed recursively before writing; a ushort holds 65535 at most and
            // larger totals wrap around silently.
            ushort length = GetLength();
            ros.WriteUShort(length);
            ros.WriteUShort((ushort) TagCode);
            // A record is a container exactly when SubTags is set, whatever its code.
            if (SubTags == null)
            {
                ros.Write(buffer, 0, buffer.Length);
            }
            else
            {
                foreach (TagNode tagNode in SubTags)
                {
                    tagNode.WriteOutputStream(ros);
                }
            }
        }

        private ushort GetLength()
        {
            if (SubTags == null)
            {
                return (ushort)(4 + buffer.Length);
            }
            else
            {
                // Header plus the full length of each child, e.g. a group of two 6-byte leaves is
                // 4+6+6=16.
                ushort length = 4;
                foreach (TagNode tagNode in SubTags)
                {
                    length += tagNode.GetLength();
                }
                return length;
            }
        }

        /// <summary>
        /// Must match the codes the object model writes as groups, or reading will misparse their
        /// payloads.
        /// </summary>
        private bool IsContainer()
        {
            return TagCode == ConfigTag.DeviceGroup ||
                   TagCode == ConfigTag.CameraGroup ||
                   TagCode == ConfigTag.InputGroup ||
                   TagCode == ConfigTag.RelayGroup ||
                   TagCode == ConfigTag.TopicGroup ||
                   TagCode == ConfigTag.EventGroup ||
                   TagCode == ConfigTag.TriggerGroup ||
                   TagCode == ConfigTag.ConditionGroup ||
                   TagCode == ConfigTag.KeyGroup ||
                   TagCode == ConfigTag.SourceGroup ||
                   TagCode == ConfigTag.GenericEventData ||
                   TagCode == ConfigTag.SystemEventData;
        }
        private static readonly ILog logger = LogManager.GetLogger(typeof(TagNode));
        private readonly byte[] buffer;
    }

    internal static class TagExensions
    {
        /// <summary>
        /// Get tag based on TagCode from the list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="tagCode"></param>
        /// <returns>TagNode matching the tagCode in the list</returns>
        /// <exception cref="RcpProxyException"></exception>
        public static TagNode GetUniqueAndMandatoryTag(this IList<TagNode> list, ConfigTag tagCode)
        {
            // Enumerated again by each Count and by Single; the list is not changed meanwhile.
            var items = list.Where(x => x.TagCode == tagCode);

            if (items.Count() == 0)
            {
                throw new RcpProxyException("Missing mandatory tag " + tagCode.ToString());
            }

            if (items.Count() > 1)
            {
                throw new RcpProxyException("Found duplicate tags " + tagCode.ToString());
            }

            return items.Single();
        }

        /// <summary>
        /// Get tag based on TagCode from the list
        /// </summary>
        /// <param name="list"></param>
        /// <param name="tagCode"></param>
        /// <returns>TagNode matching the tagCode in the list or defaultValue node of same type, if tag not present in list.</returns>
        /// <exception cref="RcpProxyException"></exception>
        public static TagNode GetOptionalUniqueTag(this IList<TagNode> list, ConfigTag tagCode, object defaultValue)
        {
            // Duplicates are an error even for an optional tag.
            var items = list.Where(x => x.TagCode == tagCode);

            if (items.Count() > 1)
            {
                throw new RcpProxyException("Found duplicate tags " + tagCode.ToString());
            }

            if (items.Count() == 0)
            {
                // A missing tag is filled from the default value, which must be a byte, ushort or
                // string. The boxed type must match exactly, so an int literal is rejected.
                if (defaultValue == null)
                {
                    throw new RcpProxyException("Default value is null.");
                }
                var type = defaultValue.GetType();
                if (type == typeof(byte))
                {
                    return new TagNode(tagCode, (byte) defaultValue);
                }
                else if(type == typeof(ushort))
                {
                    return new TagNode(tagCode, (ushort)defaultValue);
                }
                else if (type == typeof(string))
                {
                    return new TagNode(tagCode, (string)defaultValue);
                }

                throw new RcpProxyException("Unsupported default value type.");
            }
            return items.SingleOrDefault();
        }


        /// <summary>
        /// Get all the tags of given tagcode.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="tagCode"></param>
        /// <returns>TagNode matching the tagCode in the list</returns>
        public static IEnumerable<TagNode> GetAllTags(this IList<TagNode> list, ConfigTag tagCode)
        {
            // Lazy filter kept in list order, and empty when nothing matches.
            return list.Where(tag => tag.TagCode == tagCode);
        }
    }
}
