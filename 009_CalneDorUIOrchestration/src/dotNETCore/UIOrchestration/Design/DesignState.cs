/*
 * Current design and version selection, read and updated by the view models.
 */
namespace  CalneDor.UIOrchestration.Design
{
    public class DesignState
    {
        /// <summary>
        /// Example: "Orders" and "1.0" give "Orders v1.0"; the empty defaults give " v".
        /// </summary>
        public string DesignAndVersionName
        {
            get { return this.DesignName + " v" + this.DisplayVersion; }
        }

        public int DesignId { get; set; }
        public int DesignVersionId { get; set; }
        public string DesignName { get; set; } = string.Empty;
        public string DisplayVersion { get; set; } = string.Empty;
    }
}
