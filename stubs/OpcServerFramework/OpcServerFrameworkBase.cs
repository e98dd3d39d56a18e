// Stand-in for the OPC server framework's plug-in base class: the members plug-ins override and call. The host
// (Program.cs) calls the overrides in the framework's order and publishes DA values and AE events on its output.
using System;

namespace OpcServerFramework
{
    /// <summary>
    /// Base of an OPC server plug-in. The host calls GetDefinitions, CreateDetectorTypes, CreateItems,
    /// CreateEventSpace, then OnStart; OnCommandReceived for each client command; OnStop at the end.
    /// </summary>
    public abstract class OpcServerFrameworkBase
    {
        private readonly Space space = new Space();

        internal event Action<string> Published;

        internal Space Space { get { return space; } }

        /// <summary>Top of the server's item tree.</summary>
        protected ICombiNode CombiNode { get { return space.Root; } }

        public abstract void CreateDetectorTypes();
        public abstract void CreateEventSpace();
        public abstract void CreateItems();
        public abstract IOpcServerFrameworkDefinitions GetDefinitions();
        public abstract string GetErrorDetectorTypeName();
        public abstract void OnCommandReceived(ICombiItem address, ICommand command);
        public abstract int Test();
        public abstract void OnStart();
        public abstract void OnStop();

        /// <summary>Makes an AE event category.</summary>
        protected IAeCategory CreateNewCategory(string name)
        {
            return new AeCategory(name, Publish);
        }

        /// <summary>Sets the DA value of an item.</summary>
        protected void WriteStringToDaItem(string qualifiedName, string value)
        {
            var leaf = space.Find(qualifiedName) as CombiLeaf;
            if (leaf == null)
            {
                throw new ArgumentException(string.Format("No DA item {0}", qualifiedName));
            }
            leaf.Value = value;
            Publish(string.Format("DA {0} = {1}", qualifiedName, value));
        }

        private void Publish(string text)
        {
            var published = Published;
            if (published != null)
            {
                published(text);
            }
        }
    }
}
