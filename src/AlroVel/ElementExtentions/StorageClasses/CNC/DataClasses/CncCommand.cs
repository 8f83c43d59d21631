namespace AlroVel.ElementExtentions.StorageClasses.CNC.DataClasses
{
    /// <summary>
    /// Operations a CNC machine performs on a part.
    /// </summary>
    public enum CncCommand
    {
        Cut,
        Hole
    }
}
