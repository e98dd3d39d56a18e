using System;
using System.Drawing;
using System.Windows.Forms;
using DotNetMatrix;
using Ixdalin.SelfCalibration.Utilities;

namespace Ixdalin.SelfCalibration
{
    /// <summary>
    /// Shows the estimated camera parameters: focal length and principal point from the inner
    /// orientation K, pan, tilt and roll (degrees) from the outer orientation R, and the camera
    /// height. SetParameter with null matrices clears the view.
    /// </summary>
    public class CameraParameterCtrl : UserControl
    {
        private readonly Label[] names_ = new Label[6];
        private readonly Label[] values_ = new Label[6];
        private readonly string[] keys_ = { "Focal length", "Principal point", "Pan", "Tilt", "Roll", "Height" };
        private double tilt_ = 0;

        public CameraParameterCtrl()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = keys_.Length, AutoSize = true };
            for (int i = 0; i < keys_.Length; i++)
            {
                names_[i] = new Label { AutoSize = true };
                values_[i] = new Label { AutoSize = true, Text = "-" };
                table.Controls.Add(names_[i], 0, i);
                table.Controls.Add(values_[i], 1, i);
            }
            Controls.Add(table);
            RefreshTextTranslation();
        }

        /// <summary>Tilt of the last camera set, in degrees.</summary>
        public double Tilt
        {
            get { return tilt_; }
        }

        public void RefreshTextTranslation()
        {
            for (int i = 0; i < keys_.Length; i++)
            {
                names_[i].Text = Translator.Translate("CameraParameter", keys_[i]);
            }
        }

        internal void SetParameter(GeneralMatrix K, GeneralMatrix R, float height, bool ignoreLensCenter)
        {
            string[] text = { "-", "-", "-", "-", "-", "-" };
            if (K != null && R != null)
            {
                double[] angles = Util.MatrixToEuler(R);
                tilt_ = angles[1] * 180 / System.Math.PI;
                text[0] = K.Array[0][0].ToString("0.00");
                text[1] = ignoreLensCenter ? "-" : K.Array[0][2].ToString("0.0") + "; " + K.Array[1][2].ToString("0.0");
                text[2] = (angles[0] * 180 / System.Math.PI).ToString("0.0") + "°";
                text[3] = tilt_.ToString("0.0") + "°";
                text[4] = (angles[2] * 180 / System.Math.PI).ToString("0.0") + "°";
                text[5] = height.ToString("0.00");
            }
            else
            {
                tilt_ = 0;
            }

            EventHandler update = (sender, e) =>
            {
                for (int i = 0; i < text.Length; i++)
                {
                    values_[i].Text = text[i];
                }
            };
            if (InvokeRequired && IsHandleCreated)
            {
                BeginInvoke(update);
            }
            else
            {
                update(this, EventArgs.Empty);
            }
        }
    }
}
