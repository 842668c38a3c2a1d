using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace EvvaRex.Cms.Tests;

/// <summary>The real site, booted once for all tests on a fresh SQLite file, with the unattended install of Development.</summary>
public class SiteFixture : WebApplicationFactory<Program>
{
    private readonly string _dataFolder = Directory.CreateTempSubdirectory("evvarex-").FullName;

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:umbracoDbDSN", $"Data Source={Path.Combine(_dataFolder, "Umbraco.sqlite.db")};Cache=Shared;Foreign Keys=True;Pooling=True");

    public override async ValueTask DisposeAsync()
    {
        await base.DisposeAsync();
        Directory.Delete(_dataFolder, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture>;
