using System;
using System.ComponentModel;
using System.Globalization;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    /// <summary>
    /// Names a view area. Two ids with the same name are equal; in XAML an id is written as its
    /// name. NewDialog, NewWindow and SameAsOriginator are destinations, not areas.
    /// </summary>
    [TypeConverter(typeof(AreaIdConverter))]
    public sealed class AreaId : IEquatable<AreaId>
    {
        public static readonly AreaId NewDialog = new AreaId(nameof(NewDialog));

        public static readonly AreaId NewWindow = new AreaId(nameof(NewWindow));

        public static readonly AreaId SameAsOriginator = new AreaId(nameof(SameAsOriginator));

        public AreaId(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; }

        public bool Equals(AreaId other)
        {
            return other != null && Name == other.Name;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AreaId);
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        public static bool operator ==(AreaId left, AreaId right)
        {
            return ReferenceEquals(left, right) || (left is object && left.Equals(right));
        }

        public static bool operator !=(AreaId left, AreaId right)
        {
            return !(left == right);
        }
    }

    /// <summary>
    /// Lets XAML set an <see cref="AreaId"/> by its name.
    /// </summary>
    public class AreaIdConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string name ? new AreaId(name) : base.ConvertFrom(context, culture, value);
        }
    }
}
