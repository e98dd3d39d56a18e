/*
 * Shows calibration results as read-only text and offers them as an export. ShowParametersExport
 * keeps at most one ShowParametersDialog open, owned by the control given to
 * InitializeUserInterface, so that method should run before SetCalibrationData. Each
 * SetCalibrationData call creates and shows the dialog only if none is open, then refills it
 * through Configure. Configure turns the matrices and lens values into labelled lines and prints
 * numbers in invariant culture so the text reads the same on any locale.
 */
using DotNetMatrix;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Ixdalin.SelfCalibration.Controls
{
    internal partial class ShowParametersDialog : Form
    {
        internal ShowParametersDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the text box in one assignment of Lines. If K or R is null, the box shows only
        /// "N/A" and nothing else is computed. focal_length prints K[1][1] only. lens_center treats
        /// K[0][2] and K[1][2] as offsets from the image centre: for w=640 and K[0][2]=-3.5, x is
        /// 320-3.5=316.5.
        /// </summary>
        internal void Configure(GeneralMatrix K, GeneralMatrix R, double k1, double k2, double invScale, double cX, double cY, double w, double h, float evelation)
        {
            if (K == null || R == null)
            {
                textBox_.Lines = new string[] { "N/A" };
                return;
            }

            GeneralMatrix outer = R.Inverse(); // autocalibration exports the inverse
            // The Euler angles and quaternion describe the inverted matrix, the same one printed
            // as rotation_matrix. Tilt and roll below come from the corrected R instead.
            double[] angles = Util.MatrixToEuler(outer);
            double[] quarternion = Util.MatrixToQuarternion(outer);

            GeneralMatrix R2 = CalibrationUtil.CorrectRotation(R);
            double[] angles2 = Util.MatrixToEuler(R2.Transpose());

            // Converts radians to degrees after normalizing. Roll also flips sign: angles2[2]=π/2
            // gives roll=-90.
            double tilt = Util.NormalizeAngle(angles2[1])/Math.PI*180.0;
            double roll = angles2[2]/-Math.PI*180.0;

            // Prints at most four decimals and drops trailing zeros, so 2.50000 prints as "2.5"
            // and 1.23456 as "1.2346".
            String format = "0.####";
            textBox_.Lines = new[] 
            {
                "General",
                "---------------------------------------------------------------",
                String.Format("image_size=({0}, {1})", w, h),
                "",
                "Intrinsic parameters",
                "---------------------------------------------------------------",
                "focal_length=" + K.Array[1][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat),
                "lens_center=(" + (w/2 + K.Array[0][2]).ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + (h/2 + K.Array[1][2]).ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ")",
                "projection_matrix=[",
                "[" + K.Array[0][0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + K.Array[0][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + K.Array[0][2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "],",
                "[" + K.Array[1][0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + K.Array[1][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + K.Array[1][2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "],",
                "[" + K.Array[2][0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + K.Array[2][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + K.Array[2][2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "]",
                "]",
                "",
                "Extrinsic parameters (right handed, y axis is camera up vector)",
                "---------------------------------------------------------------",
                "elevation=" + evelation.ToString(format, CultureInfo.InvariantCulture.NumberFormat),
                "rotation_matrix=[",
                "[" + outer.Array[0][0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + outer.Array[0][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + outer.Array[0][2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "],",
                "[" + outer.Array[1][0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + outer.Array[1][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + outer.Array[1][2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "],",
                "[" + outer.Array[2][0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + outer.Array[2][1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + outer.Array[2][2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "]",
                "]",
                "rotation_euler=[" + angles[0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + angles[1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + angles[2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "]",
                "rotation_quaternion=(" + quarternion[0].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + quarternion[1].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + quarternion[2].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + quarternion[3].ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ")",
                "",
                "corrected_tilt=" + tilt.ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "°",
                "corrected_roll=" + roll.ToString(format, CultureInfo.InvariantCulture.NumberFormat) + "°",
                "",
                "Lens distortion parameters",
                "---------------------------------------------------------------",
                "distortion_center=(" + cX.ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ", " + cY.ToString(format, CultureInfo.InvariantCulture.NumberFormat) + ")",
                "k1=" +k1.ToString(format, CultureInfo.InvariantCulture.NumberFormat),
                "k2=" +k2.ToString(format, CultureInfo.InvariantCulture.NumberFormat),
                "distortion_scaling=" + invScale.ToString(format, CultureInfo.InvariantCulture.NumberFormat)
            };
            // Requests a repaint of the text box after its lines are replaced.
            textBox_.Invalidate();
        }
    }


    public class ShowParametersExport : IDataExport
    {
        /// <summary>
        /// The single dialog reused across SetCalibrationData calls. It is replaced only after it
        /// is closed.
        /// </summary>
        private ShowParametersDialog dialog_;
        /// <summary>
        /// Owner for the dialog. It stays null until InitializeUserInterface runs.
        /// </summary>
        private Control parent_;

        #region IDataExport Members

        public string Name
        {
            get { return "Raw Parameters"; }
        }

        public ShowParametersExport()
        {
        }

        public void InitializeUserInterface(Control p)
        {
            parent_ = p;
        }

        public void SetCalibrationData(CalibrationData data)
        {
            // A modeless form closed by the user is disposed, so the IsDisposed check forces a new
            // dialog to be created instead of reusing a dead one.
            if (dialog_ == null || dialog_.IsDisposed)
            {
                dialog_ = new ShowParametersDialog();
                dialog_.Show(parent_);
            }

            // Runs on every call, so an already open dialog is refreshed in place. Elevation is
            // narrowed to float to match Configure's parameter.
            dialog_.Configure(data.InnerOrientation, data.OuterOrientation, data.LensDistortion.k1, data.LensDistortion.k2, data.LensDistortion.invScale, data.LensDistortion.cx, data.LensDistortion.cy, data.ImageDimension.imageWidth, data.ImageDimension.imageHeight, (float)data.Elevation);
        }

        #endregion
    }
}
