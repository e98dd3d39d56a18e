namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Dynamic;

    /// <summary>
    /// Gives dynamic (data binding) access to the property values of a node by property id,
    /// e.g. a binding path "Node.PropertyBag.CTN", and raises PropertyChanged per id.
    /// </summary>
    public abstract class DynamicPropertyBag : DynamicObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object GetProperty(string propertyId);

        public abstract void SetProperty(string propertyId, object value);

        public void RaiseChanged(string propertyId)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyId));
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = GetProperty(binder.Name);
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            SetProperty(binder.Name, value);
            return true;
        }

        /// <summary>
        /// The ids of the properties that every model knows.
        /// </summary>
        public static class KnownPropertyIds
        {
            public const string Count = "Count";

            public const string GivenName = "GivenName";

            public const string ProjectCountry = "ProjectCountry";

            public const string Category = "Category";
        }
    }
}
