// Stand-in for Contentment's Data List value converter: turns the stored JSON array of strings into DataListItems.
using System.Text.Json;
using Umbraco.Cms.Core.Models.PublishedContent;
using Umbraco.Cms.Core.PropertyEditors;

namespace Umbraco.Community.Contentment.DataEditors
{
    public class DataListValueConverter : PropertyValueConverterBase
    {
        public override bool IsConverter(IPublishedPropertyType propertyType) => propertyType.EditorAlias == DataListDataEditor.DataEditorAlias;

        /// <summary>
        /// Always a DataListItem list here, whereas Contentment's own converter returns the
        /// configured value type.
        /// </summary>
        public override Type GetPropertyValueType(IPublishedPropertyType propertyType) => typeof(IEnumerable<DataListItem>);

        public override object? ConvertSourceToIntermediate(IPublishedElement owner, IPublishedPropertyType propertyType, object? source, bool preview) =>
            source is string json && string.IsNullOrWhiteSpace(json) == false
                ? JsonSerializer.Deserialize<string[]>(json)!.Select(value => new DataListItem { Name = value, Value = value }).ToArray()
                : Array.Empty<DataListItem>();
    }
}
