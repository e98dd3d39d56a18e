using System;

namespace Ixdalin.VALVOZA.Domain.Attributes
{
    /// <summary>
    /// An attribute used to identify database columns or properties that represent sensitive data. Must only be used on properties that contain <see cref="string"/> values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public sealed class EncryptColumnAttribute : Attribute
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public EncryptColumnAttribute()
        {
        }
    }
}
