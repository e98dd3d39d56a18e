/*
 * Event data carrying a batch of parsed ONVIF event messages; the sequence reference is stored as
 * given, without copying or enumerating it.
 */
namespace Ixdalin.OnvifProxy
{
    using System;
    using System.Collections.Generic;

    public class OnvifEventMessageArgs : EventArgs
    {
        public OnvifEventMessageArgs(IEnumerable<OnvifEventMessage> onvifEventMessages)
        {
            this.OnvifEventMessages = onvifEventMessages;
        }

        public IEnumerable<OnvifEventMessage> OnvifEventMessages { get; }
    }
}
