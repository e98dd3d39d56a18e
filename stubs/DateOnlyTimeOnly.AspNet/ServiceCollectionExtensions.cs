// Stand-in for DateOnlyTimeOnly.AspNet (not served): the one call made, handing on to the DateOnly and
// TimeOnly string converters of the .NET base library, so that both bind from "2024-01-31" / "13:45" strings.
using System;
using System.ComponentModel;
using Microsoft.Extensions.DependencyInjection;

namespace DateOnlyTimeOnly.AspNet
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddDateOnlyTimeOnlyStringConverters(this IServiceCollection services)
        {
            TypeDescriptor.AddAttributes(typeof(DateOnly), new TypeConverterAttribute(typeof(DateOnlyConverter)));
            TypeDescriptor.AddAttributes(typeof(TimeOnly), new TypeConverterAttribute(typeof(TimeOnlyConverter)));

            return services;
        }
    }
}
