namespace Bralerio.Shared.VMGold.Common
{
    /// <summary>
    /// The applications whose views TableViewBL serves.
    /// </summary>
    public enum ApplicationName
    {
        BraleRio
    }
}
