/*
 * Loads a resource dictionary's content only while running inside a XAML designer. Setting
 * DesignTimeSource in a running application just stores the string, and assigning Source directly
 * is refused.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public class DesignTimeResourceDictionary : ResourceDictionary
    {
        private string designTimeSource;

        public string DesignTimeSource
        {
            get
            {
                return designTimeSource;
            }

            set
            {
                designTimeSource = value;

                // The designer overrides the default of IsInDesignMode on DependencyObject to
                // true, so at run time this reads false and the dictionary stays empty.
                if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                {
                    base.Source = new Uri(designTimeSource, UriKind.RelativeOrAbsolute);
                }
            }
        }

        public new Uri Source
        {
            get
            {
                return base.Source;
            }

            set
            {
                throw new NotSupportedException("Use property DesignTimeSource instead.");
            }
        }
    }
}
