/*
 * Matches mouse wheel rotation in one chosen direction, so an input binding can run a command on
 * wheel up or wheel down.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class MouseWheelGesture : MouseGesture
    {
        [DefaultValue(false)]
        public bool IsUp { get; set; }

        public MouseWheelGesture()
        {
            // WheelClick is the mouse action the base gesture compares wheel events against.
            MouseAction = MouseAction.WheelClick;
        }

        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            var mouseWheelEventArgs = inputEventArgs as MouseWheelEventArgs;
            if(mouseWheelEventArgs == null)
            {
                return false;
            }
            
            if (!base.Matches(targetElement, inputEventArgs))
            {
                return false;
            }

            // IsUp matches a positive Delta and otherwise a negative one; a Delta of zero never
            // matches, and a match marks the event handled.
            if ((IsUp && mouseWheelEventArgs.Delta > 0) || (!IsUp && mouseWheelEventArgs.Delta < 0))
            {
                inputEventArgs.Handled = true;
                return true;
            }
            
            return false;
        }
    }
}
