// Stand-in for the VMS server's configuration object repository (the host program that loads the
// server modules is not part of this repository): a plain in-memory broker that hands out the
// configuration objects of one type, as the SSH-server config module reads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ObjectRepository
{
    /// <summary>
    /// Gives the configuration objects that are of a type (class or interface).
    /// </summary>
    public interface IObjectBroker
    {
        IObjectList this[Type type] { get; }
    }

    /// <summary>
    /// The objects of one type, in the order they were added.
    /// </summary>
    public interface IObjectList : IEnumerable
    {
        /// <summary>
        /// The first object, or null when there is none.
        /// </summary>
        object GetFirst();
    }

    /// <summary>
    /// In-memory broker filled by the host.
    /// </summary>
    public class ObjectBroker : IObjectBroker
    {
        private readonly List<object> objects = new List<object>();

        public ObjectBroker(params object[] objects)
        {
            this.objects.AddRange(objects);
        }

        public void Add(object configurationObject)
        {
            objects.Add(configurationObject);
        }

        public IObjectList this[Type type] => new ObjectList(objects.Where(type.IsInstanceOfType).ToList());

        private class ObjectList : IObjectList
        {
            private readonly List<object> items;

            public ObjectList(List<object> items)
            {
                this.items = items;
            }

            public object GetFirst() => items.FirstOrDefault();

            public IEnumerator GetEnumerator() => items.GetEnumerator();
        }
    }
}
