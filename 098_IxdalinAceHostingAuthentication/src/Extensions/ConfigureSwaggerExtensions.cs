/*
 * Registers Swagger generation, optional API versioning and identity-provider settings, then
 * serves the Swagger JSON and UI when the request pipeline is built. Both ConfigureCustomSwagger
 * overloads build and validate one CustomSwaggerOptions instance through ConfigureOptions and hand
 * it to ConfigureSwagerInstance, which registers it as a singleton. UseCustomSwagger resolves that
 * singleton, so one of the ConfigureCustomSwagger overloads must have run on the same container
 * first, or GetRequiredService throws. When EnableVersioning is set, the registration side adds
 * the API explorer that supplies IApiVersionDescriptionProvider, and the UI side reads it to list
 * one endpoint per version group.
 */
using Asp.Versioning;
using Asp.Versioning.ApiExplorer;
using Ixdalin.Ace.Hosting.Authentication.Configuration;
using Ixdalin.Ace.Hosting.Authentication.Swagger.Options;
using Ixdalin.Ace.Hosting.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DateOnlyTimeOnly.AspNet;
using Swashbuckle.AspNetCore.Newtonsoft;

namespace Ixdalin.Ace.Hosting.Authentication.Extensions
{
    public static class ConfigureSwaggerExtensions
    {
        /// <summary>
        /// Initializes swagger and adds endpoint definitions.
        /// </summary>
        public static WebApplicationBuilder ConfigureCustomSwagger(this WebApplicationBuilder builder, Action<CustomSwaggerOptions> configure)
        {
            ArgumentNullException.ThrowIfNull(builder);
            ArgumentNullException.ThrowIfNull(configure);

            // Options are built and validated eagerly, so an empty ScopeName, Name, ClientName or
            // section name, or a zero flow value, throws during builder setup rather than at the
            // first request.
            CustomSwaggerOptions customOptions = ConfigureOptions(configure);

            ConfigureSwagerInstance(builder.Services, builder.Configuration, customOptions);

            return builder;
        }

        /// <summary>
        /// Initializes swagger and adds endpoint definitions.
        /// </summary>
        public static IHostBuilder ConfigureCustomSwagger(this IHostBuilder builder, Action<CustomSwaggerOptions> configure)
        {
            ArgumentNullException.ThrowIfNull(builder);
            ArgumentNullException.ThrowIfNull(configure);

            // The options are built once, outside the callback, and the lambda captures that
            // single instance, so every ConfigureServices pass registers the same object.
            var customOptions = ConfigureOptions(configure);

            builder.ConfigureServices((context, services) =>
            {
                ConfigureSwagerInstance(services, context.Configuration, customOptions);
            });

            return builder;
        }

        public static IApplicationBuilder UseCustomSwagger(this IApplicationBuilder app)
        {
            var customOptions = app.ApplicationServices.GetRequiredService<CustomSwaggerOptions>();

            var env = app.ApplicationServices.GetRequiredService<IHostEnvironment>();

            // EnableSwaggerUI defaults to true. Setting it false hides Swagger only outside the
            // Development environment, because IsDevelopment alone also turns it on.
            if (customOptions.EnableSwaggerUI || env.IsDevelopment())
            {
                app.UseSwagger(options =>
                {
                    if(customOptions.SerializeAsV2)
                    {
                        options.SerializeAsV2 = true;
                    }

                    if(customOptions.UseLowerCamelCasePaths)
                    {
                        // The templates by default generate paths like /api/tenants/v1/ApplicationWorkflows
                        options.PreSerializeFilters.Add(UseLowerCamelCasePaths);
                    }
                });

                app.UseSwaggerUI(options =>
                {
                    options.DocumentTitle = $"{customOptions.Name} Swagger UI";
                    // Build a swagger endpoint for each discovered API version
                    if (customOptions.EnableVersioning)
                    {
                        // This resolve succeeds only because AddVersioning ran under the same
                        // EnableVersioning flag, read from the same singleton, when services were
                        // registered.
                        var apiVersionProvider = app.ApplicationServices.GetRequiredService<IApiVersionDescriptionProvider>();
                        foreach (var description in apiVersionProvider.ApiVersionDescriptions)
                        {
                            // A version group named "v1" with Name "Orders" yields the endpoint
                            // /swagger/v1/swagger.json, labelled "Orders V1".
                            options.SwaggerEndpoint($"/swagger/{description.GroupName}/swagger.json", $"{customOptions.Name} {description.GroupName.ToUpperInvariant()}");
                        }
                    }

                    //Client settings
                    options.OAuthClientId(customOptions.OAuthClientId ?? $"{customOptions.ScopeName}SwaggerClient");
                    // Unset values fall back to defaults. For example, ScopeName "Orders" with no
                    // OAuthClientId gives the client id "OrdersSwaggerClient". The secret falls
                    // back to "Not required" and the realm to "Swagger".
                    options.OAuthClientSecret(customOptions.OAuthClientSecret ?? "Not required");
                    options.OAuthRealm(customOptions.OAuthRealm ?? "Swagger");
                });
            }
            return app;
        }

        private static CustomSwaggerOptions ConfigureOptions(Action<CustomSwaggerOptions> action)
        {
            CustomSwaggerOptions customOptions = new CustomSwaggerOptions();
            // The action receives a fresh instance whose initializers already hold the defaults
            // (AuthorizationCodeFlow, the "IdentityServer" section, UI and versioning on). The
            // caller therefore overrides only what differs before Validate runs.
            action.Invoke(customOptions);
            customOptions.Validate();
            return customOptions;
        }

        private static void ConfigureSwagerInstance(IServiceCollection services, IConfiguration configuration, CustomSwaggerOptions customOptions)
        {
            //Explore: https://github.com/Azure-Samples/dotnet-versioning-api-aspnetcore/blob/main/VersioningApiDemo/Program.cs
            services.AddTransient<IConfigureOptions<Swashbuckle.AspNetCore.SwaggerGen.SwaggerGenOptions>, ConfigureSwaggerOptions>();
            // Registering the exact instance is what lets UseCustomSwagger read the same settings
            // later.
            services.AddSingleton(customOptions);
            services.AddMemoryCache();
            services.AddEndpointsApiExplorer();
            services.AddHttpContextAccessor();

            if (customOptions.UseDateOnlyTimeOnlyStringConverters)
            {
                services.AddDateOnlyTimeOnlyStringConverters(); // replaces System.Text.Json converters
            }

            // Values are bound from the configured section, and then PostConfigure overwrites
            // Authority with the provider's value. Any Authority set in appsettings is therefore
            // replaced.
            services.AddOptions<IdentityProviderOptions>()
               .Bind(configuration.GetSection(customOptions.IdentityProviderAppsettingsSectionName))
               .PostConfigure<Ixdalin.Ace.Hosting.Services.Authority.IAuthorityUrlProvider>((options, provider) =>
               {
                   // The async lookup is blocked on because PostConfigure delegates are
                   // synchronous. It runs when the options are first materialized, not at
                   // registration time.
                   options.Authority = provider.GetAsync().GetAwaiter().GetResult();
               });

            if (customOptions.EnableVersioning)
            {
                services.AddVersioning();
            }

            services.AddSwaggerGen(opt => // AddSwaggerGen must be called before AddSwaggerGenNewtonsoftSupport
            {
                opt.SwaggerDoc(ConfigureSwaggerOptions.OpenApiInfoVersion, new OpenApiInfo
                {
                    Title = $"{customOptions.Name} (v1)",
                    Description = $"Documentation of the <b>{customOptions.Description}</b>",
                    Version = ConfigureSwaggerOptions.OpenApiInfoVersion
                });

                if (customOptions.UseAllOfToExtendReferenceSchemas)
                {
                    opt.UseAllOfToExtendReferenceSchemas();
                }

                // ClientName is passed to the filter as a constructor argument.
                opt.OperationFilter<SwaggerLocalizationFilter>(customOptions.ClientName);

                opt.OperationFilter<AllowAnonymousFilter>();

                opt.IncludeUnauthorizedAndForbiddenResponses();

                // Using full names keeps same-named classes in different namespaces from colliding
                // as schema ids. Nested types such as "Ns.Outer+Inner" become "Ns.Outer.Inner".
                opt.CustomSchemaIds(x => x.FullName?.Replace("+", "."));

                if (customOptions.IncludeComments)
                {
                    // Add the comments from the xml documentation.
                    // If called using the test console it returns null, and test is not doing anything
                    var filePath = System.IO.Path.Combine(AppContext.BaseDirectory, $"{AppDomain.CurrentDomain.FriendlyName}.xml");
                    // The XML file is looked up beside the binaries under the app domain's
                    // friendly name. If it is missing, comments are skipped without an error.
                    if (System.IO.File.Exists(filePath))
                    {
                        opt.IncludeXmlComments(filePath);
                    }
                }
            });

            if (customOptions.AddSwaggerGenNewtonsoftSupport)
            {
                services.AddSwaggerGenNewtonsoftSupport();
            }
        }

        //Explore: https://github.com/Azure-Samples/dotnet-versioning-api-aspnetcore/blob/main/VersioningApiDemo/Program.cs
        private static IServiceCollection AddVersioning(this IServiceCollection services)
        {
            services.AddApiVersioning(options =>
            {
                // reporting api versions will return the headers "api-supported-versions" and "api-deprecated-versions"
                options.ReportApiVersions = true;
                // Either reader may supply the version: the "v" parameter on an application/json
                // media type (for example "application/json; v=2.0") or the query string.
                options.ApiVersionReader = ApiVersionReader.Combine(new List<IApiVersionReader>{
                        new MediaTypeApiVersionReaderBuilder()
                            .Parameter("v")
                            .Include("application/json")
                            .Build(),
                        new QueryStringApiVersionReader()
                });

                // Requests that name no version are not rejected. The selector set below picks the
                // lowest implemented version among the candidates.
                options.AssumeDefaultVersionWhenUnspecified = true;
                options
                    .ApiVersionSelector = new LowestImplementedApiVersionSelector(options);

            }).AddApiExplorer(options =>
            {
                // add the versioned api explorer, which also adds IApiVersionDescriptionProvider service
                // note: the specified format code will format the version as "'v'major[.minor][-status]"
                options.GroupNameFormat = "'v'VVV";
            });

            return services;
        }

        /// <summary>
        /// Lowercases the first character after each '/' in every path key and leaves the rest of
        /// each segment unchanged. For example, "/api/tenants/v1/ApplicationWorkflows" becomes
        /// "/api/tenants/v1/applicationWorkflows".
        /// </summary>
        private static void UseLowerCamelCasePaths(OpenApiDocument document, HttpRequest _)
        {
            // ToDictionary throws if two rewritten keys become equal, for example "/a/Items" and
            // "/a/items".
            var rebasedPaths = document.Paths.ToDictionary(item =>
            {
                var builder = new StringBuilder(item.Key);

                // The path starts after the first slash. The previous index is used to move to next slashes
                int previousIndex = -1;
                // Each pass searches from just past the last slash found. Trace for "/x/Y":
                // slashes are found at 0 and 2, so "x" and "Y" are lowercased, and then IndexOf
                // returns -1 and the loop ends. The builder keeps the key's length, so the indices
                // stay aligned.
                do
                {
                    // When found
                    previousIndex = item.Key.IndexOf('/', previousIndex + 1);

                    // The previous index will be -1 when nothing has been found. Also we can ignore the next letter after the '/' when it is already lower letter
                    if (previousIndex != -1 && previousIndex + 1 < builder.Length)
                    {
                        // A trailing slash has no following character, and the bounds check above
                        // skips it.
                        builder[previousIndex + 1] = char.ToLower(builder[previousIndex + 1]);
                    }
                } while (previousIndex != -1);

                return builder.ToString();
            }, item => item.Value);
            // Keys cannot be renamed in place, so the paths are cleared and re-added under the new
            // keys, with each path item object carried over unchanged.
            document.Paths.Clear();
            foreach (var (key, value) in rebasedPaths)
            {
                document.Paths.Add(key, value);
            }
        }
    }
}
