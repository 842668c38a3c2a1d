/*
 * Two smoke tests against the shared site. The first checks that "/" answers 200 once the
 * unattended install has run. The second checks that the back-office login accepts the configured
 * unattended credentials and rejects a wrong password.
 */
using System.Net;
using System.Net.Http.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace EvvaRex.Cms.Tests;

[Collection("site")]
public class StartTests(SiteFixture site)
{
    [Fact]
    public async Task Site_answers_after_the_unattended_install()
    {
        var response = await site.CreateClient().GetAsync("/");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
    }

    [Fact]
    public async Task Unattended_user_signs_in_to_the_back_office_and_a_wrong_password_is_refused()
    {
        // The credentials are read from the site's own configuration, so the test follows whatever
        // the unattended install used.
        var unattended = site.Services.GetRequiredService<IConfiguration>().GetSection("Umbraco:CMS:Unattended");
        var client = site.CreateClient();
        const string login = "/umbraco/management/api/v1/security/back-office/login";

        var signedIn = await client.PostAsJsonAsync(login, new { username = unattended["UnattendedUserEmail"], password = unattended["UnattendedUserPassword"] });
        // This uses the same client as the successful sign-in, so the 401 shows the password is
        // checked even after a sign-in.
        var refused = await client.PostAsJsonAsync(login, new { username = unattended["UnattendedUserEmail"], password = "not-the-password" });

        Assert.Equal(HttpStatusCode.OK, signedIn.StatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
    }
}
