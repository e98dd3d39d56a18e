using System.Windows;
using System.Windows.Input;
using Ixdalin.Infrastructure.ArgumentGuard;

// ReSharper disable once CheckNamespace
namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    ///     Attach behavior being able to handle clipboard paste content
    /// </summary>
    public class ClipboardBehavior
    {
        // Using a DependencyProperty as the backing store for ClipboardTarget.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ClipboardTargetProperty =
            DependencyProperty.RegisterAttached("ClipboardTarget", typeof(IClipboardTarget), typeof(ClipboardBehavior), new FrameworkPropertyMetadata(null, OnClipboardTargetChanged));

        /// <summary>
        ///     Get clipboard target handling the clipboard content
        /// </summary>
        /// <param name="target">dependency parent</param>
        public static IClipboardTarget GetClipboardTarget(DependencyObject target)
        {
            // Getter and setter reject a null element, unlike the other behaviours here, which
            // ignore it.
            ArgumentGuard.VerifyNullObject(target, nameof(target));
            return (IClipboardTarget)target.GetValue(ClipboardTargetProperty);
        }

        /// <summary>
        ///     Set clipboard target handling the clipboard content
        /// </summary>
        /// <param name="target">dependency parent</param>
        /// <param name="value">clipboard target handler</param>
        public static void SetClipboardTarget(DependencyObject target, IClipboardTarget value)
        {
            ArgumentGuard.VerifyNullObject(target, nameof(target));
            target.SetValue(ClipboardTargetProperty, value);
        }

        private static void OnClipboardTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement uiElement)
            {
                // ClipboardTarget just started holding a target?
                if (e.NewValue != null && e.OldValue == null)
                {
                    // The handler is added only on the change from null to a target; swapping one
                    // target for another keeps the single existing handler.
                    CommandManager.AddPreviewExecutedHandler(uiElement, ExecutedRoutedEventHandler);
                }

                // ClipboardTarget just stopped holding a target?
                else if (e.NewValue == null && e.OldValue != null)
                {
                    CommandManager.RemovePreviewExecutedHandler(uiElement, ExecutedRoutedEventHandler);
                }
            }
        }

        private static void ExecutedRoutedEventHandler(object sender, ExecutedRoutedEventArgs e)
        {
            if (sender is UIElement uiElement)
            {
                // Only text paste is routed. Other content, or a target that returns false from
                // Accept, lets the normal Paste command run.
                if (e.Command == ApplicationCommands.Paste && Clipboard.ContainsText())
                {
                    var clipboardTarget = GetClipboardTarget(uiElement);
                    if (clipboardTarget != null)
                    {
                        if (clipboardTarget.Accept(Clipboard.GetText()))
                        {
                            // Marking the preview as handled stops the control's own paste, so the
                            // text is not inserted twice.
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
}
