using System.CodeDom.Compiler;
using Umbraco.Cms.Core.Models.PublishedContent;

namespace EvvaRex.Cms.Web.Common.Models
{
	// Mixin Content Type with alias "categoryPageSettings"
	/// <summary>Category Page Settings</summary>
	public partial interface ICategoryPageSettings : IPublishedElement
	{
		/// <summary>Show category in navigation?</summary>
		[GeneratedCode("Umbraco.ModelsBuilder.Embedded", "13.2.2+79d241a")]
		bool ShowInNavigation { get; }
	}
}
