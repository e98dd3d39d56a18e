/*
 * Packs a drag source's data into a drag operation and hands recognized drops to a bound command,
 * with an optional adorner that follows the pointer. A DragAndDropHandler instance set through the
 * inherited Handler property supplies DataFormat or DataTypes, which decide how data is packed and
 * later read back. Setting AllowDrag, ObserveDraggingOver or DropItemCommand on an element
 * subscribes its mouse or drag events. A drag then runs: mouse down with capture, a move past the
 * system drag distance, a blocking DoDragDrop, DragEnter/DragOver/Drop on targets, and finally a
 * DropItemCommandParameter given to the command. All instances share one static adorner.
 */
namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    public class DragAndDropHandler : Freezable
    {
        /// <summary>
        /// When non-empty, this is the only format used, both to wrap the payload in DoDragDrop and
        /// to read it back in GetDraggedData, and DataTypes is then ignored.
        /// </summary>
        public static readonly DependencyProperty DataFormatProperty = DependencyProperty.Register(
            "DataFormat",
            typeof(string),
            typeof(DragAndDropHandler));

        /// <summary>
        /// Read only when DataFormat is empty; every listed type present in the dragged data
        /// contributes one entry to the list GetDraggedData returns.
        /// </summary>
        public static readonly DependencyProperty DataTypesProperty = DependencyProperty.Register(
            "DataTypes",
            typeof(Type[]),
            typeof(DragAndDropHandler));

        /// <summary>
        /// A non-null command also turns the element's own UIElement.AllowDrop on and subscribes
        /// Drop; setting it back to null turns AllowDrop off and unsubscribes.
        /// </summary>
        public static readonly DependencyProperty DropItemCommandProperty = DependencyProperty.RegisterAttached(
            "DropItemCommand",
            typeof(ICommand),
            typeof(DragAndDropHandler),
            new PropertyMetadata(null, OnDropItemCommandDependencyPropertyChanged));

        /// <summary>
        /// Executed with a null parameter once the pointer passes the drag threshold, before
        /// DoDragDrop starts, and only if CanExecute(null) is true.
        /// </summary>
        public static readonly DependencyProperty OnStartDraggingCommandProperty =
            DependencyProperty.RegisterAttached(
                "OnStartDraggingCommand",
                typeof(ICommand),
                typeof(DragAndDropHandler));

        /// <summary>
        /// Inherits down the element tree, so a handler set on a container is what GetHandler
        /// returns for its descendants; without one, dragging never starts and no dragged data is
        /// recognized.
        /// </summary>
        public static readonly DependencyProperty HandlerProperty = DependencyProperty.RegisterAttached(
            "Handler",
            typeof(DragAndDropHandler),
            typeof(DragAndDropHandler),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Only a change of value runs the callback, so setting true twice does not subscribe the
        /// mouse-down handler twice.
        /// </summary>
        public static readonly DependencyProperty AllowDragProperty = DependencyProperty.RegisterAttached(
            "AllowDrag",
            typeof(bool),
            typeof(DragAndDropHandler),
            new PropertyMetadata(false, OnAllowDragDependencyPropertyChanged));

        /// <summary>
        /// Separate from UIElement.AllowDrop: it defaults to true, inherits, and ToggleDragEffect
        /// reads it when choosing between Copy and None.
        /// </summary>
        public static readonly DependencyProperty AllowDropProperty = DependencyProperty.RegisterAttached(
            "AllowDrop",
            typeof(bool),
            typeof(DragAndDropHandler),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Payload for a drag; when it is null the element's DataContext is dragged instead.
        /// </summary>
        public static readonly DependencyProperty DragDataProperty = DependencyProperty.RegisterAttached(
            "DragData",
            typeof(object),
            typeof(DragAndDropHandler));

        /// <summary>
        /// True subscribes DragOver, PreviewDragOver, DragEnter, DragLeave and PreviewDrop on the
        /// element; false removes all five.
        /// </summary>
        public static readonly DependencyProperty ObserveDraggingOverProperty = DependencyProperty.RegisterAttached(
            "ObserveDraggingOver",
            typeof(bool),
            typeof(DragAndDropHandler),
            new PropertyMetadata(false, OnObserveDraggingOverDependencyPropertyChanged));

        /// <summary>
        /// Set to true on DragEnter and back to false on DragLeave or PreviewDrop, but only when
        /// the dragged data is recognized.
        /// </summary>
        public static readonly DependencyProperty IsDraggingOverProperty = DependencyProperty.RegisterAttached(
            "IsDraggingOver",
            typeof(bool),
            typeof(DragAndDropHandler));

        /// <summary>
        /// Inherits, so children of a target under the pointer see the recognized payload; it is
        /// cleared to null when the drag leaves or drops.
        /// </summary>
        public static readonly DependencyProperty DraggingDataProperty = DependencyProperty.RegisterAttached(
            "DraggingData",
            typeof(object),
            typeof(DragAndDropHandler),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Checked first by GetAdornerTemplate; the selector below is asked only when this is null.
        /// </summary>
        public static readonly DependencyProperty DragAdornerDataTemplateProperty =
            DependencyProperty.RegisterAttached(
                "DragAdornerDataTemplate",
                typeof(DataTemplate),
                typeof(DragAndDropHandler),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty DragAdornerDataTemplateSelectorProperty =
            DependencyProperty.RegisterAttached(
                "DragAdornerDataTemplateSelector",
                typeof(DataTemplateSelector),
                typeof(DragAndDropHandler),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// True only while the synchronous DoDragDrop call is running on the source element.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.RegisterAttached(
            "IsDragging",
            typeof(bool),
            typeof(DragAndDropHandler));


        /// <summary>
        /// Static, so one adorner exists across all handlers; InitializeAdorner creates no second
        /// one while this is non-null.
        /// </summary>
        private static DragAdorner dragAdorner;

        /// <summary>
        /// Stored per handler instance, so elements that inherit the same handler share it; it and
        /// the move position both come from GetPosition(null), so they share one coordinate space.
        /// </summary>
        private Point lastMouseDownPoint;

        public string DataFormat
        {
            get => (string)this.GetValue(DataFormatProperty);

            set => this.SetValue(DataFormatProperty, value);
        }

        /// <summary>
        /// The setter stores a copy as an array; null stays null.
        /// </summary>
        public IEnumerable<Type> DataTypes
        {
            get => (Type[])this.GetValue(DataTypesProperty);

            set => this.SetValue(DataTypesProperty, value?.ToArray());
        }

        public static void SetAllowDrag(DependencyObject s, object value)
            => s?.SetValue(AllowDragProperty, value);

        /// <summary>
        /// The nullable comparison returns false for a null element instead of throwing; the other
        /// boolean getters behave the same, and GetAllowDrop therefore gives false for null even
        /// though the property defaults to true.
        /// </summary>
        public static bool GetAllowDrag(DependencyObject s)
            => (bool?)s?.GetValue(AllowDragProperty) == true;

        public static void SetAllowDrop(DependencyObject s, object value)
            => s?.SetValue(AllowDropProperty, value);

        public static bool GetAllowDrop(DependencyObject s)
            => (bool?)s?.GetValue(AllowDropProperty) == true;

        public static object GetDragData(DependencyObject s)
            => s?.GetValue(DragDataProperty);

        public static void SetDragData(DependencyObject s, object value)
            => s?.SetValue(DragDataProperty, value);

        public static void SetDropItemCommand(DependencyObject s, object value)
            => s?.SetValue(DropItemCommandProperty, value);

        public static ICommand GetDropItemCommand(DependencyObject s)
            => (ICommand)s?.GetValue(DropItemCommandProperty);

        public static void SetOnStartDraggingCommand(DependencyObject s, object value)
            => s?.SetValue(OnStartDraggingCommandProperty, value);

        public static ICommand GetOnStartDraggingCommand(DependencyObject s)
            => (ICommand)s?.GetValue(OnStartDraggingCommandProperty);

        public static void SetHandler(DependencyObject s, DragAndDropHandler value)
            => s?.SetValue(HandlerProperty, value);

        public static DragAndDropHandler GetHandler(DependencyObject s)
            => (DragAndDropHandler)s?.GetValue(HandlerProperty);

        public static void SetObserveDraggingOver(DependencyObject s, object value)
            => s?.SetValue(ObserveDraggingOverProperty, value);

        public static bool GetObserveDraggingOver(DependencyObject s)
            => (bool?)s?.GetValue(ObserveDraggingOverProperty) == true;

        public static void SetIsDraggingOver(DependencyObject s, object value)
            => s?.SetValue(IsDraggingOverProperty, value);

        public static bool GetIsDraggingOver(DependencyObject s)
            => (bool?)s?.GetValue(IsDraggingOverProperty) == true;

        public static void SetDraggingData(DependencyObject s, object value)
            => s?.SetValue(DraggingDataProperty, value);

        public static object GetDraggingData(DependencyObject s)
            => s?.GetValue(DraggingDataProperty);

        public static void SetDragAdornerDataTemplate(DependencyObject s, object value)
            => s?.SetValue(DragAdornerDataTemplateProperty, value);

        public static DataTemplateSelector GetDragAdornerDataTemplateSelector(DependencyObject s)
            => (DataTemplateSelector)s?.GetValue(DragAdornerDataTemplateSelectorProperty);

        public static void SetDragAdornerDataTemplateSelector(DependencyObject s, object value)
            => s?.SetValue(DragAdornerDataTemplateSelectorProperty, value);

        public static DataTemplate GetDragAdornerDataTemplate(DependencyObject s)
            => (DataTemplate)s?.GetValue(DragAdornerDataTemplateProperty);

        public static void SetIsDragging(DependencyObject s, object value)
            => s?.SetValue(IsDraggingProperty, value);

        public static bool GetIsDragging(DependencyObject s)
            => (bool?)s?.GetValue(IsDraggingProperty) == true;

        /// <summary>
        /// Freezable subclasses must supply this factory so WPF can create copies of the handler.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new DragAndDropHandler();
        }

        private static void OnAllowDragDependencyPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            // Any value that is not true, including a non-bool, takes the unsubscribe branch.
            if (args.NewValue is bool && (bool)args.NewValue)
            {
                element.MouseLeftButtonDown += OnDraggableMouseDown;
            }
            else
            {
                element.MouseLeftButtonDown -= OnDraggableMouseDown;
            }
        }

        private static void OnObserveDraggingOverDependencyPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            if (args.NewValue is bool && (bool)args.NewValue)
            {
                element.DragOver += OnDragOver;
                element.PreviewDragOver += OnPreviewDragOver;

                element.DragEnter += StartDraggingOver;
                element.DragLeave += StopDraggingOver;
                element.PreviewDrop += StopDraggingOver;
            }
            else
            {
                element.DragOver -= OnDragOver;
                element.PreviewDragOver -= OnPreviewDragOver;

                element.DragEnter -= StartDraggingOver;
                element.DragLeave -= StopDraggingOver;
                element.PreviewDrop -= StopDraggingOver;
            }
        }

        private static void OnDropItemCommandDependencyPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs args)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            // Also turns the element into a drop target at the framework level, because otherwise
            // WPF raises no drag events on it.
            element.AllowDrop = args.NewValue != null;

            if (args.NewValue != null)
            {
                element.Drop += OnDrop;
            }
            else
            {
                element.Drop -= OnDrop;
            }
        }

        /// <summary>
        /// First step of a drag: records where the press happened and captures the mouse. Move,
        /// button-up and lost-capture handlers are attached only if capture succeeds, and marking
        /// the event handled ends the press's routing there.
        /// </summary>
        private static void OnDraggableMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            var handler = GetHandler(element);

            if (handler != null && element != null)
            {
                handler.lastMouseDownPoint = e.GetPosition(null);

                if (element.CaptureMouse())
                {
                    element.MouseMove += OnDraggableMouseMove;
                    element.MouseLeftButtonUp += OnDragNotStarted;
                    element.LostMouseCapture += OnDragNotStarted;
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Runs when the button is released or capture is lost before the drag threshold is
        /// crossed, and undoes everything OnDraggableMouseDown attached.
        /// </summary>
        private static void OnDragNotStarted(object sender, MouseEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            
            if (element != null)
            {
                element.ReleaseMouseCapture();
                element.MouseMove -= OnDraggableMouseMove;
                element.MouseLeftButtonUp -= OnDragNotStarted;
                element.LostMouseCapture -= OnDragNotStarted;
            }
        }

        private static void OnDraggableMouseMove(object sender, MouseEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            var handler = GetHandler(element);

            if (handler != null && element != null)
            {
                var movePosition = e.GetPosition(null);
                // For example, a press at (100, 100) and a move to (106, 101) gives a delta of
                // (-6, -1). If the horizontal minimum were 4, the absolute X of 6 would exceed it
                // and the drag would start.
                var delta = Point.Subtract(handler.lastMouseDownPoint, movePosition);

                if (Math.Abs(delta.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(delta.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // The pending-drag handlers are removed before the blocking drag starts, so
                    // later moves or the release cannot reach them while DoDragDrop runs.
                    element.MouseMove -= OnDraggableMouseMove;
                    element.MouseLeftButtonUp -= OnDragNotStarted;
                    element.LostMouseCapture -= OnDragNotStarted;

                    var dragStarter = GetOnStartDraggingCommand(element);

                    if (dragStarter?.CanExecute(null) == true)
                    {
                        dragStarter.Execute(null);
                    }

                    SetIsDragging(element, true);
                    object data = GetDragData(element) ?? element.DataContext;

                    FocusParent(element);
                    // Without a DataFormat, new DataObject(data) stores the payload under its own
                    // type, which is what GetDataPresent(Type) checks for in GetDraggedData's
                    // DataTypes branch.
                    DragDrop.DoDragDrop(
                        element,
                        string.IsNullOrEmpty(handler.DataFormat) ? new DataObject(data) : new DataObject(handler.DataFormat, data),
                        DragDropEffects.Copy);
                    // DoDragDrop returns only after the drop or cancel, so the flag is cleared at
                    // the end of the whole operation.
                    SetIsDragging(element, false);
                }
            }
        }

        private static void StopDraggingOver(object sender, DragEventArgs e)
        {
            ToggleDraggingOver(sender, e, false);
        }

        private static void StartDraggingOver(object sender, DragEventArgs e)
        {
            ToggleDraggingOver(sender, e, true);
        }

        /// <summary>
        /// Does nothing unless the dragged data is recognized. On entry it publishes the flag and
        /// payload and creates the adorner at the pointer's position relative to the event's
        /// original source; on leave or drop it clears both and removes the adorner.
        /// </summary>
        private static void ToggleDraggingOver(object sender, DragEventArgs e, bool start)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            object data = GetDraggedData(element, e);
            if (data != null)
            {
                SetIsDraggingOver(element, start);
                SetDraggingData(element, start ? data : null);
                if (e.OriginalSource is UIElement originalSource)
                {
                    if (start)
                    {
                        InitializeAdorner(originalSource, data, e.GetPosition(originalSource));
                    }
                    else
                    {
                        DetachAdorner();
                    }
                }
            }
        }

        private static void OnPreviewDragOver(object sender, DragEventArgs e)
        {
            ToggleDragEffect(sender, e, true);
        }

        private static void OnDragOver(object sender, DragEventArgs e)
        {
            ToggleDragEffect(sender, e, false);
        }

        /// <summary>
        /// A drop is allowed when the data is recognized, the attached AllowDrop is true, and the
        /// command is either absent or accepts the parameter; the "!= false" test lets a null
        /// command pass. A refused preview stays unhandled so the bubbling DragOver still runs;
        /// that non-preview pass updates the adorner and marks the event handled.
        /// </summary>
        private static void ToggleDragEffect(object sender, DragEventArgs e, bool preview)
        {
            if (!(sender is FrameworkElement element))
            {
                return;
            }

            object data = GetDraggedData(element, e);
            var executor = GetDropItemCommand(element);
            bool allow = data != null
                         && GetAllowDrop(element)
                         && executor?.CanExecute(new DropItemCommandParameter(element.DataContext, data)) != false;

            e.Effects = allow ? DragDropEffects.Copy : DragDropEffects.None;
            if (allow || !preview)
            {
                if (e.OriginalSource is UIElement originalSource)
                {
                    UpdateAdorner(originalSource, data, e.GetPosition(originalSource));
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// The event is marked handled only when the command accepts and runs, so a refused drop
        /// keeps routing to ancestors.
        /// </summary>
        private static void OnDrop(object sender, DragEventArgs e)
        {
            var element = sender as FrameworkElement;
            object data = GetDraggedData(element, e);

            if (data != null)
            {
                FocusParent(element);

                ICommand receiver = GetDropItemCommand(element);
                var parameter = new DropItemCommandParameter(element?.DataContext, data);

                if (receiver?.CanExecute(parameter) == true)
                {
                    receiver.Execute(parameter);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// With a DataFormat set, it returns whatever the data object holds for that format, which
        /// may be null. Otherwise it returns a list, for example DataTypes {A, B} with only A
        /// present yields a one-item list, or null when nothing matches, no types are set, or no
        /// handler is inherited.
        /// </summary>
        private static object GetDraggedData(FrameworkElement element, DragEventArgs e)
        {
            var handler = GetHandler(element);

            if (!string.IsNullOrEmpty(handler?.DataFormat))
            {
                return e.Data.GetData(handler.DataFormat);
            }

            var results = new List<object>();
            var dataTypes = handler?.DataTypes?.ToArray();

            if (dataTypes?.Length > 0)
            {
                foreach (var dataType in dataTypes)
                {
                    if (e.Data.GetDataPresent(dataType))
                    {
                        results.Add(e.Data.GetData(dataType));
                    }
                }
            }

            return results.Count > 0 ? results : null;
        }

        /// <summary>
        /// A template must apply and no adorner may already exist; the new adorner starts at the
        /// entry point.
        /// </summary>
        private static void InitializeAdorner(UIElement element, object dragData, Point startPosition)
        {
            DataTemplate dataTemplate = GetAdornerTemplate(element, dragData);

            if (dataTemplate != null && element != null && dragAdorner == null)
            {
                dragAdorner = new DragAdorner(dragData, dataTemplate, element);
                dragAdorner.UpdatePosition(startPosition.X, startPosition.Y);
            }
        }

        /// <summary>
        /// If the target no longer yields a template for the data, the shared adorner is removed
        /// rather than moved.
        /// </summary>
        private static void UpdateAdorner(UIElement element, object dragData, Point currentPosition)
        {
            if (GetAdornerTemplate(element, dragData) != null)
            {
                dragAdorner?.UpdatePosition(currentPosition.X, currentPosition.Y);
            }
            else
            {
                DetachAdorner();
            }
        }

        private static void DetachAdorner()
        {
            if (dragAdorner != null)
            {
                dragAdorner.Remove();
                dragAdorner = null;
            }
        }

        /// <summary>
        /// An explicit template wins; otherwise the selector chooses one for the data, and null
        /// means no adorner.
        /// </summary>
        private static DataTemplate GetAdornerTemplate(DependencyObject element, object dragData)
        {
            DataTemplate template = GetDragAdornerDataTemplate(element);

            if (template == null)
            {
                template = GetDragAdornerDataTemplateSelector(element)?.SelectTemplate(dragData, element);
            }

            return template;
        }

        /// <summary>
        /// Starts with the element itself and walks up the visual tree to the first focusable
        /// FrameworkElement; the walk stops at a parent that is not a FrameworkElement, and then
        /// nothing gets focus.
        /// </summary>
        private static void FocusParent(FrameworkElement element)
        {
            FrameworkElement parent = element;

            while (parent != null && !parent.Focusable)
            {
                parent = VisualTreeHelper.GetParent(parent) as FrameworkElement;
            }

            parent?.Focus();
        }
    }
}
