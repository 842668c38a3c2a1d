using Umbraco.Cms.Core;

namespace EvvaRex.Cms.Tests;

[Collection("site")]
public class PageTests(SiteFixture site)
{
    [Fact]
    public async Task Home_markdown_and_category_pages_render_through_their_models()
    {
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
}
