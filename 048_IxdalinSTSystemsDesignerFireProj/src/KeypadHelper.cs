/*
 * Lists the keypads attached to a panel and sorts each one by the panels-keypads-group attribute
 * on its product info, where group 1 is Avenar and group 2 is FPA.
 */
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public static class KeypadHelper
    {
        private const int PanelsKeypadsGroupAvenar = 1;
        private const int PanelsKeypadsGroupFpa = 2;

        public static List<Node> GetAllKeypads(Node panel, int panelInterfaceToPanelId)
        {
            // Keypads are just the panel's children over the given interface, so a panel without
            // that connection gives an empty list.
            return PanelHelper.GetChildrenNodes(panel, panelInterfaceToPanelId);
        }

        public static bool IsAvenarKeypad(Node keypad)
        {
            return IsKeypadGroup(keypad, PanelsKeypadsGroupAvenar);
        }

        public static bool IsFpaKeypad(Node keypad)
        {
            return IsKeypadGroup(keypad, PanelsKeypadsGroupFpa);
        }

        private static bool IsKeypadGroup(Node keypad, int panelsKeypadsGroupToChecked)
        {
            int keypadsGroupAttributeId = keypad.RuntimeContext.Helper.GetAttributeId(FireModelDefinitions.PanelsKeypadsGroupAttribute);
            // A product without the group attribute, or with any value other than the one checked,
            // counts as neither kind.
            if (keypad.ProductInfo.Attributes.TryGet(keypadsGroupAttributeId, out int keypadsGroup) && keypadsGroup == panelsKeypadsGroupToChecked)
            {
                return true;
            }

            return false;
        }
    }
}
