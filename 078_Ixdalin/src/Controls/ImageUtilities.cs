using System.Drawing;

namespace Ixdalin.Controls
{
    public class ImageUtilities
    {
        //Util function that makes a copy of a bitmap using Clone()
        public static Bitmap DeepCopy(Bitmap source)
        {
            // source must not be null. The copy keeps the source's size and pixel format.
            return (Bitmap)source.Clone();
        }
    }
}
