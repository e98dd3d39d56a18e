/*
 * Holds a dependency property, a target control type and a resource key, plus an Autofac extension
 * that registers such a holder as a component. The registration lambda captures the three
 * arguments, so every instance the container builds carries the same values; the returned builder
 * lets the caller set lifetime or services.
 */
using System;
using Autofac;
using Autofac.Builder;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    public class DefaultStyleRegistrator
    {
        public DefaultStyleRegistrator(System.Windows.DependencyProperty property, Type targetControlType, string resourceKey)
        {
            Property = property;
            TargetControlType = targetControlType;
            ResourceKey = resourceKey;
        }

        public System.Windows.DependencyProperty Property { get; private set; }
        public Type TargetControlType { get; private set; }
        public string ResourceKey { get; private set; }
    }

    public static class DefaultStyleRegistratorExtension
    {
        public static IRegistrationBuilder<DefaultStyleRegistrator, SimpleActivatorData, SingleRegistrationStyle> RegisterDefaultStyle(
            this ContainerBuilder builder,
            System.Windows.DependencyProperty property,
            Type targetControlType,
            string resourceKey)
        {
            return builder.Register(c => new DefaultStyleRegistrator(property, targetControlType, resourceKey));
        }
    }
}
