/*
 * A ToggleButton that carries text and tooltip strings for its checked and unchecked states, plus
 * a corner radius, all as dependency properties. The static constructor registers these properties
 * and redirects the default style lookup to this type. As a result, the button's look comes from a
 * theme style keyed by SwitcherButton, and that style decides which string appears for which
 * state.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// Represents a two toggle button with customizable toggle state text.
    /// </summary>
    public class SwitcherButton : ToggleButton
    {
        public static readonly DependencyProperty TrueTextProperty;
        public static readonly DependencyProperty FalseTextProperty;
        public static readonly DependencyProperty TrueTooltipProperty;
        public static readonly DependencyProperty FalseTooltipProperty;
        public static readonly DependencyProperty CornerRadiusProperty;

        /// <summary>
        /// All property fields are assigned here before any instance exists, so the wrappers below
        /// never pass a null property to GetValue or SetValue.
        /// </summary>
        static SwitcherButton()
        {
            TrueTextProperty = DependencyProperty.Register(nameof(TrueText), typeof(string), typeof(SwitcherButton));
            FalseTextProperty = DependencyProperty.Register(nameof(FalseText), typeof(string), typeof(SwitcherButton));
            TrueTooltipProperty = DependencyProperty.Register(nameof(TrueTooltip), typeof(string), typeof(SwitcherButton));
            FalseTooltipProperty = DependencyProperty.Register(nameof(FalseTooltip), typeof(string), typeof(SwitcherButton));
            CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius), typeof(CornerRadius), typeof(SwitcherButton));

            // Without this override the control would use ToggleButton's default style, whose
            // template does not read these properties.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SwitcherButton),
                new FrameworkPropertyMetadata(typeof(SwitcherButton)));
        }

        public string TrueText
        {
            get { return (string)GetValue(TrueTextProperty); }
            set { SetValue(TrueTextProperty, value); }
        }

        public string FalseText
        {
            get { return (string)GetValue(FalseTextProperty); }
            set { SetValue(FalseTextProperty, value); }
        }

        public string TrueTooltip
        {
            get { return (string)GetValue(TrueTooltipProperty); }
            set { SetValue(TrueTooltipProperty, value); }
        }

        public string FalseTooltip
        {
            get { return (string)GetValue(FalseTooltipProperty); }
            set { SetValue(FalseTooltipProperty, value); }
        }

        /// <summary>
        /// When unset, this returns a zero CornerRadius, the struct's default value.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
