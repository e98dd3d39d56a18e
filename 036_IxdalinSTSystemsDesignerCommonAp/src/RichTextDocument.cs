/*
 * Lets XAML fill a RichTextBox from an RTF file by attaching a relative path. When the path
 * changes, the file is read from this assembly's directory and loaded over the box's whole
 * content. The DefaultFontFamily resource is then applied to that content.
 */
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI
{
    public class RichTextDocument : DependencyObject
    {
        public static readonly DependencyProperty RtfDocumentProperty = DependencyProperty.RegisterAttached("RtfDocument", typeof(string), typeof(RichTextDocument),
            new PropertyMetadata(string.Empty, OnDocumentChanged));

        public static void SetRtfDocument(DependencyObject s, string value)
        {
            s?.SetValue(RtfDocumentProperty, value);
        }

        public static string GetRtfDocument(DependencyObject s)
        {
            return (string)s?.GetValue(RtfDocumentProperty);
        }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property works only on a RichTextBox; attaching it to any other element throws
            // InvalidCastException here.
            var rtfb = (RichTextBox)d;
            string newValue = (string)e.NewValue;
            var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); 
            var path = Path.Combine(assemblyPath, newValue ?? string.Empty);

            // An empty value or a missing file leaves the current content as it is rather than
            // clearing it.
            if (!string.IsNullOrEmpty(newValue) && File.Exists(path))
            {
                // FileShare.ReadWrite lets the file open even while another process has it open
                // for writing.
                using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (stream != null)
                    {
                        rtfb.SelectAll();
                        rtfb.Selection.Load(stream, DataFormats.Rtf);
                        // Loading changes the selection, so everything is selected again before
                        // the font family is applied to the whole document.
                        rtfb.SelectAll();
                        rtfb.Selection.ApplyPropertyValue(Control.FontFamilyProperty, rtfb.TryFindResource("DefaultFontFamily"));
                    }
                }
            }
        }
    }
}
