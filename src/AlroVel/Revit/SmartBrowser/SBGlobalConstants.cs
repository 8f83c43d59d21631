namespace AlroVel.Revit.SmartBrowser
{
    /// <summary>
    /// Names of the columns of the modify families grid. ColumnName_GUID is used unquoted in a
    /// DataTable filter, so it stays a plain identifier.
    /// </summary>
    public static class SBGlobalConstants
    {
        public const string ColumnName_FullPath = "FullPath";
        public const string ColumnName_PngPath = "PngPath";
        public const string ColumnName_DwfxPath = "DwfxPath";
        public const string ColumnName_GUID = "GUID";
        public const string ColumnName_Category = "Category";
        public const string ColumnName_FamilyName = "Family";
        public const string ColumnName_TypeName = "Type";
        public const string ColumnName_AGACurrentFamilyTypeInfo = "AGACurrentFamilyTypeInfo";
        public const string ColumnName_AGAoType = "AGAoType";
        public const string ColumnName_AGAFamilyParameters = "AGAFamilyParameters";
    }
}
