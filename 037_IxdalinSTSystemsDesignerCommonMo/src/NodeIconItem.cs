/*
 * Wraps icon data for binding. The data is either given directly or fetched by an async request.
 * In the second case a 48 by 48 placeholder stands in until the request finishes, and a
 * PropertyChanged for Data then tells listeners to swap it.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodeIconItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The empty delegate lets Load raise the event without a null check, even when nobody has
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public NodeIconItem(NodeIconData data)
        {
            Data = data;
        }

        public NodeIconItem(Func<Task<NodeIconData>> iconRequest)
        {
            Data = GetPlaceholderData();
            // The call is not awaited, so Data still holds the placeholder when the constructor
            // returns.
            Load(iconRequest);
        }

        public NodeIconData Data { get; protected set; }

        protected async Task Load(Func<Task<NodeIconData>> iconRequest)
        {
            var data = await iconRequest();
            // A null result keeps the placeholder and raises no event.
            if (data != null)
            {
                Data = data;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(Data)));
            }
        }

        private NodeIconData GetPlaceholderData()
        {
            return new NodeIconData
            {
                Width = 48,
                Height = 48,
                Parts = { new IconPathPart { Data = "M17.789 8.773c-5.36 2.304-9.21 7.47-9.86 13.327-1 9.1 5.5 17.4 14.6 18.4.7.1 1.3.1 1.9.1v1.8c-.7 0-1.4 0-2.1-.1-10.1-1.2-17.4-10.3-16.2-20.4.747-6.531 5.062-12.192 10.998-14.789L13.129 5.7l.6-1.7 6.9 2.4-2.5 6.9-1.7-.6 1.36-3.927zM31.406 39.12c5.26-2.503 8.87-7.715 9.423-13.521.8-9.1-5.9-17.2-15-18-.5-.1-1-.1-1.5-.1V5.7c.6 0 1.1.1 1.7.1 10.2.9 17.6 9.9 16.6 20-.651 6.512-4.764 12.332-10.648 15.044l4.148 1.356-.5 1.8-7-2.3 2.3-7 1.8.6-1.323 3.821z" } }
            };
        }
    }
}
