/*
 * Shows one content object at a time and transitions between contents inside the templated
 * PART_Container items control. Whenever Content changes, each old item that has a generated
 * container is made inert and handed to FadeControlHelper with a callback that removes it from
 * Items; items without a container are removed at once. The new content, if not null, is then
 * appended. Nothing happens until a template is applied, and OnApplyTemplate then pushes the
 * current Content. changeCounter is reset on each template application and decides whether
 * FadeDecorator's fade-in flag is set, so the first content shows without fade-in unless
 * InitialTransitionEnabled is true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Ixdalin.Frontend.Framework.Wpf.Controls
{
    [TemplatePart(Name = ContainerPartName, Type = typeof(ItemsControl))]
    [ContentProperty(nameof(Content))]
    public class TransitionPanel : Control
    {
        internal const string ContainerPartName = "PART_Container";

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            nameof(Content), typeof(object), typeof(TransitionPanel), new PropertyMetadata(default(object), ContentChanged));

        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register(
            nameof(ContentTemplate), typeof(DataTemplate), typeof(TransitionPanel), new PropertyMetadata(default(DataTemplate)));

        public static readonly DependencyProperty DurationProperty = DependencyProperty.Register(
            nameof(Duration), typeof(Duration), typeof(TransitionPanel), new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(500))));

        public static readonly DependencyProperty MoveVectorProperty = DependencyProperty.Register(
            nameof(MoveVector), typeof(Vector), typeof(TransitionPanel), new PropertyMetadata(new Vector(100, 0)));

        public static readonly DependencyProperty MoveEasingFunctionProperty = DependencyProperty.Register(
            nameof(MoveEasingFunction), typeof(IEasingFunction), typeof(TransitionPanel), new PropertyMetadata(default(IEasingFunction)));

        public static readonly DependencyProperty InitialTransitionEnabledProperty = DependencyProperty.Register(
            nameof(InitialTransitionEnabled), typeof(bool), typeof(TransitionPanel), new PropertyMetadata(default(bool)));

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public Duration Duration
        {
            get => (Duration)GetValue(DurationProperty);
            set => SetValue(DurationProperty, value);
        }

        public Vector MoveVector
        {
            get => (Vector)GetValue(MoveVectorProperty);
            set => SetValue(MoveVectorProperty, value);
        }

        public IEasingFunction MoveEasingFunction
        {
            get => (IEasingFunction)GetValue(MoveEasingFunctionProperty);
            set => SetValue(MoveEasingFunctionProperty, value);
        }

        public bool InitialTransitionEnabled
        {
            get => (bool)GetValue(InitialTransitionEnabledProperty);
            set => SetValue(InitialTransitionEnabledProperty, value);
        }

        static TransitionPanel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TransitionPanel),
                new FrameworkPropertyMetadata(typeof(TransitionPanel)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            changeCounter = 0;
            // Throws InvalidOperationException when the template lacks PART_Container or when that
            // part is not an ItemsControl.
            container = GetTemplateChild(ContainerPartName) as ItemsControl ??
                        throw new InvalidOperationException(
                            $"Template part not found or wrong type: {ContainerPartName}");

            ApplyContent(Content);
        }

        private static void ContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TransitionPanel)d).ApplyContent(e.NewValue);
        }

        private void ApplyContent(object newContent)
        {
            if (container == null)
                return;

            // Items is copied to an array first because the Remove calls, made here and in later
            // fade callbacks, change the collection.
            foreach (object item in container.Items.OfType<object>().ToArray())
            {
                var element = (FrameworkElement)container.ItemContainerGenerator.ContainerFromItem(item);
                // An item without a generated container has nothing visible to fade, so it is
                // dropped immediately.
                if (element == null)
                {
                    container.Items.Remove(item);
                    continue;
                }
                // Outgoing content stops taking clicks and focus while it fades, so only the
                // incoming content can be used.
                element.IsHitTestVisible = false;
                element.Focusable = false;

                FadeControlHelper.FadeOutAndRemove(
                    element,
                    () => { container.Items.Remove(item); });
            }

            if (newContent != null)
            {
                // changeCounter++ > 0 is false only for the first content after a template
                // application. With InitialTransitionEnabled false, the first call sees 0 and sets
                // false, and the second call sees 1 and sets true. The flag is set on the panel
                // itself before the item is added.
                SetValue(FadeDecorator.FadeInEffectEnabledProperty,
                    InitialTransitionEnabled || changeCounter++ > 0);
                container.Items.Add(newContent);
            }
        }

        /// <summary>
        /// Null until OnApplyTemplate runs, which makes ApplyContent a no-op before then.
        /// </summary>
        private ItemsControl container;

        /// <summary>
        /// Counts the non-null contents added since the last template application.
        /// </summary>
        private int changeCounter;
    }
}
