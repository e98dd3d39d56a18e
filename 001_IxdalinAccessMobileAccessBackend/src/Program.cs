using System.Security.Claims;
using Asp.Versioning;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Enums;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Services.CardNumberTransformationProvider;
using Ixdalin.Access.MobileAccessBackend.Common;
using Ixdalin.Access.MobileAccessBackend.Common.Swagger;
using Ixdalin.Access.MobileAccessBackend.Configuration;
using Ixdalin.Access.MobileAccessBackend.Configuration.Configuration;
using Ixdalin.Access.MobileAccessBackend.Configuration.Interfaces;
using Ixdalin.Access.MobileAccessBackend.Configuration.Models;
using Ixdalin.Access.MobileAccessBackend.Data;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Routing.Matching;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Swashbuckle.AspNetCore.SwaggerGen;

var builder = WebApplication.CreateBuilder(args);
var configuration = builder.Configuration;
var services = builder.Services;

// Listeners and their certificates come from HttpServer:Endpoints.
builder.WebHost.ConfigureKestrel(options => options.ConfigureEndpoints());

// Provider SqlServer (default) or Sqlite; with Sqlite the schema is created from the model.
var provider = configuration.GetValue("Provider", "SqlServer");
var connectionString = configuration.GetConnectionString("BackendContext");
services.AddDbContext<BackendContext>(options =>
{
    switch (provider)
    {
        case "SqlServer":
            options.UseSqlServer(connectionString, o => o.MigrationsAssembly("Ixdalin.Access.MobileAccessBackend.MigrationsSqlServer"));
            break;
        case "Sqlite":
            options.UseSqlite(connectionString, o => o.MigrationsAssembly("Ixdalin.Access.MobileAccessBackend.MigrationsSqlite"));
            break;
        default:
            throw new NotSupportedException($"Provider '{provider}' is not supported");
    }
});

services.Configure<SettingsConfig>(configuration.GetSection("SettingsConfig"));
services.Configure<FirebaseConfig>(configuration.GetSection("Firebase"));
services.AddSingleton<ICertificateHelper, CertificateHelper>();
services.AddSingleton<ICryptoService, CryptoService>();
services.AddSingleton<IFirebasePushNotificationService>(sp => ActivatorUtilities.CreateInstance<FirebasePushNotificationService>(sp, new HttpClient()));
services.AddScoped<IPushNotificationService, PushNotificationService>();
services.AddScoped<ISettingsService, SettingsService>();
services.AddScoped<IInviteService, InviteService>();
if (configuration.GetValue("SettingsConfig:CardNumberTransformation", CardNumberTransformationEnum.NullTransformation) == CardNumberTransformationEnum.IxdalinCode)
{
    services.AddSingleton<ICardNumberTransformation, IxdalinCodeTransformation>();
}
else
{
    services.AddSingleton<ICardNumberTransformation, NullTransformation>();
}

services.AddHostedService<WorkerThumbprint>();

// The controllers get the user of the current request.
services.AddHttpContextAccessor();
services.AddScoped(sp => sp.GetRequiredService<IHttpContextAccessor>().HttpContext?.User ?? new ClaimsPrincipal());

// Bearer tokens of the identity server; offline, its keys are read from the signing key file.
var identityServerConfig = configuration.GetSection("IdentityServer").Get<IdentityServerConfig>() ?? new IdentityServerConfig();
services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
{
    options.Authority = identityServerConfig.Authority;
    options.Audience = identityServerConfig.Scope;
    options.RequireHttpsMetadata = !builder.Environment.IsDevelopment();
    if (!string.IsNullOrEmpty(identityServerConfig.NameClaimType))
    {
        options.TokenValidationParameters.NameClaimType = identityServerConfig.NameClaimType;
    }

    if (identityServerConfig.IsOffline)
    {
        options.Configuration = new OpenIdConnectConfiguration { Issuer = identityServerConfig.Authority };
        options.TokenValidationParameters.ValidIssuer = identityServerConfig.Authority;
        options.TokenValidationParameters.IssuerSigningKeys = SignatureValidator.GetSigningKeys(identityServerConfig.SigningKeyFile);
    }
});
services.AddAuthorization();

services.AddControllers(options => options.Filters.Add<ErrorHandlingFilter>());
services.AddApiVersioning(options =>
    {
        options.DefaultApiVersion = new ApiVersion(1, 0);
        options.AssumeDefaultVersionWhenUnspecified = true;
    })
    .AddMvc()
    .AddApiExplorer(options => options.GroupNameFormat = "'v'VVV");
services.AddSingleton<MatcherPolicy, ApiSegmentMatcherPolicy>();

var swaggerSettings = configuration.GetSection("Swagger").Get<SwaggerSettings>();
services.AddTransient<IConfigureOptions<SwaggerGenOptions>, ConfigureSwaggerOptions>();
services.AddSwaggerConfiguration(identityServerConfig.Authority, swaggerSettings);

var app = builder.Build();

if (provider == "Sqlite")
{
    using var scope = app.Services.CreateScope();
    scope.ServiceProvider.GetRequiredService<BackendContext>().Database.EnsureCreated();
}

if (swaggerSettings?.UseSwagger == true)
{
    app.UseSwaggerInternal(identityServerConfig.ClientId);
}

app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

/// <summary>
/// The web service's entry point.
/// </summary>
public partial class Program;
