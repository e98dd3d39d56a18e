using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    /// <summary>
    /// Shows the user options page, made of every registered options item, as a popup.
    /// </summary>
    internal class UserOptionsAccessor : IUserOptionsAccessor
    {
        private readonly IPopupManager _popupManager;
        private readonly IEnumerable<Lazy<IUserOptionsItem, OrderedMetadata>> _items;

        public UserOptionsAccessor(IPopupManager popupManager, IEnumerable<Lazy<IUserOptionsItem, OrderedMetadata>> items)
        {
            _popupManager = popupManager;
            _items = items;
        }

        public void ShowOptionsPage()
        {
            _popupManager.Show(new UserOptions(_items));
        }
    }
}
