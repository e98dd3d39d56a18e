/*
 * Shows a view model in a new StyleableWindow, as a dialog or a modeless window, and reports how
 * it was closed. The constructor builds the window with fixed defaults. Start fills in the content
 * and shows the window. Closing it, by Close or by the user, notifies the closed subscribers.
 */
using System;
using System.Linq;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.ViewServices
{
    internal class WindowViewSession<T> : ViewSessionBase<T>
    {
        private readonly ShowViewParameters parameters;
        private readonly IViewService viewService;
        private readonly Window window;
        /// <summary>
        /// Stays unset when the user closes the window directly, so OnWindowClosed then falls back
        /// to DialogResult.
        /// </summary>
        private ViewReturnCode viewReturnCode;

        public WindowViewSession(T viewModel, ShowViewParameters parameters, IViewService viewService)
            : base(viewModel)
        {
            this.parameters = parameters;
            this.viewService = viewService;

            // Owner comes from the originator's session. It stays null without an originator, or
            // when that session provides no window.
            this.window = new StyleableWindow
            {
                DataContext = viewModel,
                ShowInTaskbar = false,
                IsMinimizeEnabled = false,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = GetOriginatorWindow(parameters?.Originator)
            };

            this.parameters.Resources?.ToList().ForEach(this.window.Resources.MergedDictionaries.Add);
            this.window.Closed += OnWindowClosed;
        }

        public override void Start()
        {
            InitializeWindow();
            // Only NewWindow is modeless. NewDialog and every fallback case use ShowDialog, which
            // blocks until the window closes.
            if (parameters?.DestinationAreaId == AreaId.NewWindow)
            {
                window.Show();
            }
            else
            {
                window.ShowDialog();
            }
        }

        public override void Close(ViewReturnCode returnCode)
        {
            viewReturnCode = returnCode;
            window.Close();
        }

        public override Window GetWindow()
        {
            return window;
        }

        private void InitializeWindow()
        {
            window.DataContext = ViewModel;
            // Setting ViewService on the window lets ViewServiceSupport find it from any element
            // of the content through inheritance.
            ViewServiceSupport.SetViewService(window, viewService);
            // A created view gets no DataContext of its own and inherits the view model from the
            // window.
            window.Content = parameters.ViewType != null ? Activator.CreateInstance(parameters.ViewType) : ViewModel;
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            NotifyOnClosedSubscribers(viewReturnCode ?? GetDefaultReturnCode());
        }

        private ViewReturnCode GetDefaultReturnCode()
        {
            // A view that sets DialogResult = false closes the dialog and reports Cancel. Closing
            // from the title bar leaves it null and reports Close.
            switch (window.DialogResult)
            {
                case null:
                    return ViewReturnCode.Close;
                case false:
                    return ViewReturnCode.Cancel;
                case true:
                    break;
            }

            return ViewReturnCode.Ok;
        }

        private Window GetOriginatorWindow(object originator)
        {
            if (originator == null)
            {
                return null;
            }

            var viewSession = viewService.TryFindSession(originator);
            return (viewSession as IWindowProvider)?.GetWindow();
        }
    }
}
