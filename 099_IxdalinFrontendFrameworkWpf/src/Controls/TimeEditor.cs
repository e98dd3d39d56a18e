/*
 * Provides a WPF control for editing a DateTime or TimeSpan `Value` one component at a time, with
 * an optional drop-down calendar for the date part. `Format` is parsed into tokens: each literal
 * becomes a passive string, and each field becomes a view model whose getter and setter read and
 * write `Value`. While a component has keyboard focus, the editor holds subtree mouse capture, so
 * clicks outside it end editing. The calendar's date and `Value` are kept in step in both
 * directions. A set of shared flags (isEditing, isValueChangedInternally,
 * isMouseDraggedOverCalendar, isClosing) decides which of these updates run at any moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;

using Ixdalin.Frontend.Framework.Wpf.Controls.TimeFormat;
using Ixdalin.Frontend.UiStrings;
using Ixdalin.Vms.Shared.Infrastructure.Timers;

using Calendar = System.Windows.Controls.Calendar;
using Clipboard = System.Windows.Clipboard;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    /// <summary>
    /// The child list part is required; OnApplyTemplate throws if it is missing.
    /// </summary>
    [TemplatePart(Name = ChildListPartName, Type = typeof(ItemsControl))]
    public class TimeEditor : Control
    {
        /// <summary>
        /// Template part names looked up in OnApplyTemplate. Only the child list must exist; the
        /// calendar and its popup may be absent.
        /// </summary>
        internal const string ChildListPartName = "PART_ChildList";
        internal const string CalendarPartName = "PART_Calendar";
        internal const string CalendarPopupPartName = "PART_CalendarPopup";

        /// <summary>
        /// Only the view-model children of the current item list, without literal strings. Used to
        /// refresh components and to route mouse-wheel steps. It is null when Value is neither a
        /// DateTime nor a TimeSpan.
        /// </summary>
        private List<TimeComponentViewModel> childViewModels;
        private ItemsControl childList;
        private Calendar calendar;
        private Popup calendarPopup;
        /// <summary>
        /// True only while this editor holds mouse capture for an active component edit (set from
        /// EnsureMouseCaptured); StopEditing clears it.
        /// </summary>
        private bool isEditing;
        /// <summary>
        /// Set by a left press inside the calendar and cleared on release. While it is set,
        /// calendar date changes do not write Value.
        /// </summary>
        private bool isMouseDraggedOverCalendar;
        /// <summary>
        /// Set when Escape closes the calendar, so moving between components does not reopen it
        /// until editing stops.
        /// </summary>
        private bool isCalendarClosedExplicitly;
        /// <summary>
        /// The element whose mouse handlers are currently attached, so they can be removed from
        /// that same element when capture is lost.
        /// </summary>
        private DependencyObject mouseCapturingElement;

        /// <summary>
        /// On LayoutUpdated, the popup is moved into a wrong position! In order to reduce unnecessary processing, we use a
        /// small delay (by a timer) in between partially updates after value changes.
        /// </summary>
        private const int CalendarLayoutUpdateTimerPeriod = 10;

        /// <summary>
        /// Its tick only clears isValueUpdatedRecently, which ends the throttle window of
        /// AdjustPopupPosition.
        /// </summary>
        private readonly SystemThreadingTimer calendarLayoutUpdateTimer;
        /// <summary>
        /// Guards every write to Value that comes from inside the editor (paste, calendar,
        /// component setters) while isValueChangedInternally is true.
        /// </summary>
        private readonly object internalValueChangeSync = new object();
        /// <summary>
        /// True only while the editor itself assigns Value. OnValueChanged and UpdateValue use it
        /// to tell edits made here from outside binding updates.
        /// </summary>
        private bool isValueChangedInternally;
        private bool isValueUpdatedRecently;
        /// <summary>
        /// True while StopEditing runs, so the focus changes it causes are ignored by
        /// OnKeyboardFocusChanged.
        /// </summary>
        private bool isClosing;

        /// <summary>
        /// Value is untyped, but only DateTime and TimeSpan get component editors. It binds two-way
        /// by default and is clamped by CoerceValue against MinValue and MaxValue.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(TimeEditor), new FrameworkPropertyMetadata(null, OnValueChanged, CoerceValue) { BindsTwoWayByDefault = true });

        /// <summary>
        /// A change of either bound rebuilds the child list. Neither bound re-coerces Value here;
        /// coercion runs when Value itself is set.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(object), typeof(TimeEditor), new PropertyMetadata(null, OnMinMaxValueChanged));

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(object), typeof(TimeEditor), new PropertyMetadata(null, OnMinMaxValueChanged));

        /// <summary>
        /// Which component is being edited; None means no component. Its change callback keeps
        /// ComponentSelected in step.
        /// </summary>
        public static readonly DependencyProperty SelectedComponentProperty =
            DependencyProperty.Register("SelectedComponent", typeof(TimeComponentId), typeof(TimeEditor), new PropertyMetadata(TimeComponentId.None, OnSelectedComponentChanged));

        /// <summary>
        /// Derived flag, true whenever SelectedComponent is not None.
        /// </summary>
        public static readonly DependencyProperty ComponentSelectedProperty =
            DependencyProperty.Register("ComponentSelected", typeof(bool), typeof(TimeEditor), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowCalendarProperty =
            DependencyProperty.Register("ShowCalendar", typeof(TimeEditorCalendarDisplay), typeof(TimeEditor), new PropertyMetadata(TimeEditorCalendarDisplay.Never));

        /// <summary>
        /// Opening subscribes to LayoutUpdated to keep the popup placed, and closing unsubscribes.
        /// </summary>
        public static readonly DependencyProperty CalendarOpenProperty =
            DependencyProperty.Register("CalendarOpen", typeof(bool), typeof(TimeEditor), new PropertyMetadata(false, CalendarOpenPropertyChangedCallback));

        /// <summary>
        /// The day shown by the calendar. Its change callback writes the picked date into Value,
        /// keeping the current time of day.
        /// </summary>
        public static readonly DependencyProperty CalendarDateProperty =
            DependencyProperty.Register("CalendarDate", typeof(DateTime), typeof(TimeEditor), new PropertyMetadata(DateTime.Today, OnCalendarDateChanged));

        /// <summary>
        /// Custom or standard format string. When it is null or empty, "f" is used for DateTime and
        /// "c" for TimeSpan.
        /// </summary>
        public static readonly DependencyProperty FormatProperty =
            DependencyProperty.Register("Format", typeof(string), typeof(TimeEditor), new PropertyMetadata(null, OnFormatChanged));

        public static readonly DependencyProperty ComponentEditorTemplateProperty =
            DependencyProperty.Register("ComponentEditorTemplate", typeof(DataTemplate), typeof(TimeEditor), new PropertyMetadata(null));

        public static readonly DependencyProperty PassiveTextTemplateProperty =
            DependencyProperty.Register("PassiveTextTemplate", typeof(DataTemplate), typeof(TimeEditor), new PropertyMetadata(null));

        /// <summary>
        /// When it is set, UTC DateTime values are shown and edited in this zone and converted back
        /// to UTC when stored.
        /// </summary>
        public static readonly DependencyProperty TimeZoneProperty =
            DependencyProperty.Register("TimeZone", typeof(TimeZoneInfo), typeof(TimeEditor), new PropertyMetadata(null, OnTimeZoneChanged));

        public object Value
        {
            get
            {
                return GetValue(ValueProperty);
            }

            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public object MinValue
        {
            get
            {
                return GetValue(MinValueProperty);
            }
            
            set
            {
                SetValue(MinValueProperty, value);
            }
        }

        public object MaxValue
        {
            get
            {
                return GetValue(MaxValueProperty);
            }

            set
            {
                SetValue(MaxValueProperty, value);
            }
        }

        public TimeComponentId SelectedComponent
        {
            get
            {
                return (TimeComponentId)GetValue(SelectedComponentProperty);
            }

            set
            {
                SetValue(SelectedComponentProperty, value);
            }
        }

        public bool ComponentSelected
        {
            get
            {
                return (bool)GetValue(ComponentSelectedProperty);
            }

            set
            {
                SetValue(ComponentSelectedProperty, value);
            }
        }

        public TimeEditorCalendarDisplay ShowCalendar
        {
            get
            {
                return (TimeEditorCalendarDisplay)GetValue(ShowCalendarProperty);
            }
            
            set
            {
                SetValue(ShowCalendarProperty, value);
            }
        }

        public bool CalendarOpen
        {
            get
            {
                return (bool)GetValue(CalendarOpenProperty);
            }

            set
            {
                SetValue(CalendarOpenProperty, value);
            }
        }

        public DateTime CalendarDate
        {
            get
            {
                return (DateTime)GetValue(CalendarDateProperty);
            }

            set
            {
                SetValue(CalendarDateProperty, value);
            }
        }

        public string Format
        {
            get
            {
                return (string)GetValue(FormatProperty);
            }
            
            set
            {
                SetValue(FormatProperty, value);
            }
        }

        public DataTemplate ComponentEditorTemplate
        {
            get
            {
                return (DataTemplate)GetValue(ComponentEditorTemplateProperty);
            }

            set
            {
                SetValue(ComponentEditorTemplateProperty, value);
            }
        }

        public DataTemplate PassiveTextTemplate
        {
            get
            {
                return (DataTemplate)GetValue(PassiveTextTemplateProperty);
            }

            set
            {
                SetValue(PassiveTextTemplateProperty, value);
            }
        }

        public TimeZoneInfo TimeZone
        {
            get
            {
                return (TimeZoneInfo)GetValue(TimeZoneProperty);
            }

            set
            {
                SetValue(TimeZoneProperty, value);
            }
        }

        /// <summary>
        /// Chooses between ComponentEditorTemplate and PassiveTextTemplate for each child item.
        /// </summary>
        public DataTemplateSelector ItemTemplateSelector { get; } = new ChildItemTemplateSelector();

        /// <summary>
        /// The component view model behind the element that has keyboard focus. It is null when
        /// focus is outside this editor or the focused element is not a component.
        /// </summary>
        private TimeComponentViewModel FocusedTimeComponentViewModel
        {
            get
            {
                if (!IsKeyboardFocusWithin)
                {
                    return null;
                }

                var focusedElement = Keyboard.FocusedElement as FrameworkElement;
                return focusedElement?.DataContext as TimeComponentViewModel;
            }
        }

        static TimeEditor()
        {
            // Lets the control pick up its default style keyed on its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeEditor), new FrameworkPropertyMetadata(typeof(TimeEditor)));
        }

        /// <summary>
        /// Wires the focus, keyboard, mouse and visibility handlers that drive starting and
        /// stopping an edit.
        /// </summary>
        public TimeEditor()
        {
            isClosing = false;
            isCalendarClosedExplicitly = false;
            calendarLayoutUpdateTimer = new SystemThreadingTimer(OnCalendarLayoutTimerTick);
            GotKeyboardFocus += OnKeyboardFocusChanged;
            LostKeyboardFocus += OnKeyboardFocusChanged;
            PreviewKeyDown += OnPreviewKeyDown;
            KeyDown += OnKeyDown;
            MouseLeftButtonDown += OnMouseLeftButtonDown;
            PreviewMouseRightButtonUp += OnPreviewMouseRightButtonUp;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Parts are resolved again on each template application, then the children are rebuilt
            // into the new list.
            childList = Template.FindName(ChildListPartName, this) as ItemsControl ?? throw new InvalidOperationException("Template part not found or wrong type: PART_ChildList");
            calendar = Template.FindName(CalendarPartName, this) as Calendar;
            calendarPopup = Template.FindName(CalendarPopupPartName, this) as Popup;
            UpdateChildList();
        }

        /// <summary>
        /// Runs after coercion. It re-evaluates both bounds, then either rebuilds the children or
        /// refreshes them in place, and finally syncs CalendarDate.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(MinValueProperty);
            d.CoerceValue(MaxValueProperty);
            var editor = (TimeEditor)d;

            // A TimeSpan that crosses the zero-day boundary changes the token list. For example
            // 0.23:59:00 to 1.00:00:00 brings a day field back, so the list is rebuilt instead of
            // refreshed.
            if (editor.ShallHideTimeSpanDays(e.NewValue) != editor.ShallHideTimeSpanDays(e.OldValue))
            {
                editor.UpdateChildList();
            }
            else
            {
                editor.UpdateValue(e);
            }

            if (editor.Value is DateTime dateTimeValue)
            {
                // An outside change during an edit leaves the calendar as it is; edits made by the
                // editor itself, and any change when not editing, move it.
                if (!editor.isEditing || editor.isValueChangedInternally)
                {
                    DateTime displayDateTimeValue = dateTimeValue.Kind == DateTimeKind.Utc && editor.TimeZone != null
                        ? TimeZoneInfo.ConvertTimeFromUtc(dateTimeValue, editor.TimeZone)
                        : dateTimeValue;

                    // Only the date part goes to CalendarDate, in the display zone. Assigning it
                    // runs OnCalendarDateChanged, which writes back the same day and time.
                    editor.CalendarDate = displayDateTimeValue.Date;
                }
            }
        }

        private static void OnCalendarDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (TimeEditor)d;
            // While dragging over the calendar, intermediate days are not written to Value;
            // OnPreviewMouseButtonUp commits the final day on release.
            if (!editor.isMouseDraggedOverCalendar)
            {
                if (editor.Value is DateTime dateTimeValue)
                {
                    editor.UpdateDateValue(dateTimeValue);
                }
            }
        }

        private static void CalendarOpenPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (TimeEditor)d;
            // Acts only on actual false-to-true and true-to-false transitions, so LayoutUpdated is
            // subscribed at most once per opening.
            if ((bool)e.NewValue && !(bool)e.OldValue)
            {
                // open calendar only for the date selected this time - ignore last date selected before
                if (editor.calendar != null)
                {
                    editor.calendar.DisplayMode = CalendarMode.Month;
                    if (editor.calendar.SelectedDate.HasValue)
                    {
                        editor.calendar.DisplayDate = editor.calendar.SelectedDate.Value;
                    }
                }

                editor.LayoutUpdated += editor.OnLayoutUpdated;
            }

            if (!(bool)e.NewValue && (bool)e.OldValue)
            {
                editor.LayoutUpdated -= editor.OnLayoutUpdated;
            }
        }

        private static void OnMinMaxValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeEditor)d).UpdateChildList();
        }

        /// <summary>
        /// Dependency-property coercion callback that forwards to the instance method with the same
        /// name.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object value)
        {
            return ((TimeEditor)d).CoerceValue(value);
        }

        private static void OnFormatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeEditor)d).UpdateChildList();
        }

        /// <summary>
        /// Keeps ComponentSelected equal to SelectedComponent != None.
        /// </summary>
        private static void OnSelectedComponentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (TimeEditor)d;
            editor.ComponentSelected = editor.SelectedComponent != TimeComponentId.None;
        }

        private static void OnTimeZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimeEditor)d).UpdateChildList();
        }

        /// <summary>
        /// Backslash-escapes spaces, colons and dots so TimeSpan custom format strings treat them
        /// as literals. For example "hh:mm.ss" becomes "hh\:mm\.ss".
        /// </summary>
        private static string EscapeTimeFormatString(string format)
        {
            return format.Replace(" ", @"\ ")
                .Replace(":", @"\:")
                .Replace(".", @"\.");
        }

        /// <summary>
        /// Focus moving to a component selects it, opens the calendar if allowed and starts
        /// editing. Focus moving to the editor itself, with no component, releases capture. Focus
        /// leaving both the editor and the calendar from a TextBox commits the edit.
        /// </summary>
        private void OnKeyboardFocusChanged(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (isClosing)
            {
                return;
            }

            var newFocusedElement = e.NewFocus as DependencyObject;
            bool newFocusInsideEditor = IsElementInsideEditor(newFocusedElement);
            bool newFocusInsideCalendar = IsElementInsideCalendar(newFocusedElement);
            if (newFocusInsideEditor && !newFocusInsideCalendar)
            {
                // When the focused element is no component view model, this becomes None and
                // ComponentSelected turns false.
                SelectedComponent = FocusedTimeComponentViewModel?.Token.Component ?? TimeComponentId.None;
                SwitchCalendarOpen(ComponentSelected);
                if (ComponentSelected)
                {
                    EnsureEditing();
                }
                else
                {
                    Mouse.Capture(null);
                }
            }

            if (!newFocusInsideEditor && !newFocusInsideCalendar && e.OldFocus is TextBox)
            {
                StopEditing(true);
            }
        }

        /// <summary>
        /// The first Escape closes an open calendar and keeps it closed. The next Escape ends
        /// editing and drops the typed text. Return always commits.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (CalendarOpen)
                {
                    CalendarOpen = false;
                    isCalendarClosedExplicitly = true;
                    e.Handled = true;
                }
                else if (ComponentSelected)
                {
                    StopEditing(false);
                    e.Handled = true;
                }
            }

            if (e.Key == Key.Return)
            {
                StopEditing(true);
            }
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Insert copies the displayed value, and Ctrl+V or Shift+Insert pastes one.
        /// Both use the same format as the components, so text copied from one editor can be pasted
        /// into another with the same Format.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Allow copying currently displayed time to clipboard
            if (e.Key == Key.C || e.Key == Key.Insert)
            {
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    string currentTimeString = null;
                    if (Value is DateTime dateTime)
                    {
                        if (dateTime.Kind == DateTimeKind.Utc && TimeZone != null)
                        {
                            dateTime = TimeZoneInfo.ConvertTimeFromUtc(dateTime.ToUniversalTime(), TimeZone);
                        }

                        // The text uses the display zone when TimeZone is set and the value is
                        // UTC.
                        currentTimeString = dateTime.ToString(Format ?? "f");
                    }

                    if (Value is TimeSpan timeSpan)
                    {
                        // Only formats longer than one character are used as custom formats. A
                        // one-character Format falls back to "c"; for example Format "g" copies in
                        // constant format.
                        string format = Format?.Length > 1 ? EscapeTimeFormatString(Format) : "c";
                        currentTimeString = timeSpan.ToString(format);
                    }

                    if (!string.IsNullOrEmpty(currentTimeString))
                    {
                        Clipboard.SetText(currentTimeString);
                    }

                    // Ctrl+C and Ctrl+Insert are marked handled even when nothing was copied, such
                    // as when Value is null.
                    e.Handled = true;
                }
            }

            // Allow pasting time from the clipboard
            if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control
                || e.Key == Key.Insert && Keyboard.Modifiers == ModifierKeys.Shift)
            {
                string timeFromClipboard = Clipboard.GetText();
                if (Value is DateTime)
                {
                    string format = Format ?? "f";

                    // The text must match the format exactly and is read as local time. It is then
                    // stored as UTC whatever TimeZone is; text that does not parse leaves Value
                    // unchanged.
                    if (DateTime.TryParseExact(timeFromClipboard, format, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out DateTime dateTime))
                    {
                        lock (internalValueChangeSync)
                        {
                            isValueChangedInternally = true;
                            Value = dateTime.ToUniversalTime();
                            isValueChangedInternally = false;
                        }
                    }
                }

                if (Value is TimeSpan)
                {
                    string format = Format?.Length > 1 ? EscapeTimeFormatString(Format) : "c";
                    if (TimeSpan.TryParseExact(timeFromClipboard, format, CultureInfo.CurrentCulture, out TimeSpan timeSpan))
                    {
                        lock (internalValueChangeSync)
                        {
                            isValueChangedInternally = true;
                            Value = timeSpan;
                            isValueChangedInternally = false;
                        }
                    }
                }

                // Paste keys are always consumed, so child TextBoxes never paste the clipboard
                // text themselves.
                e.Handled = true;
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When not editing, a click anywhere but on a TextBox only focuses the first focusable
            // child, and that focus change starts editing.
            if (!isEditing && !(e.OriginalSource is TextBox))
            {
                // Ignore mouse based changes. Only allow to change the value with the keyboard
                var firstFocusable = UiUtils.FindChildren<FrameworkElement>(childList).FirstOrDefault(c => c.Focusable);
                firstFocusable?.Focus();

                e.Handled = true;
            }
        }

        private void OnPreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Every right-button release inside the editor is swallowed before it reaches any
            // child.
            e.Handled = true;
        }

        /// <summary>
        /// Becoming visible rebuilds the children from the current Value; becoming hidden commits
        /// any running edit.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is bool oldValue && e.NewValue is bool newValue)
            {
                if (oldValue != newValue)
                {
                    if (newValue)
                    {
                        UpdateChildList();
                    }
                    else
                    {
                        StopEditing(true);
                    }
                }
            }
        }

        private bool IsElementInsideEditor(DependencyObject element)
        {
            // Counts the editor itself or any element below it. A null element matches neither
            // case.
            return element == this || element?.FindParent<TimeEditor>() == this;
        }

        private bool IsElementInsideCalendar(DependencyObject element)
        {
            if (calendar == null)
            {
                return false;
            }

            // The element counts as inside when it is the template's calendar or lies under it.
            var childCalendar = element as Calendar ?? element?.FindParent<Calendar>();
            return childCalendar == calendar;
        }

        private bool IsMouseEventPositionInsideElement(MouseEventArgs e, FrameworkElement element)
        {
            if (e == null || element == null)
            {
                return false;
            }

            Point position = e.GetPosition(element);
            // Bounds are exclusive, so a point exactly on the left or top edge (0) or on the right
            // or bottom edge counts as outside.
            return position.X > 0 && position.X < element.ActualWidth && position.Y > 0 && position.Y < element.ActualHeight;
        }

        private bool IsDateComponentSelected()
        {
            // Only Day, Month and Year count as date components for ShowCalendar = DateSelected.
            return SelectedComponent == TimeComponentId.Day || SelectedComponent == TimeComponentId.Month || SelectedComponent == TimeComponentId.Year;
        }

        private void EnsureEditing()
        {
            // Editing is active only if mouse capture was obtained.
            isEditing = EnsureMouseCaptured();
        }

        /// <summary>
        /// Make sure we have the mouse capture. If the mouse is somewhere outside the control then we need it to close the calendar on outside clicks.
        /// </summary>
        private bool EnsureMouseCaptured()
        {
            if (Mouse.Captured == this)
            {
                return true;
            }

            // SubTree capture still delivers events to children, while clicks outside the editor
            // are routed here so OnMouseButtonDown can end editing.
            if (Mouse.Capture(this, CaptureMode.SubTree))
            {
                SubscribeEventsOnMouseCapture(this);
                return true;
            }

            return false;
        }

        /// <summary>
        /// When capture is lost while the calendar is involved, this tries to carry on editing. It
        /// returns true when capture moved into the open calendar, so handlers follow it there, or
        /// when the calendar gave capture up to no one, so the editor takes it back.
        /// </summary>
        private bool CheckIfCalendarChangedMouseCapture(DependencyObject previousMouseCapturingElement)
        {
            // Calendar popup closed with mouse capture
            var element = Mouse.Captured as DependencyObject;
            if (element != null && CalendarOpen && calendar?.IsMouseCaptureWithin == true)
            {
                SubscribeEventsOnMouseCapture(element);
                return true;
            }

            // Calendar popup closed without mouse capture
            if (Mouse.Captured == null && IsElementInsideCalendar(previousMouseCapturingElement))
            {
                EnsureMouseCaptured();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Capture lost by an element inside the editor, such as when moving between TextBoxes, is
        /// taken back; it returns false when that fails.
        /// </summary>
        private bool CheckIfTextBoxChangedMouseCapture(DependencyObject previousMouseCapturingElement)
        {
            // Make sure the mouse is still captured if the mouse focus changed from one TextBox to another
            if (IsElementInsideEditor(previousMouseCapturingElement) && EnsureMouseCaptured())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the element first so UnsubscribeEventsOnMouseCaptureLost can detach from exactly
        /// the same element later.
        /// </summary>
        private void SubscribeEventsOnMouseCapture(DependencyObject element)
        {
            mouseCapturingElement = element;
            Mouse.AddLostMouseCaptureHandler(element, OnLostMouseCapture);
            Mouse.AddMouseDownHandler(element, OnMouseButtonDown);
            Mouse.AddPreviewMouseDownHandler(element, OnPreviewMouseButtonDown);
            Mouse.AddPreviewMouseUpHandler(element, OnPreviewMouseButtonUp);
            Mouse.AddMouseWheelHandler(element, OnMouseWheel);
        }

        /// <summary>
        /// Does nothing when no handlers are attached, so calling it twice is harmless.
        /// </summary>
        private void UnsubscribeEventsOnMouseCaptureLost()
        {
            if (mouseCapturingElement != null)
            {
                Mouse.RemoveLostMouseCaptureHandler(mouseCapturingElement, OnLostMouseCapture);
                Mouse.RemoveMouseDownHandler(mouseCapturingElement, OnMouseButtonDown);
                Mouse.RemovePreviewMouseDownHandler(mouseCapturingElement, OnPreviewMouseButtonDown);
                Mouse.RemovePreviewMouseUpHandler(mouseCapturingElement, OnPreviewMouseButtonUp);
                Mouse.RemoveMouseWheelHandler(mouseCapturingElement, OnMouseWheel);
                mouseCapturingElement = null;
            }
        }

        /// <summary>
        /// A press outside both the editor and the calendar commits the edit and is swallowed. A
        /// press inside the editor on a non-focusable element, such as a literal, is swallowed so
        /// focus stays on the current component.
        /// </summary>
        private void OnMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (isEditing)
            {
                if (!IsMouseEventPositionInsideElement(e, this) && !IsMouseEventPositionInsideElement(e, calendar))
                {
                    StopEditing(true);
                    e.Handled = true;
                }

                if (IsMouseEventPositionInsideElement(e, this))
                {
                    if (!(e.OriginalSource is FrameworkElement element) || !element.Focusable)
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private void OnPreviewMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Commits a calendar drag only on left-button release. Releasing over empty space
            // between day buttons clears the drag but keeps the old date.
            if (isEditing && isMouseDraggedOverCalendar && e.ChangedButton == MouseButton.Left)
            {
                if (Value is DateTime currentDateTimeValue)
                {
                    isMouseDraggedOverCalendar = false;

                    // Ignore selecting empty cells (no mouse release over CalendarDayButton item)
                    var frameworkElement = e.OriginalSource as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.FindParent<CalendarDayButton>() != null)
                    {
                        UpdateDateValue(currentDateTimeValue);
                    }
                }
            }
        }

        /// <summary>
        /// The handlers are removed first, using the stored element. Then editing ends unless
        /// capture moved into the calendar or between the editor's own TextBoxes and was taken
        /// back.
        /// </summary>
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            var previousMouseCapturingElement = mouseCapturingElement;
            UnsubscribeEventsOnMouseCaptureLost();

            // Check for calendar or text box mouse capture jump
            if (isEditing && !CheckIfCalendarChangedMouseCapture(previousMouseCapturingElement) && !CheckIfTextBoxChangedMouseCapture(previousMouseCapturingElement))
            {
                StopEditing(true);
            }
        }

        /// <summary>
        /// Wheel down steps the selected component by -1 and wheel up by +1; a zero delta does
        /// nothing. The event is always consumed, so the page does not scroll while editing.
        /// </summary>
        private void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Null-conditional is not used, so this relies on the child list having been built for
            // the current Value.
            var focusedChild = childViewModels.FirstOrDefault(c => c.Token.Component == SelectedComponent);
            if (focusedChild != null)
            {
                if (e.Delta < 0)
                {
                    focusedChild.IncrementCommand.Execute(-1);
                }

                if (e.Delta > 0)
                {
                    focusedChild.IncrementCommand.Execute(1);
                }
            }

            e.Handled = true;
        }

        private void OnPreviewMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left press inside the calendar's bounds starts a drag.
            if (IsMouseEventPositionInsideElement(e, calendar) && e.LeftButton == MouseButtonState.Pressed)
            {
                isMouseDraggedOverCalendar = true;
            }
        }

        /// <summary>
        /// Combines the calendar's year, month and day with the hour, minute and second of Value in
        /// the display zone. For example, a value showing 14:30:15.750 on a new calendar day
        /// becomes that day at 14:30:15, with the sub-second part dropped.
        /// </summary>
        private void UpdateDateValue(DateTime currentDateTimeValue)
        {
            DateTime selectedDate = CalendarDate;
            DateTime dateTimeValue = currentDateTimeValue.Kind == DateTimeKind.Utc && TimeZone != null
                ? TimeZoneInfo.ConvertTimeFromUtc(currentDateTimeValue, TimeZone)
                : currentDateTimeValue;

            DateTime newDateTimeValue = new DateTime(
                selectedDate.Year,
                selectedDate.Month,
                selectedDate.Day,
                dateTimeValue.Hour,
                dateTimeValue.Minute,
                dateTimeValue.Second,
                dateTimeValue.Kind);

            lock (internalValueChangeSync)
            {
                isValueChangedInternally = true;
                // The result goes back to UTC when the original value was UTC or the built value
                // is Local, provided TimeZone is set; otherwise it is stored as built.
                Value = (newDateTimeValue.Kind == DateTimeKind.Local || currentDateTimeValue.Kind == DateTimeKind.Utc) && TimeZone != null
                    ? TimeZoneInfo.ConvertTimeToUtc(newDateTimeValue, TimeZone)
                    : newDateTimeValue;
                isValueChangedInternally = false;
            }
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            AdjustPopupPosition();
        }

        /// <summary>
        /// Nudging HorizontalOffset up and back makes the popup recompute its placement. After one
        /// nudge, further ones are skipped until the timer tick, unless the editor itself is
        /// changing Value.
        /// </summary>
        private void AdjustPopupPosition()
        {
            if (CalendarOpen && calendarPopup != null)
            {
                if (!isValueUpdatedRecently || isValueChangedInternally)
                {
                    calendarPopup.HorizontalOffset++;
                    calendarPopup.HorizontalOffset--;
                    isValueUpdatedRecently = true;
                    // Rearms the timer with the 10 ms period as its first argument each time a
                    // nudge happens.
                    calendarLayoutUpdateTimer.Change(CalendarLayoutUpdateTimerPeriod, -1);
                }
            }
        }

        private void OnCalendarLayoutTimerTick(object state)
        {
            isValueUpdatedRecently = false;
        }

        /// <summary>
        /// Ends an edit and either keeps or discards the typed text. The steps run in this order:
        /// release capture, close the calendar, clear the text selection, move focus out of the
        /// editor, refresh the component and finally clear SelectedComponent. Calling it when not
        /// editing does nothing.
        /// </summary>
        private void StopEditing(bool applyTextBoxValue)
        {
            if (isEditing)
            {
                isClosing = true;
                isEditing = false;
                isCalendarClosedExplicitly = false;

                // Release mouse capture
                Mouse.Capture(null);
                SwitchCalendarOpen(false);

                // By removing selection in text boxes, prevent the remaining selection being displayed when hidden TimeEditor is set to visible again
                var selectedTimeComponentTextBox = UiUtils.FindChildren<TextBox>(childList)
                    .FirstOrDefault(c => (c.DataContext as TimeComponentViewModel)?.Token?.Component == SelectedComponent);
                selectedTimeComponentTextBox?.Select(0, 0);

                var viewModel = selectedTimeComponentTextBox?.DataContext as TimeComponentViewModel;
                // When discarding, the view model is told about the target value before focus
                // moves, so the text it shows goes back to Value.
                if (!applyTextBoxValue && viewModel != null)
                {
                    viewModel.OnTargetPropertyChanged();
                }

                // Move focus to next focusable element
                var childDescendingNextFocusableRequest = new TraversalRequest(FocusNavigationDirection.Next) { Wrapped = true };

                // Despite its name, this takes the last TextBox in the editor; moving Next from
                // it, with wrapping, leaves the editor.
                var firstFocusableElement = UiUtils
                    .FindChildren<TextBox>(this)
                    .LastOrDefault();

                firstFocusableElement?.Focus();
                firstFocusableElement?.MoveFocus(childDescendingNextFocusableRequest);

                // Workaround a WPF bug which keeps the editor focused although another UI element as already got focus.
                // Check if the top level internal focused element matches the internal focused element of the focused top level element
                if (Equals(Keyboard.FocusedElement, firstFocusableElement))
                {
                    // Clear for editor focus scope
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), null);

                    // Clear for outer focus scopes
                    Keyboard.ClearFocus();
                }
                else
                {
                    // Set internal focus for every focus scope up in the visual tree 
                    if (applyTextBoxValue && selectedTimeComponentTextBox != null)
                    {
                        if (Keyboard.FocusedElement is FrameworkElement focusedElement)
                        {
                            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(focusedElement), Keyboard.FocusedElement);
                        }
                    }
                }

                // A second refresh after the focus move, so committed or discarded text matches
                // Value.
                if (viewModel != null)
                {
                    viewModel.OnTargetPropertyChanged();
                }
                
                SelectedComponent = TimeComponentId.None;
                isClosing = false;
            }
        }

        /// <summary>
        /// Opens only when requested, Escape has not closed it, Value is a DateTime and
        /// ShowCalendar allows it. For example DateSelected with Hour selected stays closed,
        /// DateSelected with Day opens, DateTimeSelected opens for any component and Never always
        /// stays closed.
        /// </summary>
        private void SwitchCalendarOpen(bool open)
        {
            CalendarOpen = open && !isCalendarClosedExplicitly && Value is DateTime && (ShowCalendar == TimeEditorCalendarDisplay.DateTimeSelected || ShowCalendar == TimeEditorCalendarDisplay.DateSelected && IsDateComponentSelected());
        }

        /// <summary>
        /// Clamps DateTime or TimeSpan values by comparing raw ticks with MinValue and MaxValue.
        /// For example, 00:05:00 with MinValue 00:10:00 returns 00:10:00. A clamped DateTime keeps
        /// the Kind of the incoming value, and any other type passes through unchanged.
        /// </summary>
        private object CoerceValue(object value)
        {
            // Ticks of a DateTime or TimeSpan, or null for anything else, so a bound of another
            // type imposes no limit.
            long? GetTicks(object x)
            {
                var dateTime = x as DateTime?;
                if (!dateTime.HasValue)
                {
                    var timeSpan = x as TimeSpan?;
                    if (!timeSpan.HasValue)
                    {
                        return null;
                    }

                    return timeSpan.Value.Ticks;
                }

                return dateTime.Value.Ticks;
            }

            object ConvertToTargetType(long ticks, object baseValue)
            {
                if (baseValue is DateTime)
                {
                    var dateTime = (DateTime)baseValue;
                    return new DateTime(ticks, dateTime.Kind);
                }

                if (baseValue is TimeSpan)
                {
                    return TimeSpan.FromTicks(ticks);
                }

                return null;
            }

            long? currentTicks = GetTicks(value);

            if (currentTicks.HasValue)
            {
                long? minTicks = GetTicks(MinValue);
                // The minimum is checked first; a value below it is returned as the minimum
                // without checking the maximum.
                if (minTicks.HasValue && currentTicks.Value < minTicks.Value)
                {
                    return ConvertToTargetType(minTicks.Value, value);
                }

                long? maxTicks = GetTicks(MaxValue);
                if (maxTicks.HasValue && currentTicks.Value > maxTicks.Value)
                {
                    return ConvertToTargetType(maxTicks.Value, value);
                }
            }

            return value;
        }

        /// <summary>
        /// A change of value type, such as null to DateTime, rebuilds the child list. Otherwise the
        /// children are refreshed in place, and the component being typed in is skipped when the
        /// change came from outside so its text is not overwritten.
        /// </summary>
        private void UpdateValue(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue?.GetType() != e.NewValue?.GetType())
            {
                UpdateChildList();
                return;
            }

            var children = isValueChangedInternally || !ComponentSelected
                ? childViewModels
                : childViewModels?.Where(c => c.Token?.Component != SelectedComponent).ToList();

            children?.ForEach(child => child.OnTargetPropertyChanged());

            if (ComponentSelected)
            {
                // Have to Invoke later when template is already created
                if (IsDateComponentSelected() && calendar != null)
                {
                    // Deferred to application idle so the calendar template exists; this keeps the
                    // month view on the current date while a date component is edited.
                    Dispatcher.BeginInvoke(new Action(() => { calendar.DisplayDate = CalendarDate; }), DispatcherPriority.ApplicationIdle);
                }

                var selectedTimeComponentTextBox = UiUtils.FindChildren<TextBox>(childList)
                    .FirstOrDefault(c => (c.DataContext as TimeComponentViewModel)?.Token?.Component == SelectedComponent);

                // Reselects the whole text of the edited component, so the next keystroke replaces
                // it.
                selectedTimeComponentTextBox?.SelectAll();
            }
        }

        /// <summary>
        /// Rebuilds the token list from Value's type and Format. Literals become strings and fields
        /// become view models. Keyboard focus goes back to the component that had it before, at
        /// Loaded priority, after the new containers exist. It does nothing before the template is
        /// applied.
        /// </summary>
        private void UpdateChildList()
        {
            if (childList == null)
            {
                return;
            }

            TimeComponentId selectedComponent = FocusedTimeComponentViewModel?.Token.Component ?? TimeComponentId.None;
            var completeFormat = string.IsNullOrEmpty(Format) ? null : Format;

            IList<ITimeFormatToken> itemTokens = null;
            if (Value is DateTime)
            {
                itemTokens = TimeFormatParser.ParseDateTimeFormat(completeFormat ?? "f", DateTimeFormatInfo.CurrentInfo).ToList();
            }
            else if (Value is TimeSpan)
            {
                itemTokens = TimeFormatParser.ParseTimeSpanFormat(completeFormat ?? "c").ToList();
                if (ShallHideTimeSpanDays(Value))
                {
                    // For a TimeSpan under one day, leading Day and Static tokens are stripped.
                    // For example, a list starting Day, Static, Hour keeps Hour onward.
                    while (itemTokens.Count > 0 && (itemTokens[0].Component == TimeComponentId.Day || itemTokens[0].Component == TimeComponentId.Static))
                    {
                        itemTokens.RemoveAt(0);
                    }
                }
            }

            // With no DateTime or TimeSpan value, itemTokens stays null, so ItemsSource and
            // childViewModels both become null.
            var children = itemTokens?.Select(CreateChild).Where(x => x != null).ToList();
            childViewModels = children?.OfType<TimeComponentViewModel>().ToList();
            childList.ItemsSource = children;

            if (selectedComponent != TimeComponentId.None)
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    var firstFocusableInCorrectComponent = UiUtils
                        .FindChildren<FrameworkElement>(childList)
                        .Where(e => e.Focusable)  // shows keyboard focus rectangle and allow key focus
                        .FirstOrDefault(e => (e.DataContext as TimeComponentViewModel)?.Token?.Component == selectedComponent);

                    if (firstFocusableInCorrectComponent != null)
                    {
                        Keyboard.Focus(firstFocusableInCorrectComponent);
                    }
                }), DispatcherPriority.Loaded);
            }
        }

        /// <summary>
        /// Maps a token to a child item: a literal becomes its string, and a DateTime or TimeSpan
        /// field becomes a view model bound to Value through a getter and a setter. Any other token
        /// is dropped.
        /// </summary>
        private object CreateChild(ITimeFormatToken token)
        {
            if (token is TimeFormatLiteral literal)
            {
                return literal.Value;
            }

            if (token is TimeFormatToken<DateTime> dateTimeToken)
            {
                return new TimeComponentViewModelImp<DateTime>(dateTimeToken,
                    () =>
                    {
                        // The getter shows UTC values in TimeZone when one is set, matching the
                        // calendar and copy paths.
                        var currentTime = (DateTime)Value;
                        return currentTime.Kind == DateTimeKind.Utc && TimeZone != null
                            ? TimeZoneInfo.ConvertTimeFromUtc(currentTime.ToUniversalTime(), TimeZone)
                            : currentTime;
                    },
                    t =>
                    {
                        // The edited value is clamped first. It is then stored back as UTC if the
                        // current Value is UTC and a zone is set, inside the internal-change flag
                        // so all children and the calendar refresh.
                        DateTime newValue = (DateTime)CoerceValue(t);
                        Action updateValueAction = () => Value = newValue;

                        if (Value is DateTime originalValue && originalValue.Kind == DateTimeKind.Utc && TimeZone != null)
                        {
                            updateValueAction = () => Value = TimeZoneInfo.ConvertTimeToUtc(newValue, TimeZone);
                        }

                        lock (internalValueChangeSync)
                        {
                            isValueChangedInternally = true;
                            updateValueAction();
                            isValueChangedInternally = false;
                        }
                    });
            }

            if (token is TimeFormatToken<TimeSpan> timeSpanToken)
            {
                // TimeSpan edits are clamped and stored directly, without the internal-change
                // flag, so UpdateValue skips refreshing the selected component.
                return new TimeComponentViewModelImp<TimeSpan>(timeSpanToken, () => (TimeSpan)Value, t => Value = CoerceValue(t));
            }

            return null;
        }

        /// <summary>
        /// True only for a TimeSpan with a zero day count, such as 05:30:00 but not 1.05:30:00. A
        /// negative span under one day also has Days 0.
        /// </summary>
        private bool ShallHideTimeSpanDays(object value)
        {
            return value is TimeSpan && ((TimeSpan)value).Days == 0;
        }

        /// <summary>
        /// Chooses templates from the enclosing TimeEditor: view models get ComponentEditorTemplate
        /// and strings get PassiveTextTemplate. Anything else, or a container outside an editor,
        /// falls back to the base selector.
        /// </summary>
        private class ChildItemTemplateSelector : DataTemplateSelector
        {
            public override DataTemplate SelectTemplate(object item, DependencyObject container)
            {
                var timeEditor = container?.FindParent<TimeEditor>();
                if (timeEditor != null)
                {
                    if (item is TimeComponentViewModel)
                    {
                        return timeEditor.ComponentEditorTemplate;
                    }

                    if (item is string)
                    {
                        return timeEditor.PassiveTextTemplate;
                    }
                }

                return base.SelectTemplate(item, container);
            }
        }
    }
}
