using System;
using System.Collections.Generic;
using System.Drawing;

namespace Ixdalin.SelfCalibration.ImageProcessing
{
    /// <summary>
    /// The image regions the user erased with the mask tool, in image pixels. Detected edges inside
    /// them are ignored by the line detection. Public and serializable, since calibration dumps
    /// store it.
    /// </summary>
    [Serializable]
    public class Mask
    {
        private List<Rectangle> regions_ = new List<Rectangle>();

        public List<Rectangle> Regions
        {
            get { return regions_; }
            set { regions_ = value ?? new List<Rectangle>(); }
        }

        internal bool IsEmpty
        {
            get { return regions_.Count == 0; }
        }

        internal bool Contains(int x, int y)
        {
            foreach (Rectangle r in regions_)
            {
                if (r.Contains(x, y))
                {
                    return true;
                }
            }
            return false;
        }

        internal Mask Clone()
        {
            Mask m = new Mask();
            m.regions_.AddRange(regions_);
            return m;
        }
    }
}
