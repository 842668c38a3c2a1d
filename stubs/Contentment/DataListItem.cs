// Stand-in for Contentment's DataListItem: one item of a Data List.
namespace Umbraco.Community.Contentment.DataEditors
{
    public class DataListItem
    {
        public string? Name { get; set; }

        public string? Value { get; set; }
    }
}
