/*
 * Attribute carrying a flag that says whether a LanlezoEventId member may be edited.
 * LanlezoEventHelper.IsEditAllowed reads it and treats a member without one as editable.
 */
using System;

namespace Ixdalin.RcpProxy.Events
{
    internal class AllowEditAttribute : Attribute
    {
        #region Properties

        public AllowEditAttribute(bool allowEdit = true)
        {
            AllowEdit = allowEdit;
        }

        public bool AllowEdit { get; }

        #endregion

        #region Public methods
        public override bool Equals(object obj)
        {
            var other = obj as AllowEditAttribute;
            // Equal only to another AllowEditAttribute holding the same flag.
            return other != null && AllowEdit == other.AllowEdit;
        }

        #endregion

        #region Public methods

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
