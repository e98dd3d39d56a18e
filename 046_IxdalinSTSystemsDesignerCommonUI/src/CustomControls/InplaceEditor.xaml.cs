/*
 * Lets a text value be edited in place. Setting IsEditing to true saves Text, binds Enter to the
 * supplied ApplyCommand and Escape to an internal cancel command, and starts watching mouse clicks
 * and mouse capture on editingTextBox; setting it to false undoes all of that. Whenever the text
 * box becomes visible, it selects its text, takes keyboard focus and captures the mouse. With the
 * mouse captured, a click outside the box reaches this control first and applies the edit.
 * Cancelling puts the saved value back into EditingText and leaves edit mode.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.CustomControls
{
    /// <summary>
    /// Interaction logic for InplaceEditor.xaml
    /// </summary>
    public partial class InplaceEditor : UserControl
    {
        /// <summary>
        /// Only IsEditing has a change callback, so the key bindings and mouse handlers are
        /// installed and removed only by changing this property.
        /// </summary>
        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register("IsEditing", typeof(bool), typeof(InplaceEditor), new PropertyMetadata(default(bool), OnIsEditingChanged));
        /// <summary>
        /// Both Enter and a click outside the text box execute this command with a null parameter.
        /// </summary>
        public static readonly DependencyProperty ApplyCommandProperty = DependencyProperty.Register("ApplyCommand", typeof(ICommand), typeof(InplaceEditor));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(InplaceEditor));
        public static readonly DependencyProperty EditingTextProperty = DependencyProperty.Register("EditingText", typeof(string), typeof(InplaceEditor));

        /// <summary>
        /// Holds Text as it was when editing began; CancelEditing writes it into EditingText, not
        /// into Text.
        /// </summary>
        private string _oldTextValue;
        /// <summary>
        /// Element that took mouse capture from the text box while the pointer was over the box,
        /// such as a context menu. Clicks inside it count as inside the editor, so they do not
        /// apply the edit.
        /// </summary>
        private IInputElement _contextMenuElement;

        public InplaceEditor()
        {
            InitializeComponent();
            CancelCommand = new DelegateCommand(CancelEditing);
            editingTextBox.IsVisibleChanged += OnEditorIsVisibleChanged;
        }

        public bool IsEditing
        {
            get
            {
                return (bool)GetValue(IsEditingProperty);
            }
            set
            {
                SetValue(IsEditingProperty, value);
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                return (ICommand)GetValue(ApplyCommandProperty);
            }
            set
            {
                SetValue(ApplyCommandProperty, value);
            }
        }

        public string EditingText
        {
            get
            {
                return (string)GetValue(EditingTextProperty);
            }
            set
            {
                SetValue(EditingTextProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        private ICommand CancelCommand { get; set; }

        private static void OnIsEditingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var editor = sender as InplaceEditor;
            var value = (bool)args.NewValue;

            editor.OnEditingChanged(value);
        }

        private void OnEditingChanged(bool value)
        {
            if (value)
            {
                _oldTextValue = Text;
                // The KeyBinding keeps the ApplyCommand value of this moment, so replacing
                // ApplyCommand during an edit does not change what Enter runs.
                InputBindings.Add(new KeyBinding(ApplyCommand, Key.Enter, ModifierKeys.None));
                InputBindings.Add(new KeyBinding(CancelCommand, Key.Escape, ModifierKeys.None));

                editingTextBox.LostMouseCapture += OnLostMouseCapture;
                editingTextBox.PreviewMouseDown += OnPreviewMouseDown;
            }
            else
            {
                editingTextBox.LostMouseCapture -= OnLostMouseCapture;
                editingTextBox.PreviewMouseDown -= OnPreviewMouseDown;

                editingTextBox.ReleaseMouseCapture();
                // Clear removes every input binding on the control, not only the two added on
                // entry, so re-entering edit mode does not stack duplicate bindings.
                InputBindings.Clear();
            }
        }

        private void OnEditorIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                editingTextBox.SelectAll();
                editingTextBox.Focus();
                Keyboard.Focus(editingTextBox);
                // Mouse capture routes clicks outside the text box to it, which is what lets
                // OnPreviewMouseDown and OnLostMouseCapture notice them.
                editingTextBox.CaptureMouse();
            }
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click outside applies the edit and is marked handled, so the element under the
            // pointer does not also react to it.
            if (!IsMouseInsideTextBox(e))
            {
                ApplyCommand.Execute(null);
                e.Handled = true;
            }
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Capture lost while the pointer is over the text box or the remembered element means
            // another element, for example a popup, has taken it.
            if (IsMouseInsideTextBox(e))
            {
                var captured = Mouse.Captured;
                if (captured != null && captured != editingTextBox)
                {
                    // While that element holds capture, its area also counts as inside; when it
                    // releases capture, the handler gives capture back to the text box.
                    _contextMenuElement = captured;
                    MouseEventHandler handler = (s, args) => editingTextBox.CaptureMouse();
                    captured.LostMouseCapture -= handler;
                    captured.LostMouseCapture += handler;
                }
                else
                {
                    _contextMenuElement = null;
                    editingTextBox.CaptureMouse();
                }
            }
            else
            {
                // Capture lost with the pointer outside is treated like a click outside: the edit
                // is applied.
                ApplyCommand.Execute(null);
                e.Handled = true;
            }
        }

        private bool IsMouseInsideTextBox(MouseEventArgs e)
        {
            return IsMouseInsideElement(e, editingTextBox) || IsMouseInsideElement(e, _contextMenuElement);
        }

        private bool IsMouseInsideElement(MouseEventArgs e, IInputElement element)
        {
            var result = false;

            if (element != null)
            {
                var mousePosition = e.GetPosition(element);
                // GetPosition is relative to the element's top-left corner, so the bounds start at
                // 0,0. For example, with a 120×20 box, the point (130,5) is outside. An element
                // that is not a FrameworkElement gets a zero-size rectangle.
                var bounds = new Rect(0, 0, (element as FrameworkElement)?.ActualWidth ?? 0, (element as FrameworkElement)?.ActualHeight ?? 0);
                result = bounds.Contains(mousePosition);
            }

            return result;
        }

        private void CancelEditing()
        {
            EditingText = _oldTextValue;
            // Setting IsEditing to false runs the teardown in OnEditingChanged, which drops the
            // bindings and releases capture.
            IsEditing = false;
        }
    }
}
