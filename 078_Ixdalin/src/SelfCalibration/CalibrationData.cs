/*
 * Holds one camera calibration: copies of the inner orientation matrix K and the outer orientation
 * matrix R, lens distortion terms, the image size with its display aspect, the elevation, a
 * reference object height that starts at 1, and a top-view flag. Besides plain accessors, it
 * derives a display height from the aspect and Euler angles from R.
 */
using DotNetMatrix;

namespace Ixdalin.SelfCalibration
{
    public class CalibrationData
    {
        public struct ImageDimensions
        {
            public int aspectX;
            public int aspectY;
            public int imageHeight;
            public int imageWidth;
            
            /// <summary>
            /// Height at which the image shows with aspect aspectX:aspectY while keeping its width,
            /// rounded to the nearest pixel. Example: 720x576 with aspect 4:3 gives ratio 1.25 and
            /// aspect 1.333, so 576 * 0.9375 = 540.
            /// </summary>
            public int GetScaledHeight()
            {
                double ratio = (double)imageWidth / (double)imageHeight;
                double aspect = (double)aspectX / (double)aspectY;

                
                return (int)(imageHeight * (ratio / aspect) + 0.5);
            }

            public int GetScaledWidth()
            {
                return imageWidth;
            }
        }

        public struct LensDistortionParameter
        {
            public double k1;
            public double k2;
            public double cx;
            public double cy;
            public double invScale;
        }

        public LensDistortionParameter LensDistortion
        {
            get { return lensDistortion_; }
        }

        public ImageDimensions ImageDimension
        {
            get { return imageDimensions_; }
        }

        /// <summary>
        /// The matrix getters return the stored matrices themselves, so changes made through them
        /// alter this calibration.
        /// </summary>
        public DotNetMatrix.GeneralMatrix InnerOrientation
        {
            get { return innerOrientation_; }
        }

        public DotNetMatrix.GeneralMatrix OuterOrientation
        {
            get { return outerOrientation_; }
        }

        public double Elevation
        {
            get { return height_; }
            set { height_ = value; }
        }

        public float ReferenceObjectHeight
        {
            get { return referenceObjectHeight_; }
            set { referenceObjectHeight_ = value; }
        }

        public bool TopViewEnabled
        {
            get { return topViewEnabled_; }
            set { topViewEnabled_ = value; }
        }

        /// <summary>
        /// The last two size arguments are stored as the aspect, not as a size; K and R are copied,
        /// so later changes by the caller do not reach this object.
        /// </summary>
        public CalibrationData(GeneralMatrix K, GeneralMatrix R, double k1, double k2,
            double lcx, double lcy, double invScale, double height, int imgW, int imgH, int sImgW, int sImgH)
        {
            referenceObjectHeight_ = 1;
            innerOrientation_ = K.Copy();
            outerOrientation_ = R.Copy();
            lensDistortion_.k1 = k1;
            lensDistortion_.k2 = k2;
            lensDistortion_.cx = lcx;
            lensDistortion_.cy = lcy;
            lensDistortion_.invScale = invScale;
            imageDimensions_.imageHeight = imgH;
            imageDimensions_.imageWidth = imgW;
            imageDimensions_.aspectY = sImgH;
            imageDimensions_.aspectX = sImgW;
            height_ = height;
            topViewEnabled_ = false;
        }

        /// <summary>
        /// An indicator if the image is scaled(ie not 1:1 ratio) (=>true)
        /// </summary>
        public bool IsImageScaled()
        {
            // True when aspectY/aspectX differs from imageHeight/imageWidth as floats; for
            // example, false for 640x480 at 4:3 and true for 720x576 at 4:3.
            return !(imageDimensions_.aspectY/(float)imageDimensions_.aspectX 
                == imageDimensions_.imageHeight/(float)imageDimensions_.imageWidth);
        }

        //Helper Method to display orientation in a human readable form
        public double[] GetOrientationAngles(bool correctOrientation, bool inDegrees)
        {
            // With correctOrientation, R is passed through CalibrationUtil.CorrectRotation and
            // transposed; otherwise it is inverted. The result is then converted to Euler angles.
            DotNetMatrix.GeneralMatrix euler = outerOrientation_;
            if (correctOrientation)
            {
                euler = CalibrationUtil.CorrectRotation(euler);
                euler = euler.Transpose();
            }
            else
            {
                euler = euler.Inverse();
            }

            double[] angles = Ixdalin.SelfCalibration.Util.MatrixToEuler(euler);
            // Only the degree conversion normalizes the second angle and negates the third; radian
            // results come straight from MatrixToEuler.
            if (inDegrees)
            {
                double toDeg = 180.0 / System.Math.PI;
                angles[0] = angles[0] * toDeg;
                angles[1] = Util.NormalizeAngle(angles[1]) * toDeg;
                angles[2] = -angles[2] * toDeg;
            }

            return angles;
        }

        private DotNetMatrix.GeneralMatrix innerOrientation_;
        private DotNetMatrix.GeneralMatrix outerOrientation_;
        private LensDistortionParameter lensDistortion_;
        private ImageDimensions imageDimensions_;
        private double height_;
        private float referenceObjectHeight_;
        private bool topViewEnabled_;
    }
}
