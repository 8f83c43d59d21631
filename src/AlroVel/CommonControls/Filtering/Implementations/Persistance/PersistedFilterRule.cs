namespace AlroVel.CommonControls.Filtering.Implementations.Persistance
{
    /// <summary>
    /// A saved rule: the Name of the available filter it uses and the value to compare with.
    /// </summary>
    public class PersistedFilterRule
    {
        public string FilterName { get; set; }
        public string Value { get; set; }
    }
}
