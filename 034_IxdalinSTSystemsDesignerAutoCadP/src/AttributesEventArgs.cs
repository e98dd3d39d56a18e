using System;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents the attributes EventArgs used for AttributesChanged ChangedEvent
    /// </summary>
    public class AttributesEventArgs : EventArgs
    {
        /// <summary>
        /// Identifies the drawing object whose attribute changed, as a long rather than an AutoCAD
        /// ObjectId so the event carries no AutoCAD type.
        /// </summary>
        public long ObjectId { set; get; }

        public string AttributeName { set; get; }

        public string AttributeValue { set; get; }
    }
}
