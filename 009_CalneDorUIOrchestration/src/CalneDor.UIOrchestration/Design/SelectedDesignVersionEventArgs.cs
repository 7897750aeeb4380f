/*
 * Carries a fixed snapshot of a chosen design version, with its two ids and two display strings,
 * from the picker to whichever handler receives the selection. All four values are set only at
 * construction.
 */
namespace CalneDor.UIOrchestration.Design
{
    public class SelectedDesignVersionEventArgs : EventArgs
    {
        public SelectedDesignVersionEventArgs(
            int designId,
            int designVersionId,
            string designName,
            string displayVersion)
        {
            DesignId = designId;
            DesignVersionId = designVersionId;
            DesignName = designName;
            DisplayVersion = displayVersion;
        }

        public int DesignId { get; }

        public int DesignVersionId { get; }

        public string DesignName { get; }

        public string DisplayVersion { get; }
    }
}
