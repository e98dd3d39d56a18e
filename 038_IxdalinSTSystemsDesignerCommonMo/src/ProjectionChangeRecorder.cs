using System.Collections.Generic;
using System.Collections.Specialized;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp 
{
    /// <summary>
    /// Class for collecting and raising notify collection changed events
    /// </summary>
    internal class ProjectionChangeRecorder
    {
        /// <summary>
        /// Beyond this many detailed events, tracking stops and a single Reset is raised instead.
        /// </summary>
        private const int MaxEvents = 10;
        private readonly DataProjectionList _list;
        private List<NotifyCollectionChangedEventArgs> _events;

        /// <summary>
        /// Constructs the recorder
        /// </summary>
        /// <param name="enabled">signals if changes should be tracked or if a reset should be raised</param>
        /// <param name="list">The list</param>
        public ProjectionChangeRecorder(bool enabled, DataProjectionList list)
        {
            this._list = list;
            if (enabled)
            {
                this._events = new List<NotifyCollectionChangedEventArgs>();
            }
        }

        /// <summary>
        /// Raise the update calls
        /// </summary>
        public void Raise()
        {
            if (this._events != null)
            {
                // Events are raised in recorded order, because each index was taken when the
                // change happened.
                this._events.ForEach(s => this._list.RaiseUpdate(s));
            }
            else
            {
                this._list.RaiseUpdate(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Sets a add/remove event
        /// </summary>
        /// <param name="item">affected item</param>
        /// <param name="add">true for add, false for remove</param>
        public void AddRemove(ProjectionItem item, bool add)
        {
            if (this._events != null)
            {
                // The check runs before adding, so up to 11 events can be kept before tracking
                // falls back to a reset.
                if (this._events.Count > MaxEvents)
                {
                    this._events = null;
                }
                else if (this.IsVisible(item.Parent))
                {
                    // The index is read at recording time, so an add must be recorded after
                    // insertion and a remove before the item leaves the list.
                    var index = this._list.IndexOf(item);
                    this._events.Add(new NotifyCollectionChangedEventArgs(add ? NotifyCollectionChangedAction.Add : NotifyCollectionChangedAction.Remove, item, index));
                }
            }
        }

        /// <summary>
        /// Tells if a reset is required because no detailed events have been captured
        /// </summary>
        /// <returns>true if a reset is required</returns>
        public bool IsResetRequired()
        {
            return this._events == null;
        }

        /// <summary>
        /// Resets the recorder
        /// </summary>
        public void Reset()
        {
            this._events = null;
        }

        private bool IsVisible(ProjectionGroup parentGroup)
        {
            for (; parentGroup != null; parentGroup = parentGroup.Parent)
            {
                if (!parentGroup.IsExpanded)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
