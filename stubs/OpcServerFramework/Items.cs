// Stand-in for the OPC server framework's item space (items, detector types, commands, AE categories), kept in memory.
// What a real server publishes over OPC DA/AE is written to the host's output instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OpcServerFramework
{
    internal class CombiItem : ICombiItem
    {
        private readonly CombiNode parent;

        internal CombiItem(CombiNode parent, string name)
        {
            this.parent = parent;
            Name = name;
        }

        public string Name { get; private set; }
        public string Description { get; set; }

        public string QualifiedName
        {
            get { return parent == null || parent.IsRoot ? Name : parent.QualifiedName + "." + Name; }
        }
    }

    internal class CombiLeaf : CombiItem, ICombiLeaf
    {
        internal CombiLeaf(CombiNode parent, IDetectorType detectorType, string name, Hierarchy hierarchy)
            : base(parent, name)
        {
            DetectorType = detectorType;
            Hierarchy = hierarchy;
        }

        public IDetectorType DetectorType { get; private set; }
        public Hierarchy Hierarchy { get; private set; }

        /// <summary>The DA value last written.</summary>
        public string Value { get; set; }
    }

    internal class CombiNode : CombiItem, ICombiNode
    {
        private readonly Space space;

        internal CombiNode(Space space, CombiNode parent, string name)
            : base(parent, name)
        {
            this.space = space;
            Children = new List<CombiItem>();
        }

        public List<CombiItem> Children { get; private set; }
        public bool IsRoot { get { return Name == null; } }

        public ICombiLeaf CreateNewLeaf(IDetectorType detectorType, string name, Hierarchy hierarchy)
        {
            var leaf = new CombiLeaf(this, detectorType, name, hierarchy);
            Add(leaf);
            return leaf;
        }

        public ICombiNode CreateNewNode(string name)
        {
            var node = new CombiNode(space, this, name);
            Add(node);
            return node;
        }

        private void Add(CombiItem item)
        {
            if (space.Find(item.QualifiedName) != null)
            {
                throw new ArgumentException(string.Format("An item named {0} exists already", item.QualifiedName));
            }
            Children.Add(item);
        }
    }

    /// <summary>The server's item tree.</summary>
    internal class Space
    {
        internal Space()
        {
            Root = new CombiNode(this, null, null);
        }

        public CombiNode Root { get; private set; }

        public CombiItem Find(string qualifiedName)
        {
            return All(Root).FirstOrDefault(item => item.QualifiedName == qualifiedName);
        }

        public static IEnumerable<CombiItem> All(CombiNode node)
        {
            foreach (var child in node.Children)
            {
                yield return child;
                var childNode = child as CombiNode;
                if (childNode != null)
                {
                    foreach (var item in All(childNode))
                    {
                        yield return item;
                    }
                }
            }
        }
    }

    internal class DetectorType : IDetectorType
    {
        internal DetectorType(string name)
        {
            Name = name;
            Commands = new List<Command>();
        }

        public string Name { get; private set; }
        public List<Command> Commands { get; private set; }

        public ICommand CreateNewCommand(string name, string displayName, string description)
        {
            var command = new Command(name, displayName, description);
            Commands.Add(command);
            return command;
        }
    }

    internal class CommandParameter : ICommandParameterValue
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public CommandParameterType Type { get; set; }
        public string Value { get; set; }
    }

    internal class Command : ICommand
    {
        internal Command(string name, string displayName, string description)
        {
            Name = name;
            DisplayName = displayName;
            Description = description;
            Parameters = new List<CommandParameter>();
        }

        public string Name { get; private set; }
        public string DisplayName { get; private set; }
        public string Description { get; private set; }
        public List<CommandParameter> Parameters { get; private set; }

        public void CreateNewParameter(string name, string displayName, string description, CommandParameterType type)
        {
            Parameters.Add(new CommandParameter { Name = name, DisplayName = displayName, Description = description, Type = type });
        }

        public ICommandParameterValue GetParameterValue(string name)
        {
            return Parameters.FirstOrDefault(parameter => parameter.Name == name && parameter.Value != null);
        }

        /// <summary>
        /// The command as a client sends it: the defined parameters with the given values (name=value); a value for an
        /// undefined parameter is refused.
        /// </summary>
        public Command WithValues(IDictionary<string, string> values)
        {
            var received = new Command(Name, DisplayName, Description);
            foreach (var value in values)
            {
                var parameter = Parameters.FirstOrDefault(p => p.Name == value.Key);
                if (parameter == null)
                {
                    throw new ArgumentException(string.Format("Command {0} has no parameter {1}", Name, value.Key));
                }
                if (parameter.Type == CommandParameterType._Boolean)
                {
                    Convert.ToBoolean(value.Value);
                }
                received.Parameters.Add(new CommandParameter { Name = parameter.Name, DisplayName = parameter.DisplayName, Description = parameter.Description, Type = parameter.Type, Value = value.Value });
            }
            return received;
        }
    }

    internal class AeCategory : IAeCategory
    {
        private readonly Action<string> publish;

        internal AeCategory(string name, Action<string> publish)
        {
            Name = name;
            this.publish = publish;
        }

        public string Name { get; private set; }

        public IAeEvent PrepareAeEvent(ICombiLeaf source, BisState state)
        {
            return new AeEvent(this, source, state);
        }

        private class AeEvent : IAeEvent
        {
            private readonly AeCategory category;
            private readonly ICombiLeaf source;
            private readonly BisState state;

            internal AeEvent(AeCategory category, ICombiLeaf source, BisState state)
            {
                this.category = category;
                this.source = source;
                this.state = state;
            }

            public void Fire()
            {
                category.publish(string.Format("AE {0} = {1} ({2})", source.QualifiedName, (int)state, category.Name));
            }
        }
    }
}
