// Stand-in for Contentment's Data List editor: stores the list that the back office sends as JSON.
using Umbraco.Cms.Core.PropertyEditors;

namespace Umbraco.Community.Contentment.DataEditors
{
    [DataEditor(DataEditorAlias, ValueType = ValueTypes.Json)]
    public class DataListDataEditor : DataEditor
    {
        public const string DataEditorAlias = "Umbraco.Community.Contentment.DataList";

        public DataListDataEditor(IDataValueEditorFactory dataValueEditorFactory)
            : base(dataValueEditorFactory)
        {
        }
    }
}
