/*
 * The two tests publish pages through the shared SiteFixture, fetch the rendered HTML with the
 * in-memory client and assert on its markup. Each test creates its own home page at the root, so
 * "/" resolves to it. Each test deletes that page in finally, so the next test in the "site"
 * collection starts without it.
 */
using Umbraco.Cms.Core;

namespace EvvaRex.Cms.Tests;

[Collection("site")]
public class PageTests(SiteFixture site)
{
    [Fact]
    public async Task Home_markdown_and_category_pages_render_through_their_models()
    {
        // No parent is given, so the home page is created at the root. Deleting it at the end also
        // removes the child pages created under it.
        var home = site.Publish("homePage", "Home");
        try
        {
            var markdown = site.Publish("markdownPage", "Read Me", home, ("markdown", "# Hello"));
            var category = site.Publish("categoryPage", "Animals", home);
            site.Publish(home,
                ("mainNavigationSelector", $"{Udi.Create(Constants.UdiEntityType.Document, markdown.Key)},{Udi.Create(Constants.UdiEntityType.Document, category.Key)}"),
                ("sliderImages", "first.jpg second.jpg"));
            var client = site.CreateClient();

            var homePage = await client.GetStringAsync("/");

            Assert.Contains("<h1>Home</h1>", homePage);
            // The URLs come from the page names, so "Read Me" is served at "/read-me/".
            Assert.Contains("<a href=\"/read-me/\">Read Me</a>", homePage);
            Assert.Contains("<a href=\"/animals/\">Animals</a>", homePage);
            Assert.Contains("first.jpg second.jpg", homePage);
            Assert.Contains("<h1>Hello</h1>", await client.GetStringAsync("/read-me/"));
            Assert.Contains("<h1>Animals</h1>", await client.GetStringAsync("/animals/"));
        }
        finally
        {
            site.ContentService.Delete(home);
        }
    }

    [Fact]
    public async Task Home_page_lists_its_slider_items_and_none_when_it_has_none()
    {
        // The value is a JSON array of strings. The Data List converter deserializes it into one
        // item per string, which the page renders as an <li>.
        var home = site.Publish("homePage", "Home", null, ("slidertTest", "[\"First slide\",\"Second slide\"]"));
        try
        {
            var client = site.CreateClient();

            var withItems = await client.GetStringAsync("/");
            // Republishing with null leaves the converter no string to parse, so it yields an
            // empty list.
            site.Publish(home, ("slidertTest", null));
            var withNone = await client.GetStringAsync("/");

            Assert.Contains("<li>First slide</li>", withItems);
            Assert.Contains("<li>Second slide</li>", withItems);
            // This checks the whole page, so an <li> anywhere else on the home page would also
            // fail it.
            Assert.DoesNotContain("<li>", withNone);
        }
        finally
        {
            site.ContentService.Delete(home);
        }
    }
}
