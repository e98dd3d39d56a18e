using Autofac;
using Ixdalin.Ace.Authorization.Client.Extensions;
using Ixdalin.Ace.Hosting.Authentication.Configuration;
using Ixdalin.Ace.Hosting.Authentication.Extensions;
using Ixdalin.VALVOZA.Configuration;
using Ixdalin.VALVOZA.Hubs;
using Ixdalin.VALVOZA.Services;

var builder = WebApplication.CreateBuilder(args);

builder.AddApplicationServices();
builder.AddDatabase();
builder.AddSecurity();
builder.AddOptions();
builder.AddMappings();
builder.UseMessageBroker();
builder.ConfigureKestrel();
builder.Host.UseAutofac().UseSerilog();
builder.Host.ConfigureContainer<ContainerBuilder>(container =>
{
    container.RegisterModules();
    container.AddAmsAuthorizations();
});

// Identity provider settings (section IdentityServer, the authority from IdentityServer:Authority)
// and the Swagger document that AddEnvironment serves (UseCustomSwagger) in Development. This is
// the Swagger set-up the start uses; AddSwaggerForValvozaApi would add a second "oauth2" scheme to
// the same document, which Swashbuckle refuses.
builder.ConfigureCustomSwagger(options =>
{
    options.Name = "VALVOZA";
    options.ClientName = "VALVOZA";
    options.ScopeName = "mumapi";
    options.ScopeDescription = "Access Management System VALVOZA API";
    options.EnableVersioning = false;
});
builder.Services.AddSignalR();

builder.Services.AddHostedService<ValvozaBackgroundService>();
builder.Services.AddHostedService<BackupRestoreService>();
builder.Services.AddHostedService<CleanupService>();
builder.Services.AddHostedService<DeviceHistoryCleanupService>();

var app = builder.Build();

app.MigrateDatabase();
app.AddEnvironment();
app.AddHeaders();
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
app.AddMiddlewares();

app.MapControllers();
app.MapHub<SynchronizationHub>("/api/syncHub");
app.MapHub<ChangesHub>("/api/changesHub");
app.MapHub<BackupRestoreHub>("/api/backupRestoreHub");

app.Run();

/// <summary>
/// The web service's entry point (top-level statements); public so tests can start it in-process.
/// </summary>
public partial class Program;
