/*
 * Declares a templated headered content control whose look comes from a default style keyed on its
 * own type. It adds flags, a line index and an interface name as dependency properties for that
 * style to bind to. It has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.Model
{
    public class ModuleLineControl : HeaderedContentControl
    {
        /// <summary>
        /// Registered without metadata, so the default is false and no change callback runs. The
        /// same holds for the other registrations here, with 0 for LineIndex and null for
        /// InterfaceName.
        /// </summary>
        public static readonly DependencyProperty IsStubProperty =
            DependencyProperty.Register(
                "IsStub",
                typeof(bool),
                typeof(ModuleLineControl));

        public static readonly DependencyProperty IsFirstLineProperty =
            DependencyProperty.Register(
                "IsFirstLine",
                typeof(bool),
                typeof(ModuleLineControl));

        public static readonly DependencyProperty LineIndexProperty =
            DependencyProperty.Register(
                "LineIndex",
                typeof(int),
                typeof(ModuleLineControl));

        public static readonly DependencyProperty InterfaceNameProperty =
            DependencyProperty.Register(
                "InterfaceName",
                typeof(string),
                typeof(ModuleLineControl));

        public static readonly DependencyProperty IsReadonlyProperty =
            DependencyProperty.Register(
                "IsReadonly",
                typeof(bool),
                typeof(ModuleLineControl));

        /// <summary>
        /// Overriding the default style key makes WPF look up the style by ModuleLineControl rather
        /// than by HeaderedContentControl, so a theme style keyed on this type must supply the
        /// template.
        /// </summary>
        static ModuleLineControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ModuleLineControl),
                new FrameworkPropertyMetadata(typeof(ModuleLineControl)));
        }

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue. XAML bindings and style setters
        /// write the dependency property directly, so logic added inside a wrapper would not run
        /// for them.
        /// </summary>
        public bool IsStub
        {
            get => (bool)GetValue(IsStubProperty);
            set => SetValue(IsStubProperty, value);
        }

        public bool IsFirstLine
        {
            get => (bool)GetValue(IsFirstLineProperty);
            set => SetValue(IsFirstLineProperty, value);
        }

        public int LineIndex
        {
            get => (int)GetValue(LineIndexProperty);
            set => SetValue(LineIndexProperty, value);
        }

        public string InterfaceName
        {
            get => (string)GetValue(InterfaceNameProperty);
            set => SetValue(InterfaceNameProperty, value);
        }

        public bool IsReadonly
        {
            get => (bool)GetValue(IsReadonlyProperty);
            set => SetValue(IsReadonlyProperty, value);
        }
    }
}
