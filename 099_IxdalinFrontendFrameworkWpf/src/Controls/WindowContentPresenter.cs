/*
 * Hosts content that is shown in a separate window instead of in the layout: the presenter
 * measures to zero size and keeps Child only as a logical child. Setting IsOpen to true builds a
 * StyleableWindow around Child, wrapping it in a WindowContent with buttons when MainButtonCommand
 * is set. It makes the process main window the owner and shows the window. Setting IsOpen to false
 * closes that window. Whenever the window closes, IsOpen is reset to false, which flows back
 * through a two-way binding, and unloading the presenter closes an open window. The window field
 * ties these paths together and is null whenever no window exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using Ixdalin.Win32;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    [ContentProperty("Child")]
    public class WindowContentPresenter : FrameworkElement, IAddChild
    {
        public static readonly DependencyProperty ChildProperty =
            DependencyProperty.Register(
                nameof(Child), typeof(UIElement), typeof(WindowContentPresenter),
                new FrameworkPropertyMetadata(null, OnChildChanged));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register(nameof(Title), typeof(string), typeof(WindowContentPresenter), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty MainButtonCommandProperty =
            DependencyProperty.Register(nameof(MainButtonCommand), typeof(ICommand), typeof(WindowContentPresenter), new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty AdditionalButtonCommandProperty =
            DependencyProperty.Register(nameof(AdditionalButtonCommand), typeof(ICommand), typeof(WindowContentPresenter), new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty MainButtonTextProperty =
            DependencyProperty.Register(nameof(MainButtonText), typeof(string), typeof(WindowContentPresenter), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty AdditionalButtonTextProperty =
            DependencyProperty.Register(nameof(AdditionalButtonText), typeof(string), typeof(WindowContentPresenter), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty MainButtonIsDefaultProperty =
            DependencyProperty.Register(nameof(MainButtonIsDefault), typeof(bool), typeof(WindowContentPresenter), new PropertyMetadata(true));

        public static readonly DependencyProperty AdditionalButtonIsCancelProperty =
            DependencyProperty.Register(nameof(AdditionalButtonIsCancel), typeof(bool), typeof(WindowContentPresenter), new PropertyMetadata(true));

        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(WindowContentPresenter), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        /// <summary>
        /// Only consulted for modal windows. True queues ShowDialog on the dispatcher, and false
        /// blocks in CreateAndShowWindow until the dialog closes.
        /// </summary>
        public bool IsShowAsync { get; set; } = true;
        public SizeToContent SizeToContent { get; set; } = SizeToContent.WidthAndHeight;
        /// <summary>
        /// NaN leaves the window's Width or Height untouched.
        /// </summary>
        public double WindowWidth { get; set; } = double.NaN;
        public double WindowHeight { get; set; } = double.NaN;

        /// <summary>
        /// Loads the shared Common.xaml resources, which GetWindowResources later merges into each
        /// window.
        /// </summary>
        public WindowContentPresenter()
        {
            // This is a temporary solution and should live separately.
            Resources = new ResourceDictionary { Source = new Uri("/Ixdalin.Frontend.Framework.Wpf;component/Themes/Common.xaml", UriKind.Relative) };
        }

        [Bindable(true)]
        public UIElement Child
        {
            get => (UIElement)GetValue(ChildProperty);
            set => SetValue(ChildProperty, value);
        }

        [Bindable(true)]
        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        [Bindable(true)]
        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        [Bindable(true)]
        public ICommand MainButtonCommand
        {
            get => (ICommand)GetValue(MainButtonCommandProperty);
            set => SetValue(MainButtonCommandProperty, value);
        }

        [Bindable(true)]
        public ICommand AdditionalButtonCommand
        {
            get => (ICommand)GetValue(AdditionalButtonCommandProperty);
            set => SetValue(AdditionalButtonCommandProperty, value);
        }

        [Bindable(true)]
        public string MainButtonText
        {
            get => (string)GetValue(MainButtonTextProperty);
            set => SetValue(MainButtonTextProperty, value);
        }

        [Bindable(true)]
        public string AdditionalButtonText
        {
            get => (string)GetValue(AdditionalButtonTextProperty);
            set => SetValue(AdditionalButtonTextProperty, value);
        }

        [Bindable(true)]
        public bool MainButtonIsDefault
        {
            get => (bool)GetValue(MainButtonIsDefaultProperty);
            set => SetValue(MainButtonIsDefaultProperty, value);
        }

        [Bindable(true)]
        public bool AdditionalButtonIsCancel
        {
            get => (bool)GetValue(AdditionalButtonIsCancelProperty);
            set => SetValue(AdditionalButtonIsCancelProperty, value);
        }

        /// <summary>
        /// These plain CLR settings are read once in CreateAndShowWindow, so changing them affects
        /// only the next window. WindowMinWidth and WindowMinHeight default to 0, not NaN, so they
        /// are always applied.
        /// </summary>
        public bool IsModal { get; set; }
        public ResizeMode ResizeMode { get; set; }
        public double WindowMinWidth { get; set; }
        public double WindowMinHeight { get; set; }
        public bool Topmost { get; set; }
        /// <summary>
        /// Called with the configured window before its owner and startup location are set and
        /// before it is shown.
        /// </summary>
        public Action<Window> WindowProvisor { get; set; }

        public void AddChild(object value)
        {
            // A value that is not a UIElement sets Child to null.
            Child = value as UIElement;
        }

        public void AddText(string text)
        {
            Child = new TextBlock { Text = text };
        }

        /// <summary>
        /// Reports zero size, so the presenter takes no room where it is declared; the content is
        /// measured in its own window.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            return new Size();
        }

        private static void OnChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var presenter = (WindowContentPresenter)d;

            var oldContent = (UIElement)e.OldValue;
            var newContent = (UIElement)e.NewValue;

            // While the window is showing, the new child replaces the old one in place. If the
            // window content is a WindowContent wrapping the old child, the child is swapped
            // inside the wrapper and the buttons are kept; otherwise the child becomes the whole
            // window content. With no visible window only the logical tree changes, and the next
            // opening picks up Child.
            if (presenter.window?.IsVisible == true)
            {
                if (presenter.window.Content is WindowContent wrapper && wrapper.Content == oldContent)
                    wrapper.Content = newContent;
                else
                    presenter.window.Content = newContent;
            }

            presenter.RemoveLogicalChild(oldContent);
            presenter.AddLogicalChild(newContent);
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var presenter = (WindowContentPresenter)d;

            // Comparing the requested state with the actual visibility makes repeated assignments
            // harmless. It also stops the reset from OnWindowClosed from closing again: during
            // Closed the window is no longer visible, so false equals false and nothing happens.
            var windowIsVisible = presenter.IsWindowVisible();

            var isOpen = (bool)e.NewValue;

            if (isOpen == windowIsVisible)
                return;

            if (isOpen)
            {
                presenter.CreateAndShowWindow();
                // Subscribed on every opening and unsubscribed in OnWindowClosed, so unloading
                // closes only a window that is open.
                presenter.Unloaded += PresenterUnloaded;
            }
            else
            {
                presenter.CloseWindow();
            }
        }

        private void CreateAndShowWindow()
        {
            // Buttons appear only when MainButtonCommand is set. The button values and the
            // DataContext are copied now, not bound, so later changes do not reach this window.
            UIElement content = MainButtonCommand == null
                ? Child
                : new WindowContent
                {
                    MainButtonCommand = MainButtonCommand,
                    MainButtonText = MainButtonText,
                    AdditionalButtonCommand = AdditionalButtonCommand,
                    AdditionalButtonText = AdditionalButtonText,
                    MainButtonIsDefault = MainButtonIsDefault,
                    AdditionalButtonIsCancel = AdditionalButtonIsCancel,
                    Content = Child
                };

            var window = new StyleableWindow
            {
                ShowInTaskbar = false,
                Title = Title,
                Content = content,
                DataContext = DataContext,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ResizeMode = ResizeMode,
                Resources = GetWindowResources(),
                IsMinimizeEnabled = false,
                Topmost = Topmost
            };

            window.SizeToContent = SizeToContent;
            if (!double.IsNaN(WindowWidth))
                window.Width = WindowWidth;

            if (!double.IsNaN(WindowHeight)) 
                window.Height = WindowHeight;
            if (!double.IsNaN(WindowMinWidth))
                window.MinWidth = WindowMinWidth;
            if (!double.IsNaN(WindowMinHeight))
                window.MinHeight = WindowMinHeight;

            // Lets SystemCommands.CloseWindowCommand, raised from inside the window, close it.
            window.CommandBindings.Add(
                new CommandBinding(
                    SystemCommands.CloseWindowCommand,
                    (sender, args) => { SystemCommands.CloseWindow(window); }));

            // Closed resets IsOpen and clears the window field through OnWindowClosed.
            window.Closed += (s, e) => OnWindowClosed(this);

            // With automatic sizing in both directions, layout changes in the content re-measure
            // the window so that it keeps fitting them.
            if (SizeToContent == SizeToContent.WidthAndHeight)
                content.LayoutUpdated += OnWindowContentLayoutUpdated;

            window.ContentRendered += OnWindowContentRendered;

            this.window = window;

            WindowProvisor?.Invoke(this.window);

            // The owner is set through the native handle of the process main window, and the
            // startup location is then recomputed. It becomes CenterOwner when that window is in
            // the normal state, and CenterScreen when it is minimized, maximized or its placement
            // cannot be read.
            var helper = new WindowInteropHelper(this.window);
            IntPtr mainWindow = Process.GetCurrentProcess().MainWindowHandle;
            helper.Owner = mainWindow;
            this.window.WindowStartupLocation = IsWindowInNormalState(mainWindow)
                ? WindowStartupLocation.CenterOwner
                : WindowStartupLocation.CenterScreen;
                
            if (!IsModal)
            {
                window.Show();
            }
            else if (IsShowAsync)
            {
                // Queued so that OnIsOpenChanged returns before the modal loop starts.
                Dispatcher.InvokeAsync(() => window.ShowDialog());
            }
            else
            {
                // Blocks until the dialog closes, by which time Closed has already reset IsOpen
                // and the window field.
                window.ShowDialog();
            }
        }

        private void OnWindowContentLayoutUpdated(object sender, EventArgs e)
        {
            // The flag guards against re-entry while the measure invalidation runs, and a null
            // window means the window has already closed.
            if (isLayoutUpdatedHandling || window == null)
                return;

            isLayoutUpdatedHandling = true;
            window.InvalidateMeasure();
            isLayoutUpdatedHandling = false;
        }

        /// <summary>
        /// Once the window first renders, focus moves to its first focusable element.
        /// </summary>
        private static void OnWindowContentRendered(object sender, EventArgs e)
        {
            (sender as Window)?.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        private ResourceDictionary GetWindowResources()
        {
            // The window's dictionary merges the presenter's own Resources with the
            // presenter-specific resource file, so the window resolves both.
            return new ResourceDictionary()
            {
                MergedDictionaries =
                {
                    Resources,
                    new ResourceDictionary
                    {
                        // This Uri has to be kept in sync with the Uri in Themes\Common.xaml
                        Source = new Uri("/Ixdalin.Frontend.Framework.Wpf;component/Controls/WindowContentPresenterResources.xaml", UriKind.Relative)
                    }
                }
            };
        }

        private static bool IsWindowInNormalState(IntPtr windowHandle)
        {
            var currentPlacement = new WINDOWPLACEMENT();
            // GetWindowPlacement requires Length to hold the structure size. A zero return means
            // the call failed, which is treated as not normal.
            currentPlacement.Length = Marshal.SizeOf(currentPlacement);

            if (User.GetWindowPlacement(windowHandle, ref currentPlacement) == 0)
                return false;

            return currentPlacement.showCmd == NativeWindowShowCommands.Normal;
        }

        private static void OnWindowClosed(WindowContentPresenter presenter)
        {
            // IsOpen is reset while the field still points at the closed, invisible window, so
            // OnIsOpenChanged takes no action. The field is cleared afterwards, so a later opening
            // creates a new window.
            presenter.IsOpen = false;
            presenter.Unloaded -= PresenterUnloaded;
            presenter.window = null;
        }

        private void CloseWindow()
        {
            // Close raises Closed, which runs OnWindowClosed.
            window?.Close();
        }

        private bool IsWindowVisible()
        {
            return window != null && window.IsVisible;
        }

        private static void PresenterUnloaded(object sender, RoutedEventArgs e)
        {
            var presenter = (WindowContentPresenter)sender;

            // Only a visible window is closed when the presenter leaves the tree.
            if (presenter.IsWindowVisible())
                presenter.CloseWindow();
        }

        public void InitIsOpenBinding(params string[] propertyPathParts)
        {
            // Joins the parts into a dotted path, so ("Dialog", "IsOpen") becomes Dialog.IsOpen.
            // The path is resolved against the DataContext held at call time, not against later
            // DataContext changes. Two-way mode with the PropertyChanged trigger pushes each
            // IsOpen change, including the reset on close, straight to the source.
            var isOpenBinding = new Binding(string.Join(".", propertyPathParts))
            {
                Source = DataContext,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };

            BindingOperations.SetBinding(this, IsOpenProperty, isOpenBinding);
        }

        private Window window;

        /// <summary>
        /// Re-entrancy flag for OnWindowContentLayoutUpdated.
        /// </summary>
        private bool isLayoutUpdatedHandling;
    }
}
