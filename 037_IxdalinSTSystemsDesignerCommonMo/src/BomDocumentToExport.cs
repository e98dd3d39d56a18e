namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.ComponentModel;

    /// <summary>
    /// A kind of product document (e.g. the data sheet) and whether it is exported with the BOM.
    /// </summary>
    public class BomDocumentToExport : INotifyPropertyChanged
    {
        private bool _toBeExported;

        public BomDocumentToExport(string documentName, bool toBeExported)
        {
            DocumentName = documentName;
            _toBeExported = toBeExported;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DocumentName { get; }

        public bool ToBeExported
        {
            get => _toBeExported;
            set
            {
                if (_toBeExported != value)
                {
                    _toBeExported = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ToBeExported)));
                }
            }
        }

        public override string ToString()
        {
            return DocumentName;
        }
    }
}
