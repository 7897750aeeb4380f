namespace CalneDor.DocGen.Core
{
    /// <summary>
    /// The levels of heading; each name is the paragraph style the heading takes.
    /// </summary>
    public enum HeadingLevels
    {
        Heading1 = 1,
        Heading2 = 2,
        Heading3 = 3
    }
}
