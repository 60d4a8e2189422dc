/*
 * Hosts the application in memory, pointing each named connection string at its own SQLite file in
 * a fresh temporary folder. It offers helpers to seed those files, call the API and poll the CRM
 * database. Settings entries are applied when the host is built, so they must be added before the
 * first client or any use of Services.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;

namespace CRMPelmerel.Tests;

public class CrmFactory : WebApplicationFactory<Program>
{
    public readonly string Folder = Directory.CreateTempSubdirectory().FullName;
    public readonly Dictionary<string, string?> Settings = new();

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseEnvironment("Development");
        foreach (var name in new[] { "CRM", "WINLEDGEREPOSXML", "secundaria", "auth", "Aplication" })
        {
            builder.UseSetting($"ConnectionStrings:{name}", $"Data Source={Folder}/{name}.db");
        }
        builder.UseSetting("TemplatesFolder", Folder);
        foreach (var setting in Settings)
        {
            builder.UseSetting(setting.Key, setting.Value);
        }
    }

    public void Seed<TContext>(string name, params object[] rows) where TContext : DbContext
    {
        // Opens the same file the app uses for that name, outside the app's services;
        // EnsureCreated builds the schema if the file has none.
        var options = new DbContextOptionsBuilder<TContext>().UseSqlite($"Data Source={Folder}/{name}.db").Options;
        using var context = (TContext)Activator.CreateInstance(typeof(TContext), options)!;
        context.Database.EnsureCreated();
        context.AddRange(rows);
        context.SaveChanges();
    }

    public Task<HttpResponseMessage> Call(HttpMethod method, string url, object? body = null)
    {
        return CreateClient().SendAsync(new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) });
    }

    public async Task<T> Json<T>(HttpMethod method, string url, object? body = null)
    {
        var response = await Call(method, url, body);
        // A non-success status code throws here instead of yielding a default body.
        response.EnsureSuccessStatusCode();
        return (await response.Content.ReadFromJsonAsync<T>())!;
    }

    public Task<T> Get<T>(string url)
    {
        return Json<T>(HttpMethod.Get, url);
    }

    public async Task<T> Until<T>(Func<CrmDbContext, T> read, Func<T, bool> done)
    {
        for (var i = 0; ; i++)
        {
            using var scope = Services.CreateScope();
            var value = read(scope.ServiceProvider.GetRequiredService<CrmDbContext>());
            // Gives up after 101 reads about 100 ms apart, roughly ten seconds, and returns the
            // last value so that the caller's assertion reports it.
            if (done(value) || i == 100)
            {
                return value;
            }
            await Task.Delay(100);
        }
    }
}
