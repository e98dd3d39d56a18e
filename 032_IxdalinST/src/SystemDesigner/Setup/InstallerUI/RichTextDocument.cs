/*
 * Attached property that loads an embedded RTF resource into a RichTextBox. Setting RtfDocument to
 * a manifest resource name replaces the box's content with that document, then applies the
 * DefaultFontFamily resource to all of it.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemDesigner.Setup.InstallerUI
{
    public class RichTextDocument : DependencyObject
    {
        public static readonly DependencyProperty RtfDocumentProperty =
            DependencyProperty.RegisterAttached("RtfDocument", typeof(string), typeof(RichTextDocument), new PropertyMetadata(string.Empty, OnDocumentChanged));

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
            // The property may only be attached to a RichTextBox; the cast fails on other
            // elements.
            var rtb = (RichTextBox)d;
            var manifestResourcePath = (string)e.NewValue;
            // A null, empty or unknown resource name leaves the current content unchanged.
            if (!string.IsNullOrEmpty(manifestResourcePath))
            {
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(manifestResourcePath))
                {
                    if (stream != null)
                    {
                        // Selecting everything first makes Load replace the whole content instead
                        // of inserting at the caret.
                        rtb.SelectAll();
                        rtb.Selection.Load(stream, DataFormats.Rtf);

                        // Apply the font family resource to the whole content, since it fixes the font problem with WPF RTE content
                        rtb.SelectAll();
                        rtb.Selection.ApplyPropertyValue(Control.FontFamilyProperty, rtb.TryFindResource("DefaultFontFamily"));
                    }
                }
            }
        }
    }
}
