/*
 * A content chip that can be removed through a delete button part in its template. A click on that
 * button, or Return or Space while the chip has focus, runs DeleteCommand with the DataContext as
 * its parameter when the command allows it. It then raises the bubbling DeleteClick event whether
 * or not a command ran. Handlers are moved from the old button to the new one each time the
 * template is applied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    [TemplatePart(Name = "PART_DeleteButton", Type = typeof(Button))]
    public class Chip : ContentControl
    {
        /// <summary>
        /// Kept so the click and key handlers can be removed from this exact button when the
        /// template changes.
        /// </summary>
        private ButtonBase deleteButton;

        public bool IsDeletable
        {
            get => (bool)GetValue(IsDeletableProperty);
            set => SetValue(IsDeletableProperty, value);
        }

        public ICommand DeleteCommand
        {
            get => (ICommand) GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        public static readonly DependencyProperty IsDeletableProperty = DependencyProperty.Register
        (
            nameof(IsDeletable),
            typeof(bool),
            typeof(Chip),
            new PropertyMetadata(false)
        );

        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register
        (
            nameof(DeleteCommand),
            typeof(ICommand),
            typeof(Chip),
            new PropertyMetadata((object)null)
        );

        public static readonly RoutedEvent DeleteClickEvent =
            EventManager.RegisterRoutedEvent(nameof(DeleteClick), RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(Chip));

        public event RoutedEventHandler DeleteClick
        {
            add { AddHandler(DeleteClickEvent, value); }
            remove { RemoveHandler(DeleteClickEvent, value); }
        }

        static Chip()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Chip), new FrameworkPropertyMetadata(typeof(Chip)));
        }

        public override void OnApplyTemplate()
        {
            // Unhooking first stops a reapplied template from leaving handlers on the old button
            // or attaching KeyDown twice.
            if (deleteButton != null)
            {
                deleteButton.Click -= DeleteButtonOnClick;
                KeyDown -= OnKeyDown;
            }

            deleteButton = GetTemplateChild("PART_DeleteButton") as ButtonBase;

            if (deleteButton != null)
            {
                deleteButton.Click += DeleteButtonOnClick;
                // Key handling is attached only when the template has a delete button, so without
                // that part the keys do nothing.
                KeyDown += OnKeyDown;
            }

            base.OnApplyTemplate();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                OnDeleteClick();
            }
        }

        private void OnDeleteClick()
        {
            // A null command skips execution; the DeleteClick event below is raised in either
            // case.
            if (DeleteCommand?.CanExecute(DataContext) ?? false)
            {
                DeleteCommand?.Execute(DataContext);
            }

            RaiseEvent(new RoutedEventArgs(DeleteClickEvent, this));
        }

        private void DeleteButtonOnClick(object sender, RoutedEventArgs routedEventArgs)
        {
            OnDeleteClick();
            // Marking the button's Click handled keeps it from bubbling on as a plain button click
            // past the chip.
            routedEventArgs.Handled = true;
        }
    }
}
