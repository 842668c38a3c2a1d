/*
 * Checks that published media, members and library elements come back as the generated model
 * classes with their values converted. Media and the member are saved through the services and
 * read back through the published media cache and the member manager. Elements go through Element,
 * which creates and publishes them as the back office does. Nothing is deleted afterwards, so
 * these items stay in the shared database.
 */
using EvvaRex.Cms.Web.Common.Models;
using Microsoft.Extensions.DependencyInjection;
using Umbraco.Cms.Core;
using Umbraco.Cms.Core.Models.ContentEditing;
using Umbraco.Cms.Core.Models.PublishedContent;
using Umbraco.Cms.Core.PublishedCache;
using Umbraco.Cms.Core.Security;
using Umbraco.Cms.Core.Services;
using Umbraco.Cms.Core.Web;
using File = EvvaRex.Cms.Web.Common.Models.File;

namespace EvvaRex.Cms.Tests;

[Collection("site")]
public class TypedModelTests(SiteFixture site)
{
    /// <summary>
    /// Resolves from the fixture's root provider, so it suits singleton or transient services.
    /// </summary>
    private T Get<T>() where T : notnull => site.Services.GetRequiredService<T>();

    /// <summary>Creates and publishes an element in the library as the back office does, and reads it back from the published cache.</summary>
    private async Task<IPublishedElement?> Element(string alias, params (string Alias, object? Value)[] values)
    {
        // The content type is looked up by alias, and the null-forgiving operator means an unknown
        // alias throws before anything is created. The empty culture set publishes the invariant
        // variant, and the super user is the acting user.
        var created = await Get<IElementEditingService>().CreateAndPublishAsync(
            new ElementCreateModel
            {
                ContentTypeKey = Get<IContentTypeService>().Get(alias)!.Key,
                Variants = [new VariantModel { Name = alias }],
                Properties = values.Select(value => new PropertyValueModel { Alias = value.Alias, Value = value.Value }).ToArray(),
            },
            new HashSet<string>(),
            Constants.Security.SuperUserKey);
        // The status is put in the message, so a failed create names its reason.
        Assert.True(created.Success, created.Status.ToString());
        // A missing element comes back as null, which makes the caller's Assert.IsType fail.
        return await Get<IPublishedElementCache>().GetByIdAsync(created.Result.Content!.Key);
    }

    [Fact]
    public async Task Media_members_and_elements_come_back_as_the_generated_classes_with_their_values()
    {
        // The context is disposed when the test method ends.
        using var umbracoContext = Get<IUmbracoContextFactory>().EnsureUmbracoContext();
        var mediaService = Get<IMediaService>();
        // Folder, Image and File are media type aliases, and -1 places the folder at the media
        // root.
        var folder = mediaService.CreateMedia("Pictures", -1, "Folder");
        mediaService.Save(folder);
        var image = mediaService.CreateMedia("Logo", folder, "Image");
        // Only the stored values are set; no file is uploaded.
        image.SetValue("umbracoWidth", 640);
        image.SetValue("umbracoHeight", 480);
        image.SetValue("umbracoExtension", "png");
        mediaService.Save(image);
        var file = mediaService.CreateMedia("Brochure", folder, "File");
        file.SetValue("umbracoExtension", "pdf");
        mediaService.Save(file);
        var memberService = Get<IMemberService>();
        // The arguments are username, email, name and the member type alias.
        var member = memberService.CreateMember("reader", "reader@example.com", "Reader", "Member");
        member.SetValue("umbracoMemberComments", "Likes maps");
        memberService.Save(member);
        var media = Get<IPublishedMediaCache>();
        // A one-entry media picker value. The key is a fresh id for the pick itself, and mediaKey
        // points at the image. It is reused for backgroundImage and linkImage.
        var mediaPick = $"[{{\"key\":\"{Guid.NewGuid()}\",\"mediaKey\":\"{image.Key}\"}}]";

        Assert.IsType<Folder>(await media.GetByIdAsync(folder.Key));
        var publishedImage = Assert.IsType<Image>(await media.GetByIdAsync(image.Key));
        Assert.Equal((640, 480, "png"), (publishedImage.UmbracoWidth, publishedImage.UmbracoHeight, publishedImage.UmbracoExtension));
        // File here is the generated model, made available through the using alias.
        Assert.Equal("pdf", Assert.IsType<File>(await media.GetByIdAsync(file.Key)).UmbracoExtension);
        using (var scope = site.Services.CreateScope())
        {
            // The member manager is scoped, so it is taken from its own scope rather than through
            // Get.
            var members = scope.ServiceProvider.GetRequiredService<IMemberManager>();
            // FindByIdAsync takes the member id as a string.
            var reader = Assert.IsType<Member>(members.AsPublishedMember((await members.FindByIdAsync(member.Id.ToString()))!));
            Assert.Equal("Likes maps", reader.UmbracoMemberComments);
        }

        // The link picker value is a JSON array with one link, and the model exposes it as a
        // single Hyperlink. The checkbox value "1" is expected to convert to true.
        var grid = Assert.IsType<GridBlock>(await Element("gridBlock",
            ("headline", "Welcome"),
            ("hyperlink", "[{\"name\":\"Contact\",\"url\":\"/contact/\",\"type\":\"external\"}]"),
            ("backgroundImage", mediaPick),
            ("pseudoImage", "1")));
        Assert.Equal("Welcome", grid.Headline);
        Assert.Equal(("Contact", "/contact/"), (grid.Hyperlink!.Name, grid.Hyperlink.Url));
        Assert.Equal(image.Key, grid.BackgroundImage!.Content.Key);
        Assert.True(grid.PseudoImage);
        Assert.True(Assert.IsType<CategoryPageSettings>(await Element("categoryPageSettings", ("showInNavigation", "1"))).ShowInNavigation);
        var menu = Assert.IsType<ContentPageMenuSettings>(await Element("contentPageMenuSettings", ("linkLabel", "Start"), ("linkImage", mediaPick), ("showLinkImage", "1")));
        Assert.Equal(("Start", image.Key, true), (menu.LinkLabel, menu.LinkImage!.Content.Key, menu.ShowLinkImage));
        // The lambda is mapped to the property's alias through the content type cache, which
        // proves the Markdown property reads "markdown".
        Assert.Equal("markdown", MarkdownPage.GetModelPropertyType(Get<IPublishedContentTypeCache>(), page => page.Markdown)!.Alias);
    }
}
