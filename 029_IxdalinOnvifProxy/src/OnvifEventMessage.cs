/*
 * Parses an ONVIF notification XML node into a timestamp, a topic name and read-only lists of
 * source, key and data name/value items. The internal constructor runs the parse once:
 * UpdateOnvifEventMessage scans the node's direct children for Topic and Message,
 * UpdateInnerMessage reads the UtcTime attribute of the Message's first child and routes its
 * Source, Data and Key children, and AddSimpleItem turns each of their children into an
 * OnvifSimpleItem. The public constructor leaves an empty message.
 */
namespace Ixdalin.OnvifProxy
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using Ixdalin.Infrastructure.ArgumentGuard;

    public class OnvifEventMessage
    {
        private const string TOPIC = "Topic";
        private const string MESSAGE = "Message";
        private const string UTC_TIME = "UtcTime";
        private const string SOURCE = "Source";
        private const string DATA = "Data";
        private const string KEY = "Key";

        private const string NAME = "Name";
        private const string VALUE = "Value";

        private readonly List<OnvifSimpleItem> sources;
        private readonly List<OnvifSimpleItem> keys;
        private readonly List<OnvifSimpleItem> data;

        public OnvifEventMessage()
        {
            this.TopicName = string.Empty;
            this.sources = new List<OnvifSimpleItem>();
            this.keys = new List<OnvifSimpleItem>();
            this.data = new List<OnvifSimpleItem>();
        }

        /// <summary>
        /// Chains to the default constructor first so the lists exist before parsing adds to them.
        /// </summary>
        internal OnvifEventMessage(XmlNode notificationNode) : this()
        {
            this.UpdateOnvifEventMessage(notificationNode);
        }

        public DateTime DateTime { get; private set; }

        public string TopicName { get; private set; }

        public IReadOnlyList<OnvifSimpleItem> Sources => this.sources;

        public IReadOnlyList<OnvifSimpleItem> Keys => this.keys;

        public IReadOnlyList<OnvifSimpleItem> Data => this.data;

        private void UpdateOnvifEventMessage(XmlNode notificationNode)
        {
            ArgumentGuard.VerifyNullObject(notificationNode, nameof(notificationNode));

            foreach (XmlNode node in notificationNode.ChildNodes.Cast<XmlNode>())
            {
                // Matching uses LocalName, so a namespace prefix such as tt: makes no difference;
                // a repeated Topic overwrites the earlier name and a repeated Message appends more
                // items and resets the time.
                if (node.LocalName == TOPIC)
                {
                    this.TopicName = node.InnerText;
                }
                else if (node.LocalName == MESSAGE)
                {
                    this.UpdateInnerMessage(node);
                }
            }
        }

        private void UpdateInnerMessage(XmlNode node)
        {
            // The Message's first child must carry a UtcTime attribute; without it the indexer
            // returns null and reading Value throws, and unparsable text makes DateTime.Parse
            // throw FormatException.
            var innerMessageNode = node.FirstChild;
            var utc = innerMessageNode.Attributes[UTC_TIME].Value;
            this.DateTime = DateTime.Parse(utc);

            foreach (XmlNode childNode in innerMessageNode.ChildNodes.Cast<XmlNode>())
            {
                if (childNode.LocalName == SOURCE)
                {
                    AddSimpleItem(this.sources, childNode);
                }
                else if (childNode.LocalName == DATA)
                {
                    AddSimpleItem(this.data, childNode);
                }
                else if (childNode.LocalName == KEY)
                {
                    AddSimpleItem(this.keys, childNode);
                }
            }
        }

        private static void AddSimpleItem(List<OnvifSimpleItem> onvifSimpleItems, XmlNode simpleItem)
        {
            foreach (XmlNode node in simpleItem.ChildNodes.Cast<XmlNode>())
            {
                // Absent Name or Value attributes become empty strings, so items never hold null.
                var name = node.Attributes[NAME] != null ? node.Attributes[NAME].Value : string.Empty;
                var value = node.Attributes[VALUE] != null ? node.Attributes[VALUE].Value : string.Empty;

                onvifSimpleItems.Add(new OnvifSimpleItem { Name = name, Value = value });
            }
        }
    }
}
