namespace AlroVel.BimCore.Enums
{
    /// <summary>
    /// Where a parameter is defined.
    /// </summary>
    public enum ParameterSource
    {
        ProjectParameter
    }
}
