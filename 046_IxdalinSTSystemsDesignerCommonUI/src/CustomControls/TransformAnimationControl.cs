/*
 * Content control that, on each content change, shows the new content in one template presenter
 * and the old content in another, then runs a storyboard sliding them horizontally, alternating
 * direction each time. Completion clears the old presenter. The template must contain presenters
 * named NewPresenter and OldPresenter. Their RenderTransform must be a TransformGroup with a
 * ScaleTransform at index 0 and a TranslateTransform at index 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Ixdalin.ST.SystemsDesigner.Common.UI.CustomControls
{
    /// <summary>
    /// A content control with animation on the content.
    /// </summary>
    public class TransformAnimationControl : ContentControl
    {
		private const string NewPresenterName = "NewPresenter";
		private const string OldPresenterName = "OldPresenter";
		private const double ScaleFactor = 1.0;
		/// <summary>
		/// With a zero duration the storyboard completes immediately, and a scale factor of 1 makes
		/// the scale animations run from 1 to 1.
		/// </summary>
		private const int AnimationDuration = 0;

		private ContentPresenter _newPresenter;
		private ContentPresenter _oldPresenter;



		/// <inheritdoc/>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			_newPresenter = GetTemplateChild(NewPresenterName) as ContentPresenter;
			_oldPresenter = GetTemplateChild(OldPresenterName) as ContentPresenter;
			_newPresenter.ContentTemplate = ContentTemplate;
			_newPresenter.Content = Content;
		}



		/// <inheritdoc/>
		protected override void OnContentChanged(object oldContent, object newContent)
		{
			base.OnContentChanged(oldContent, newContent);
			// Content set before the template is applied is handled by OnApplyTemplate instead.
			if (_newPresenter != null && _oldPresenter != null)
			{
				_newPresenter.Content = newContent;
				_oldPresenter.Content = oldContent;
				var storyboard = GetStoryboard();
				storyboard.Completed += (s, e) => StoryboardCompleted(storyboard);
				// Passing the template lets the animations' target names resolve inside the
				// template's name scope.
				storyboard.Begin(this, Template);
				_forward = !_forward;
			}
		}

		private bool _forward = true;

		private void StoryboardCompleted(Storyboard story)
		{
			story.Stop();
			_oldPresenter.Content = null;
		}

        private Storyboard GetStoryboard()
        {
			var sb = new Storyboard();
			// Forward: the new content enters from the right edge while the old leaves to the
			// left; backward mirrors this.
			if (_forward)
			{
				AddAnimation(sb, NewPresenterName, "[1].(TranslateTransform.X)", ActualWidth, 0);
				AddAnimation(sb, OldPresenterName, "[1].(TranslateTransform.X)", 0, -ActualWidth);
				AddAnimation(sb, OldPresenterName, "[0].(ScaleTransform.CenterX)", ActualWidth, ActualWidth);
			}
			else
			{
				AddAnimation(sb, NewPresenterName, "[1].(TranslateTransform.X)", -ActualWidth, 0);
				AddAnimation(sb, NewPresenterName, "[0].(ScaleTransform.CenterX)", ActualWidth, ActualWidth);
				AddAnimation(sb, OldPresenterName, "[1].(TranslateTransform.X)", 0, ActualWidth);
			}

			AddAnimation(sb, NewPresenterName, "[0].(ScaleTransform.ScaleX)", ScaleFactor, 1);
			AddAnimation(sb, OldPresenterName, "[0].(ScaleTransform.ScaleX)", ScaleFactor, 1);
			return sb;
		}

        private void AddAnimation(Storyboard sb, string target, string property, double from, double to)
        {
	        // FillBehavior.Stop returns each animated transform to its base value once the
	        // storyboard ends, so presenters do not stay shifted.
	        var doubleAnimation = new DoubleAnimation
	        {
		        From = from,
		        To = to,
		        Duration = TimeSpan.FromMilliseconds(AnimationDuration),
		        EasingFunction = new QuadraticEase
		        {
			        EasingMode = EasingMode.EaseInOut,
		        },
		        FillBehavior = FillBehavior.Stop,
	        };
	        Storyboard.SetTargetName(doubleAnimation, target);
	        Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath($"RenderTransform.(TransformGroup.Children){property}"));
			sb.Children.Add(doubleAnimation);
        }
    }
}
