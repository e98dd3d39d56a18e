/*
 * Declares a templated headered content control for a panel module, styled by a default style
 * keyed on its own type. It carries a command, several display flags and two interface names as
 * dependency properties. It executes nothing and reacts to no change itself, so everything these
 * values do comes from the style's template and triggers and from whoever binds them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class PanelModuleControl : HeaderedContentControl
    {
        /// <summary>
        /// Holds a command supplied from outside, null by default. The control never invokes it, so
        /// only an element in the template bound to it can run it.
        /// </summary>
        public static readonly DependencyProperty ShowParametersCommandProperty =
            DependencyProperty.Register(
                "ShowParametersCommand",
                typeof(ICommand),
                typeof(PanelModuleControl));

        /// <summary>
        /// Like the other boolean registrations here, it has no metadata: the default is false and
        /// there is no change callback, so setting it only affects triggers or bindings in the
        /// style.
        /// </summary>
        public static readonly DependencyProperty ShowKpiInfoProperty =
            DependencyProperty.Register(
                "ShowKpiInfo",
                typeof(bool),
                typeof(PanelModuleControl));

        public static readonly DependencyProperty IsSingleLineProperty =
            DependencyProperty.Register(
                "IsSingleLine",
                typeof(bool),
                typeof(PanelModuleControl));

        public static readonly DependencyProperty IsHighPerformanceProperty =
            DependencyProperty.Register(
                "IsHighPerformance",
                typeof(bool),
                typeof(PanelModuleControl));

        /// <summary>
        /// Both interface-name properties are plain strings that default to null. Nothing here ties
        /// them to IsReadonly, so any coupling must come from the style or from the bindings that
        /// set them.
        /// </summary>
        public static readonly DependencyProperty InterfaceNameProperty =
            DependencyProperty.Register(
                "InterfaceName",
                typeof(string),
                typeof(PanelModuleControl));

        public static readonly DependencyProperty ReadonlyInterfaceNameProperty =
            DependencyProperty.Register(
                "ReadonlyInterfaceName",
                typeof(string),
                typeof(PanelModuleControl));

        public static readonly DependencyProperty IsReadonlyProperty =
            DependencyProperty.Register(
                "IsReadonly",
                typeof(bool),
                typeof(PanelModuleControl));

        public static readonly DependencyProperty IsInvisibleLineProperty =
            DependencyProperty.Register(
                "IsInvisibleLine",
                typeof(bool),
                typeof(PanelModuleControl));

        /// <summary>
        /// Without this override the control would take HeaderedContentControl's style; with it, a
        /// theme style keyed on PanelModuleControl must provide the template.
        /// </summary>
        static PanelModuleControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(PanelModuleControl),
                new FrameworkPropertyMetadata(typeof(PanelModuleControl)));
        }

        /// <summary>
        /// Wrappers only forward to GetValue and SetValue. Bindings and setters bypass them, so
        /// validation or side effects must not be placed here.
        /// </summary>
        public ICommand ShowParametersCommand
        {
            get => (ICommand)GetValue(ShowParametersCommandProperty);
            set => SetValue(ShowParametersCommandProperty, value);
        }

        public bool ShowKpiInfo
        {
            get => (bool)GetValue(ShowKpiInfoProperty);
            set => SetValue(ShowKpiInfoProperty, value);
        }

        public bool IsSingleLine
        {
            get => (bool)GetValue(IsSingleLineProperty);
            set => SetValue(IsSingleLineProperty, value);
        }

        public bool IsHighPerformance
        {
            get => (bool)GetValue(IsHighPerformanceProperty);
            set => SetValue(IsHighPerformanceProperty, value);
        }

        public string InterfaceName
        {
            get => (string)GetValue(InterfaceNameProperty);
            set => SetValue(InterfaceNameProperty, value);
        }

        public string ReadonlyInterfaceName
        {
            get => (string)GetValue(ReadonlyInterfaceNameProperty);
            set => SetValue(ReadonlyInterfaceNameProperty, value);
        }

        public bool IsReadonly
        {
            get => (bool)GetValue(IsReadonlyProperty);
            set => SetValue(IsReadonlyProperty, value);
        }

        /// <summary>
        /// Like the other flags, it only changes appearance where the template or a trigger reads
        /// it.
        /// </summary>
        public bool IsInvisibleLine
        {
            get => (bool)GetValue(IsInvisibleLineProperty);
            set => SetValue(IsInvisibleLineProperty, value);
        }
    }
}
