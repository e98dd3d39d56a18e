using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace Ixdalin.OnvifCameraEventDriverTool.Common
{
    /// <summary>
    /// Validates a file against the XSD embedded as a manifest resource. The error and warning
    /// lists are reused, so they describe only the most recent call.
    /// </summary>
    internal class EmfSchemaValidator : ISchemaValidator
    {
        #region Constants
        private const string XSDRESOURCENAME = "Ixdalin.OnvifCameraEventDriverTool.Resources.OnvifMapping.xsd";
        private const string MESSAGEFORMAT = "EMF File Validation {0} at Line {1}, Position {2} : {3}";
        private const string XMLSCHEMAERROR = "EMF XSD file could not be loaded.";
        #endregion
        #region Declaration - Local Variables
        private readonly List<string> errors = new List<string>();
        private readonly List<string> warnings = new List<string>();

        #endregion
        #region Properties

        public IEnumerable<string> Errors
        {
            get { return this.errors; }
        }

        public IEnumerable<string> Warnings
        {
            get { return this.warnings; }
        }

        #endregion
        #region ISchemaValidator Members


        /// <param name="path">Indicates the full path of the file to be validated</param>
        /// <returns>true/ false</returns>
        public bool IsSchemaValid(string path)
        {
            try
            {
                // load the embedded XSD file.
                XmlSchema schema = this.GetEmfXmlSchema();

                // A missing schema is reported through the catch below. Because this happens
                // before the clear, errors from an earlier call stay in the list alongside it.
                if (schema == null)
                {
                    throw new FileNotFoundException(XMLSCHEMAERROR);
                }

                // clear/ initialise errors and warnings.
                this.errors.Clear();
                this.warnings.Clear();

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add(schema);
                settings.ValidationType = ValidationType.Schema;
                // With a handler attached, schema violations are collected instead of thrown, so
                // one run can report them all.
                settings.ValidationEventHandler += this.OnValidationEventHandler;

                using (XmlReader reader = XmlReader.Create(path, settings))
                {
                    // Reading to the end is what drives validation; the content itself is ignored.
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (XmlSchemaException ex)
            {
                this.errors.Add(ex.Message);
            }
            catch (FileNotFoundException ex)
            {
                // this is not the validation error but the error to locate/load the file. So no longer a validation error.
                this.errors.Add(ex.Message);
            }
            catch (XmlException ex)
            {
                // this is not schema validation error but xml corruption at any level in the xml file.
                this.errors.Add(ex.Message);
            }

            // Warnings never affect the result; only errors do.
            return !this.errors.Any();
        }


        #endregion
        #region Private Methods

        private XmlSchema GetEmfXmlSchema()
        {
            XmlSchema rootXsd = null;
            using (Stream xsdStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(XSDRESOURCENAME))
            {
                if (xsdStream != null)
                {
                    // Only the root schema is read, with no validation handler, and includes and
                    // imports are not resolved.
                    rootXsd = XmlSchema.Read(xsdStream, null); /// Not loading any other included/ imported 
                }
            }

            return rootXsd;
        }

        /// <summary>
        ///   Validation Event Handler
        /// </summary>
        /// <param name="sender">
        ///   The instance for which this event has occurred.
        /// </param>
        /// <param name="e">
        ///   ValidationEventArgs (contains exception and severity)
        /// </param>
        private void OnValidationEventHandler(object sender, ValidationEventArgs e)
        {
            string message = string.Format(
                MESSAGEFORMAT, 
                e.Severity, 
                e.Exception.LineNumber, 
                e.Exception.LinePosition, 
                e.Message);

            if (e.Severity == XmlSeverityType.Warning)
            {
                this.warnings.Add(message);
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
                this.errors.Add(message);
            }
        }
        #endregion
    }
}
