namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.ComponentModel;

    /// <summary>
    /// One line of the bill of materials: the nodes of one kind counted together, shown through
    /// the last node added.
    /// </summary>
    public class BomEntry : INotifyPropertyChanged
    {
        private int _count;
        private Node _node;

        public event PropertyChangedEventHandler PropertyChanged;

        public Node Node
        {
            get => _node;
            set
            {
                _node = value;
                RaisePropertyChanged(nameof(Node));
            }
        }

        public IDisplayNameProvider DisplayNameProvider { get; set; }

        public bool IsAvailable { get; set; }

        public string AvailabilityStatus { get; set; }

        public IBomQuantityProvider BomQuantityProvider { get; set; }

        public int Count
        {
            get => _count;
            set
            {
                if (_count != value)
                {
                    _count = value;
                    RaisePropertyChanged(nameof(Count));
                    RaisePropertyChanged(nameof(Quantity));
                }
            }
        }

        /// <summary>
        /// Gets the count as shown (e.g. pieces or meters).
        /// </summary>
        public string Quantity => BomQuantityProvider != null ? BomQuantityProvider.GetDisplayValue(Node, Count) : Count.ToString();

        public string DisplayName => DisplayNameProvider?.DisplayName;

        public override string ToString()
        {
            return DisplayName;
        }

        private void RaisePropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
