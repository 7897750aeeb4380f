namespace  CalneDor.UIOrchestration.Design
{
    public class DesignState
    {
        public string DesignAndVersionName
        {
            get { return this.DesignName + " v" + this.DisplayVersion; }
        }

        public int DesignId { get; set; } = 27;
        public int DesignVersionId { get; set; } = 3;
        public string DesignName { get; set; } = string.Empty;
        public string DisplayVersion { get; set; } = string.Empty;
    }
}
