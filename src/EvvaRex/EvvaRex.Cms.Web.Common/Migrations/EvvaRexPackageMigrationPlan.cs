using Umbraco.Cms.Infrastructure.Packaging;

namespace EvvaRex.Cms.Web.Common.Migrations;

/// <summary>Installs the site's data types, document types and templates from the embedded package.xml beside it.</summary>
public class EvvaRexPackageMigrationPlan : AutomaticPackageMigrationPlan
{
    /// <summary>
    /// The package name under which Umbraco tracks whether this plan has run.
    /// </summary>
    public EvvaRexPackageMigrationPlan()
        : base("EvvaRex")
    {
    }
}
