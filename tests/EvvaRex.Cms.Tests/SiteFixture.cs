using System.Security.Cryptography;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Umbraco.Cms.Core;
using Umbraco.Cms.Core.Models;
using Umbraco.Cms.Core.Services;

namespace EvvaRex.Cms.Tests;

/// <summary>The real site, booted once for all tests on a fresh SQLite file, with the unattended install of Development.</summary>
public class SiteFixture : WebApplicationFactory<Program>
{
    /// <summary>
    /// A new temporary folder per fixture, deleted again in DisposeAsync.
    /// </summary>
    private readonly string _dataFolder = Directory.CreateTempSubdirectory("evvarex-").FullName;

    public IContentService ContentService => Services.GetRequiredService<IContentService>();

    /// <summary>Creates a page of the given type, sets its values, saves and publishes it.</summary>
    public IContent Publish(string contentTypeAlias, string name, IContent? parent = null, params (string Alias, object? Value)[] values) =>
        Publish(ContentService.Create(name, parent?.Id ?? -1, contentTypeAlias), values);

    public IContent Publish(IContent content, params (string Alias, object? Value)[] values)
    {
        foreach (var (alias, value) in values)
        {
            content.SetValue(alias, value);
        }

        ContentService.Save(content);
        // "*" publishes every culture. A failed publish stops the test here rather than surfacing
        // later as a missing page.
        Assert.True(ContentService.Publish(content, ["*"]).Success);
        return content;
    }

    /// <summary>Waits, as a visitor would, until Umbraco has run its package migrations and serves the site.</summary>
    protected override IHost CreateHost(IHostBuilder builder)
    {
        var host = base.CreateHost(builder);
        var runtime = host.Services.GetRequiredService<IRuntimeState>();
        // Polls for up to two minutes. The message names the level reached, such as Install or
        // BootFailed.
        Assert.True(SpinWait.SpinUntil(() => runtime.Level == RuntimeLevel.Run, TimeSpan.FromMinutes(2)), $"Umbraco is at {runtime.Level}");
        return host;
    }

    /// <summary>A database and an imaging key of the test site's own, so that nothing is written into the site's files.</summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder) => builder
        .UseSetting("ConnectionStrings:umbracoDbDSN", $"Data Source={Path.Combine(_dataFolder, "Umbraco.sqlite.db")};Cache=Shared;Foreign Keys=True;Pooling=True")
        .UseSetting("Umbraco:CMS:Imaging:HMACSecretKey", Convert.ToBase64String(RandomNumberGenerator.GetBytes(64)));

    public override async ValueTask DisposeAsync()
    {
        // Stops the site first so the database file is no longer in use when the folder is deleted
        // with all its contents.
        await base.DisposeAsync();
        Directory.Delete(_dataFolder, true);
    }
}

/// <summary>
/// The name must match the [Collection("site")] attributes for the tests to share this one fixture.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>;
