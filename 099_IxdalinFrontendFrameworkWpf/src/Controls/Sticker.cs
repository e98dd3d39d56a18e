/*
 * A content control whose only behavior is looking up its default style by the Sticker type key.
 */
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    public class Sticker : System.Windows.Controls.ContentControl
    {        
        static Sticker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Sticker), new FrameworkPropertyMetadata(typeof(Sticker)));
        }

        public Sticker()
        {
        }
    }
}
