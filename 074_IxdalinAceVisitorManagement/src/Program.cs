using System.Security.Claims;
using Asp.Versioning;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Retention;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Services;
using Ixdalin.Ace.VisitorManagement.Common;
using Ixdalin.Ace.VisitorManagement.Common.Hubs;
using Ixdalin.Ace.VisitorManagement.Common.Swagger;
using Ixdalin.Ace.VisitorManagement.Configuration.Models.AppConfig;
using Ixdalin.Ace.VisitorManagement.Data;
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
services.AddDbContext<VMContext>(options =>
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
services.AddSingleton<IACEObjectBuilder, AceObjectBuilder>();
services.AddSingleton<IAceService, AceService>();
services.AddSingleton<ICryptographyService, CryptographyService>();
services.AddScoped<IVisitService, VisitService>();
services.AddScoped<IConfigurationService, ConfigurationService>();
services.AddScoped<IDocumentTemplateService, DocumentTemplateService>();
services.AddScoped<IEmailTemplateService, EmailTemplateService>();
services.AddScoped<IFileService, FileService>();
services.AddScoped<ISmtpService, SmtpService>();
services.AddScoped<IMobileAccessService, MobileAccessService>();
services.AddScoped<IMobileAccessSender, IxdalinMobileAccessSender>();
services.AddScoped<INotificationService, NotificationService>();
services.AddScoped<IRetentionPolicy, AnonymizationRetentionPolicy>();
services.AddHostedService<WorkerSync>();
services.AddHostedService<Worker>();

services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options =>
    {
        options.Authority = identityServer?.authority;
        options.RequireHttpsMetadata = identityServer?.authority == null || !new Uri(identityServer.authority).IsLoopback;
        options.TokenValidationParameters = new TokenValidationParameters
        {
            ValidateAudience = false,
            // The identity server names itself by its authority URL.
            ValidIssuer = identityServer?.authority?.TrimEnd('/')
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
    var db = scope.ServiceProvider.GetRequiredService<VMContext>().Database;
    if (useSqlite)
        db.EnsureCreated();
    else
        db.Migrate();
}

if (swagger?.UseSwagger == true)
{
    app.UseSwagger();
    app.UseSwaggerUI(options => options.OAuthClientId(identityServer?.client_id));
}

// The single-page client and its static files (e-mail templates, help) live in ClientApp/build.
var clientApp = Path.Combine(AppContext.BaseDirectory, "ClientApp", "build");
if (Directory.Exists(clientApp))
    app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(clientApp) });

app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();
app.MapHub<VisitHub>("/visitHub");

app.Run();

public partial class Program;
