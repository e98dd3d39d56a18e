/*
 * Attached behaviour that turns a TextBox whose DataContext is a TimeComponentViewModel into a
 * steppable time field. Setting Enabled hooks key, wheel and text-input handlers. Up, Down and the
 * mouse wheel step the view model's value by one. Left, Right, Space and typed separator
 * characters move focus among the other enabled TextBoxes under the same ItemsControl, and focus
 * changes are posted to the Dispatcher so they run after the current input event.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    public static class TimeComponentTextBoxBehavior
    {
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.RegisterAttached(
                "Enabled", typeof(bool), typeof(TimeComponentTextBoxBehavior), 
                new PropertyMetadata(false, OnEnabledChanged));

        public static bool GetEnabled(DependencyObject element) => (bool) (element?.GetValue(EnabledProperty) ?? false);
        public static void SetEnabled(DependencyObject element, bool value) => element?.SetValue(EnabledProperty, value);
        
        /// <summary>
        /// The callback fires only when the value actually changes, so handlers are added once for
        /// true and removed for false; targets other than TextBox are ignored.
        /// </summary>
        private static void OnEnabledChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox tb)
            {
                if ((bool) e.NewValue)
                {
                    tb.PreviewKeyDown += OnPreviewKeyDown;
                    tb.MouseWheel += OnMouseWheel;
                    tb.PreviewTextInput += OnPreviewTextInput;
                }
                else
                {
                    tb.PreviewKeyDown -= OnPreviewKeyDown;
                    tb.MouseWheel -= OnMouseWheel;
                    tb.PreviewTextInput -= OnPreviewTextInput;
                }
            }
        }

        private static void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var target = (TextBox) sender;
            // A zero Delta steps nothing, yet the event is still marked handled, so the wheel does
            // not scroll an enclosing element while over the field.
            if (e.Delta < 0)
            {
                IncrementValue(target, -1);
            }
            if (e.Delta > 0)
            {
                IncrementValue(target, 1);
            }

            e.Handled = true;
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var target = (TextBox) sender;

            if (e.Key == Key.Down)
            {
                IncrementValue(target, -1);
            }
            else
            {
                if (e.Key == Key.Up)
                {
                    IncrementValue(target, 1);
                }
                else
                {
                    // Left moves back only from the very start of the text, and Right moves
                    // forward only from the end or from a full selection, so the arrows still move
                    // the caret within the text.
                    if (e.Key == Key.Left && target.SelectionStart == 0)
                    {
                        SelectNextPeer(target, false);
                    }
                    else
                    {
                        if (e.Key == Key.Right && (IsAllTextSelected(target) || IsCaretAtEndOfText(target)))
                        {
                            SelectNextPeer(target, true);
                        }
                        else
                        {
                            if (e.Key == Key.Return || e.Key == Key.Return)
                            {
                                // Enter pushes the typed text to the bound source at once, then
                                // reselects the text after input processing finishes.
                                target.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                                target.Dispatcher?.BeginInvoke((Action) (target.SelectAll));
                            }
                            else
                            {
                                if (e.Key == Key.Space &&  (IsAllTextSelected(target) || IsCaretAtEndOfText(target)))
                                {
                                    // Marking the event handled stops the space from being typed.
                                    SelectNextPeer(target, true, false);
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var target = (TextBox) sender;
            // A single separator such as ':' typed at the end of the text is swallowed and moves
            // focus forward; letters, digits and control characters pass through.
            if ((IsAllTextSelected(target) || IsCaretAtEndOfText(target)) 
                && e.Text.Length == 1 && !char.IsLetterOrDigit(e.Text[0]) && !char.IsControl(e.Text[0]))
            {
                e.Handled = true;
                SelectNextPeer(target, true, false);
            }
        }

        private static void IncrementValue(TextBox target, int inc)
        { 
            // Nothing happens unless the DataContext is a TimeComponentViewModel; the step, +1 or
            // -1, is passed as the command parameter.
            if (target.DataContext is TimeComponentViewModel tc)
            {
                tc.IncrementCommand.Execute(inc);
                tc.OnTargetPropertyChanged();

                
                target.Dispatcher?.BeginInvoke((Action)(() =>
                {
                    target.Focus();
                    target.SelectAll();
                }));
            }
        }

        private static void SelectNextPeer(TextBox target, bool forward, bool adaptSelection = true)
        {
            // Captured before focus moves; unlike IsAllTextSelected, this also counts an empty
            // text as fully selected, so the caret is not repositioned in that case.
            var isAllSelected = target.SelectionLength == target.Text.Length;
            
            var peers =  UiUtils.FindParent<ItemsControl>(target)
                ?.Let(UiUtils.FindChildren<TextBox>)
                ?.Where(GetEnabled)?.ToList();

            if (peers is null)
                return;
            
            // If the target is not in the list, this is -1: moving backward finds no peer, while
            // moving forward picks peers[0]. At either end, for example index 2 of 3 moving
            // forward, peer stays null and nothing happens.
            var currentIdx = peers.IndexOf(target);

            TextBox peer = null;

            if (!forward && currentIdx > 0)
            {
                peer = peers[currentIdx - 1];
            }
            else
            {
                if (forward && currentIdx < peers.Count - 1)
                {
                    peer = peers[currentIdx + 1];
                }
            }

            peer?.Dispatcher?.BeginInvoke((Action)(() =>
            {
                peer.Focus();
                if (!isAllSelected && adaptSelection)
                {
                    peer.SelectionLength = 0;
                    // Places the caret at the start of the peer when moving forward and at its end
                    // when moving back.
                    peer.SelectionStart = forward ? 0 : peer.Text.Length;
                }
            }));
        }

        private static bool IsAllTextSelected(TextBox box)
        {
            // Requires a non-empty selection, so an empty box never counts as all selected,
            // although IsCaretAtEndOfText is true for it.
            return box.SelectionLength > 0 && box.SelectionLength == box.Text.Length;
        }

        private static bool IsCaretAtEndOfText(TextBox box)
        {
            return box.SelectionStart == box.Text.Length;
        }
    }
}
