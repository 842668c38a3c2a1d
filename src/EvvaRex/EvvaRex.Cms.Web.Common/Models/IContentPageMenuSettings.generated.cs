using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Umbraco.Cms.Core.Models;
using Umbraco.Cms.Core.Models.PublishedContent;

namespace EvvaRex.Cms.Web.Common.Models
{
	// Mixin Content Type with alias "contentPageMenuSettings"
	/// <summary>Content Page Menu Settings</summary>
	public partial interface IContentPageMenuSettings : IPublishedElement
	{
		/// <summary>Style (e.g. link classes)</summary>
		[GeneratedCode("Umbraco.ModelsBuilder.Embedded", "13.2.2+79d241a")]
		[MaybeNull]
		string LabelStyle { get; }

		/// <summary>Image to use as link</summary>
		[GeneratedCode("Umbraco.ModelsBuilder.Embedded", "13.2.2+79d241a")]
		[MaybeNull]
		MediaWithCrops LinkImage { get; }

		/// <summary>Label in menu</summary>
		[GeneratedCode("Umbraco.ModelsBuilder.Embedded", "13.2.2+79d241a")]
		[MaybeNull]
		string LinkLabel { get; }

		/// <summary>Show in navigation</summary>
		[GeneratedCode("Umbraco.ModelsBuilder.Embedded", "13.2.2+79d241a")]
		bool ShowInNavigation { get; }

		/// <summary>Show image</summary>
		[GeneratedCode("Umbraco.ModelsBuilder.Embedded", "13.2.2+79d241a")]
		bool ShowLinkImage { get; }
	}
}
