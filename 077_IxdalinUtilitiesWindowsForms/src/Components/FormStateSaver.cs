/*
 * Saves a form's location, size and window state to a per-user XML file named after the form, and
 * restores them later. Assigning FormToSave hooks the form's Load and Closing events outside
 * design mode, so loading runs LoadFormState and closing runs SaveFormState; both methods can also
 * be called directly. The three Save flags choose which values are written and read. With all
 * three flags off, both methods return without touching the file. The file holds a Form root
 * element with optional Location, Size and WindowState children.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Ixdalin.Utilities.WindowsForms.Components
{
   using System.IO;
   using System.Windows.Forms;

   public class FormStateSaver : Component
   {
      /// <summary>
      /// The tracked form; handlers are attached to this instance, so change it only through
      /// FormToSave.
      /// </summary>
      private Form form;

      /// <summary>
      ///  Gets or sets the form to save the state for.
      /// </summary>
      public Form FormToSave
      {
         get { return form; }
         set
         {
            // Unhooking before reassigning stops the previous form from still triggering loads and
            // saves; assigning null leaves nothing hooked.
            RemoveEventsFromForm();
            form = value;
            AddEventsToForm();
         }
      }

      /// <summary>
      ///  Gets or sets whether to save this Form's Size.
      /// </summary>
      [DefaultValue(false)]
      public bool SaveSize { get; set; }

      /// <summary>
      ///  Gets or sets whether to save this Form's Location.
      /// </summary>
      [DefaultValue(false)]
      public bool SaveLocation { get; set; }

      /// <summary>
      ///  Gets or sets whether to save this Form's WindowState.
      /// </summary>
      [DefaultValue(false)]
      public bool SaveWindowState { get; set; }

      private void AddEventsToForm()
      {
         // In the designer nothing is hooked, so editing a form never reads or writes the state
         // file.
         if (!DesignMode && form != null)
         {
            this.form.Load += this.FormLoad;
            this.form.Closing += this.FormClosing;
         }
      }

      private void RemoveEventsFromForm()
      {
         if (!DesignMode && form != null)
         {
            this.form.Load -= this.FormLoad;
            this.form.Closing -= this.FormClosing;
         }
      }

      private void FormLoad(object sender, EventArgs e)
      {
         LoadFormState();
      }

      private void FormClosing(object sender, EventArgs e)
      {
         SaveFormState();
      }

      private string GetXmlPath()
      {
         // A form named MainForm maps to MainForm.xml in the per-user local application data
         // folder, so two forms sharing a Name share one file.
         return Path.Combine(Application.LocalUserAppDataPath, string.Format("{0}.xml", this.form.Name));
      }

      public void LoadFormState()
      {
         if (form == null || (!SaveLocation && !SaveSize && !SaveWindowState))
         {
            return;
         }

         string path = GetXmlPath();

         // With no file yet, as on first run, the form keeps its designed bounds.
         if (File.Exists(path))
         {
            var doc = new XmlDocument();
            // A null resolver means no external DTDs or entities are fetched while parsing.
            doc.XmlResolver = null;
            doc.Load(path);
            if (doc["Form"] != null)
            {
               XmlNode node = doc["Form"];
               // Window state is applied before location and size. A missing element or attribute
               // leaves that property unchanged. Enum.Parse expects a member name such as
               // Maximized, the form SaveFormState writes.
               if (SaveWindowState && node["WindowState"] != null)
               {
                  form.WindowState = (FormWindowState)
                                     Enum.Parse(typeof(FormWindowState), node["WindowState"].InnerText);
               }

               if (SaveLocation && node["Location"] != null)
               {
                  if (node["Location"].Attributes["X"] != null)
                  {
                     form.Left = Convert.ToInt32(node["Location"].Attributes["X"].Value);
                  }

                  if (node["Location"].Attributes["Y"] != null)
                  {
                     form.Top = Convert.ToInt32(node["Location"].Attributes["Y"].Value);
                  }
               }

               if (SaveSize && node["Size"] != null)
               {
                  if (node["Size"].Attributes["Width"] != null)
                  {
                     form.Width = Convert.ToInt32(node["Size"].Attributes["Width"].Value);
                  }

                  if (node["Size"].Attributes["Height"] != null)
                  {
                     form.Height = Convert.ToInt32(node["Size"].Attributes["Height"].Value);
                  }
               }
            }
         }
      }

      public void SaveFormState()
      {
         if (form == null || (!SaveLocation && !SaveSize && !SaveWindowState))
            return;

         var doc = new XmlDocument();
         XmlNode node = doc.AppendChild(doc.CreateElement("Form"));
         System.Drawing.Rectangle stateToSave = form.Bounds;

         // A minimized or maximized form's Bounds describe that state, so RestoreBounds is saved
         // instead; a maximized form then stores its last normal rectangle, not the full-screen
         // one.
         if (form.WindowState != FormWindowState.Normal)
         {
             stateToSave = form.RestoreBounds;
         }

         XmlAttribute attribute;

         if (SaveLocation)
         {
            XmlNode location = node.AppendChild(doc.CreateElement("Location"));
            attribute = doc.CreateAttribute("X");
            attribute.Value = stateToSave.X.ToString();
            location.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("Y");
            attribute.Value = stateToSave.Y.ToString();
            location.Attributes.Append(attribute);
         }

         if (SaveSize)
         {
            XmlNode size = node.AppendChild(doc.CreateElement("Size"));
            attribute = doc.CreateAttribute("Width");
            attribute.Value = stateToSave.Width.ToString();
            size.Attributes.Append(attribute);

            attribute = doc.CreateAttribute("Height");
            attribute.Value = stateToSave.Height.ToString();
            size.Attributes.Append(attribute);
         }

         if (SaveWindowState)
         {
            XmlNode windowState = node.AppendChild(doc.CreateElement("WindowState"));
            // Stored as the enum name so LoadFormState can parse it back.
            windowState.InnerText = form.WindowState.ToString();
         }

         // Overwrites any earlier file, so only the elements selected by the flags at save time
         // remain.
         doc.Save(GetXmlPath());
      }
   }
}
