/*
 * Wires up dependency injection and database setup. Helpers such as the mail sender, providers,
 * template reader and exporter are registered as singletons, while the conditions, auth and
 * password services and the repositories are scoped. UseDatabase picks a database provider for a
 * context's options from configuration. EnsureDatabasesCreated then resolves five contexts by type
 * at startup, so each must already be registered, or GetRequiredService throws.
 */
using CRMPelmerel.Application.Adapters.Authentication;
using CRMPelmerel.Application.Contracts.Exporter;
using CRMPelmerel.Application.Contracts.Persistence;
using CRMPelmerel.Application.Contracts.Persistence.CRMRepositories;
using CRMPelmerel.Application.Contracts.Services;
using CRMPelmerel.Infraestructure.Persistence.Auth;
using CRMPelmerel.Infraestructure.Persistence.SQLSecundaria;
using CRMPelmerel.Infraestructure.Persistence.SqlServerRepo;
using CRMPelmerel.Infraestructure.Repositories;
using CRMPelmerel.Infraestructure.Services;
using Microsoft.EntityFrameworkCore.Infrastructure;
using ValijasApi.Application.Adapters.Email;
using ValijasApi.Application.Adapters.UserAdapters;

namespace CRMPelmerel.Extensions;

public static class ServiceExtensions
{
    public static IServiceCollection AddApplicationServices(this IServiceCollection services)
    {
        services.AddSingleton<IMailChannelSender, MailChannelSender>();
        services.AddSingleton<IClientsProviderService, ClientsProviderService>();
        services.AddSingleton<IEmpleadosProviderService, EmpleadosProviderService>();
        services.AddSingleton<ITemplateReader, TemplateReader>();
        services.AddSingleton<IFileExporter, FileExporter>();
        services.AddScoped<ICampaingConditionsService, CampaingConditionsService>();
        services.AddScoped<IAuthService, AuthService>();
        services.AddScoped<IPasswordService, PasswordService>();
        return services;
    }

    public static IServiceCollection AddInfraestructureServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Reads the connection string named "Aplication" and goes through UseDatabase, so this
        // context follows the same provider switch.
        services.AddDbContext<AplicationDbContent>(options => options.UseDatabase(configuration, "Aplication"));
        services.AddScoped<IUserRepository, UserRepository>();
        services.AddScoped<ICampaingScheduleRepository, CampaingScheduleRepository>();
        services.AddScoped<IDataSourceRepository, DataSourceRepository>();
        services.AddScoped<ITemplatesRepository, TemplatesRepository>();
        services.AddScoped<IExecutionMetadataRepository, ExecutionMetadataRepository>();
        // The unit of work resolves services from the provider it is given. Because it is scoped,
        // it hands out the scoped instances of its own scope.
        services.AddScoped<ICampaingScheduleUnitOfWork, CampaingScheduleUnitOfWork>();
        return services;
    }

    public static DbContextOptionsBuilder UseDatabase(this DbContextOptionsBuilder options, IConfiguration configuration, string name, Action<SqlServerDbContextOptionsBuilder>? sqlServerOptions = null)
    {
        var connectionString = configuration.GetConnectionString(name);
        // Only the exact value "Sqlite" selects SQLite. Any other value, including a missing
        // setting, falls through to SQL Server, and sqlServerOptions is applied only on that
        // branch.
        return configuration["DatabaseProvider"] == "Sqlite"
            ? options.UseSqlite(connectionString)
            : options.UseSqlServer(connectionString, sqlServerOptions);
    }

    public static void EnsureDatabasesCreated(this IServiceProvider serviceProvider)
    {
        // Contexts added with AddDbContext are scoped, so they are resolved from a created scope
        // that disposes them at the end.
        using var scope = serviceProvider.CreateScope();
        // EnsureCreated builds a context's schema, including seed data, when its database does not
        // exist. It applies no migrations to an existing database.
        foreach (var type in new[] { typeof(CrmDbContext), typeof(AplicationDbContent), typeof(SqlServerRepoDbContext), typeof(SQLSecundariaDbContext), typeof(CrmIdentityDbContext) })
        {
            ((DbContext)scope.ServiceProvider.GetRequiredService(type)).Database.EnsureCreated();
        }
    }
}
