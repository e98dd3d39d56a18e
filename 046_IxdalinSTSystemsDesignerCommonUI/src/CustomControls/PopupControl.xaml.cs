/*
 * Shows a VisualBrush copy of another element as the popup's background, cropped by a shift
 * margin. Setting Visual hooks that element's SizeChanged and computes a viewbox. Changing the
 * shift forces recomputation, and resizing the element recomputes it again. The brush itself is
 * only created when the control becomes visible, using the last computed viewbox, and is dropped
 * when the control is hidden.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.CustomControls
{
	/// <summary>
	/// Interaction logic for PopupControl.xaml
	/// </summary>
	public partial class PopupControl
	{
		public static readonly DependencyProperty VisualBackgroundProperty =
		DependencyProperty.Register("VisualBackground",
			typeof(VisualBrush),
			typeof(PopupControl),
			new PropertyMetadata(null, VisualBackgroundChanged),
			null);



		/// <summary>
		/// VisualBackground
		/// </summary>
		public VisualBrush VisualBackground
		{
			get { return (VisualBrush)GetValue(VisualBackgroundProperty); }
			set { SetValue(VisualBackgroundProperty, value); }
		}

		public static readonly DependencyProperty VisualProperty =
		DependencyProperty.Register("Visual",
			typeof(Visual),
			typeof(PopupControl),
			new PropertyMetadata(null, VisualChanged),
			null);



		/// <summary>
		/// Visual
		/// </summary>
		public Visual Visual
		{
			get { return (Visual)GetValue(VisualProperty); }
			set { SetValue(VisualProperty, value); }
		}

		public static readonly DependencyProperty VisualBackgroundShiftProperty = DependencyProperty.Register(
			"VisualBackgroundShift",
			typeof(Thickness),
			typeof(PopupControl),
			new PropertyMetadata(new Thickness(0, 0, 0, 0), VisualBackgroundShiftChanged),
			null);

		public Thickness VisualBackgroundShift
		{
			get
			{
				return (Thickness)GetValue(VisualBackgroundShiftProperty);
			}
			set
			{
				SetValue(VisualBackgroundShiftProperty, value);
			}
		}

		private static void VisualBackgroundShiftChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			if (sender is PopupControl ctrl)
			{
				ctrl.Update(true);
			}
		}


		private static void VisualBackgroundChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{

		}

		private static void VisualChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			if (sender is PopupControl ctrl)
			{
				ctrl.Update(false);
			}
		}

		private FrameworkElement _currentVisualElement;

		/// <summary>
		/// Kept separately from the brush because the brush may not exist yet when the viewbox is
		/// computed.
		/// </summary>
		private Rect _viewBox;

		private void Update(bool forced)
		{
			// Update(false) from a new Visual skips work when the element is unchanged. A shift
			// change passes true because the viewbox depends on the shift even for the same
			// element. A Visual that is not a FrameworkElement is ignored.
			if (Visual is FrameworkElement visualElement && (visualElement != _currentVisualElement || forced))
			{
				self.ReplaceCurrentVisualElement(visualElement);
				self.AdjustVisualBrushViewPort(visualElement);
			}
		}

		private void ReplaceCurrentVisualElement(FrameworkElement element)
		{
			// Unhooking the previous element first keeps only one element feeding size changes
			// into this control.
			if (_currentVisualElement != null)
			{
				_currentVisualElement.SizeChanged -= OnVisualElementSizeChanged;
			}

			_currentVisualElement = element;
			if (_currentVisualElement != null)
			{
				_currentVisualElement.SizeChanged += OnVisualElementSizeChanged;
			}
		}

		private void OnVisualElementSizeChanged(object sender, SizeChangedEventArgs e)
		{
			AdjustVisualBrushViewPort(sender as FrameworkElement);
		}

		private void AdjustVisualBrushViewPort(FrameworkElement element)
		{
			if (element != null)
			{
				Thickness visualBackgroundShift = VisualBackgroundShift;
				// Example: a 200 by 100 element with shift 10 left and right and 5 top and bottom
				// gives width 180, height 90 and viewbox (10, 5, 180, 90).
				double width = element.ActualWidth - (visualBackgroundShift.Left + visualBackgroundShift.Right);
				double height = element.ActualHeight - (visualBackgroundShift.Top + visualBackgroundShift.Bottom);

				// When the shift consumes the whole size, the previous viewbox is kept.
				if (width > 0 && height > 0)
				{
					_viewBox = new Rect(visualBackgroundShift.Left, visualBackgroundShift.Top, width, height);
					if (VisualBackground != null)
					{
						VisualBackground.Viewbox = _viewBox;
					}
				}
			}
		}

		public PopupControl()
		{
			InitializeComponent();
			IsVisibleChanged += PopupControl_IsVisibleChanged;
		}

		private void PopupControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (IsVisible)
			{
				VisualBackground = new VisualBrush(_currentVisualElement)
				{
					Stretch = Stretch.None,
					ViewboxUnits = BrushMappingMode.Absolute,
					Viewbox = _viewBox
				};
			}
			else
			{
				if (VisualBackground != null)
				{
					// Clearing the brush's Visual before dropping it removes the brush's reference
					// to the element.
					VisualBackground.Visual = null;
					VisualBackground = null;
				}
			}
		}
	}
}
