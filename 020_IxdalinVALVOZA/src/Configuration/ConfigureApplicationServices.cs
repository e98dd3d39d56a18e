using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json.Converters;

namespace Ixdalin.VALVOZA.Configuration
{
	/// <summary>
	/// Configuration of Application services
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal static class ConfigureApplicationServices
	{
		/// <summary>
		/// Adds services to the builder
		/// </summary>
		/// <returns></returns>
		internal static WebApplicationBuilder AddApplicationServices(this WebApplicationBuilder appBuilder)
		{
			appBuilder.Services
				// The nullable annotations are for the compiler only: model binding does not require a
				// non-nullable reference property or parameter (a create request's ACEPersonID, a first
				// page's cursor), which the validators expect to be null.
				.AddControllersWithViews(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
				.AddNewtonsoftJson(options =>
				{
					// Object cycles are cut off instead of throwing during serialization, so
					// cyclic members are left out of the JSON.
					options.SerializerSettings.ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore;
					// Enums are written as their names rather than numbers, so renaming an enum
					// member changes the API output.
					options.SerializerSettings.Converters.Add(new StringEnumConverter());
				});

			return appBuilder;
		}
	}
}
