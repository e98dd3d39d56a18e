using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Ixdalin.SelfCalibration.Example
{
    /// <summary>
    /// IDataExport plug-in: writes the accepted calibration to calibration.xml in the current
    /// directory and names the file in the host window's title.
    /// </summary>
    public class XmlFileExport : IDataExport
    {
        private Control host_;

        public string Name
        {
            get { return "XML file"; }
        }

        public void InitializeUserInterface(Control parent)
        {
            host_ = parent;
        }

        public void SetCalibrationData(CalibrationData data)
        {
            string path = Path.Combine(Environment.CurrentDirectory, "calibration.xml");
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                w.WriteStartElement("calibration");
                WriteMatrix(w, "innerOrientation", data.InnerOrientation.Array);
                WriteMatrix(w, "outerOrientation", data.OuterOrientation.Array);
                w.WriteStartElement("lensDistortion");
                w.WriteAttributeString("k1", Format(data.LensDistortion.k1));
                w.WriteAttributeString("k2", Format(data.LensDistortion.k2));
                w.WriteAttributeString("cx", Format(data.LensDistortion.cx));
                w.WriteAttributeString("cy", Format(data.LensDistortion.cy));
                w.WriteAttributeString("invScale", Format(data.LensDistortion.invScale));
                w.WriteEndElement();
                w.WriteStartElement("image");
                w.WriteAttributeString("width", data.ImageDimension.imageWidth.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("height", data.ImageDimension.imageHeight.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("aspectX", data.ImageDimension.aspectX.ToString(CultureInfo.InvariantCulture));
                w.WriteAttributeString("aspectY", data.ImageDimension.aspectY.ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();
                w.WriteElementString("elevation", Format(data.Elevation));
                w.WriteElementString("referenceObjectHeight", Format(data.ReferenceObjectHeight));
                w.WriteElementString("topView", data.TopViewEnabled ? "true" : "false");
                w.WriteEndElement();
            }

            Form form = host_ != null ? host_.FindForm() : null;
            if (form != null)
            {
                form.Text = "Camera self-calibration - exported to " + path;
            }
            Console.WriteLine("calibration exported to " + path);
        }

        private static void WriteMatrix(XmlWriter w, string name, double[][] rows)
        {
            w.WriteStartElement(name);
            foreach (double[] row in rows)
            {
                w.WriteElementString("row", string.Join(" ", Array.ConvertAll(row, Format)));
            }
            w.WriteEndElement();
        }

        private static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
