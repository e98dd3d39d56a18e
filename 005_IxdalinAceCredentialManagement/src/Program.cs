using System.Security.Claims;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Retention;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Services;
using Ixdalin.Ace.CredentialManagement.Common;
using Ixdalin.Ace.CredentialManagement.Common.Hubs;
using Ixdalin.Ace.CredentialManagement.Common.Swagger;
using Ixdalin.Ace.CredentialManagement.Configuration.Models.AppConfig;
using Ixdalin.Ace.CredentialManagement.Data;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.FileProviders;
using Microsoft.IdentityModel.Tokens;

var builder = WebApplication.CreateBuilder(args);
var configuration = builder.Configuration;
var services = builder.Services;

services.Configure<SettingsConfig>(configuration.GetSection("SettingsConfig"));
services.Configure<AceSDKConfig>(configuration.GetSection("AceSDKConfig"));
services.Configure<EndpointConfig>(configuration.GetSection("EndpointConfig"));
var identityServer = configuration.GetSection("SettingsConfig:IdentityServer").Get<IdentityServerConfig>();

// SQL Server as shipped; Provider=Sqlite takes a SQLite file or in-memory database whose schema
// comes from the model.
var useSqlite = string.Equals(configuration["Provider"], "Sqlite", StringComparison.OrdinalIgnoreCase);
services.AddDbContext<CMContext>(options =>
{
    if (useSqlite)
        options.UseSqlite(configuration.GetConnectionString("DefaultConnection"));
    else
        options.UseSqlServer(configuration.GetConnectionString("DefaultConnection"));
});
services.AddHttpContextAccessor();
services.AddMemoryCache();
services.AddTransient<ClaimsPrincipal>(s => s.GetRequiredService<IHttpContextAccessor>().HttpContext?.User);

// One engine session (AceApi with its STA thread) for the whole service.
services.AddSingleton<IAceObjectBuilder, AceObjectBuilder>();
services.AddSingleton<IAceService, AceService>();
services.AddSingleton<ICryptographyService, CryptographyService>();
services.AddScoped<IPersonService, PersonService>();
services.AddScoped<IConfigurationService, ConfigurationService>();
services.AddScoped<IFileService, FileService>();
services.AddScoped<ISmtpService, SmtpService>();
services.AddScoped<IEmailTemplateService, EmailTemplateService>();
services.AddScoped<IMobileAccessService, MobileAccessService>();
services.AddScoped<IMobileAccessSender, IxdalinMobileAccessSender>();
services.AddScoped<IRetentionPolicy, AnonymizationRetentionPolicy>();
services.AddScoped<PersonSyncService>();
services.AddScoped<IClaimsTransformation, ClaimsTransformer>();
services.AddHostedService<Worker>();
services.AddHostedService<PersonSyncBackgroundService>();

services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options =>
    {
        options.Authority = identityServer?.authority;
        options.RequireHttpsMetadata = identityServer?.authority == null || !new Uri(identityServer.authority).IsLoopback;
        // IssuerValidator reads the token as a JwtSecurityToken.
        options.UseSecurityTokenValidators = true;
        options.TokenValidationParameters = new TokenValidationParameters
        {
            ValidateAudience = false,
            // The identity server names itself by its authority URL.
            ValidIssuer = identityServer?.authority?.TrimEnd('/'),
            IssuerValidator = Ixdalin.Ace.CredentialManagement.Common.IssuerValidator.ValidateIssuer
        };
    });
services.AddAuthorization();
services.AddSignalR();
services.AddControllers();
services.AddApiVersioning(options =>
{
    options.DefaultApiVersion = new ApiVersion(1, 0);
    options.AssumeDefaultVersionWhenUnspecified = true;
}).AddMvc().AddApiExplorer(options => options.GroupNameFormat = "'v'VVV");
var swagger = configuration.GetSection("Swagger").Get<SwaggerSettings>();
if (swagger?.UseSwagger == true)
    services.AddSwaggerConfiguration(identityServer?.authority, swagger);

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var db = scope.ServiceProvider.GetRequiredService<CMContext>().Database;
    if (useSqlite)
        db.EnsureCreated();
    else
        db.Migrate();
}

if (swagger?.UseSwagger == true)
    app.UseSwaggerInternal(identityServer?.client_id);

// The single-page client and its static files (e-mail templates, help) live in ClientApp/build.
var clientApp = Path.Combine(AppContext.BaseDirectory, "ClientApp", "build");
if (Directory.Exists(clientApp))
    app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(clientApp) });

app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHub<PersonHub>("/personHub");

app.Run();

public partial class Program;
