namespace AlroVel.Wpf.Styles
{
    /// <summary>
    /// Colour keys of the themes: the Base/Secondary keys are the theme's own grid colours, the
    /// GridView keys the cell-state colours shared by all themes.
    /// </summary>
    public enum ThemeResourceKey
    {
        BaseLow,
        BaseMedium,
        SecondaryLows,
        SecondaryMediumLow,
        SecondaryMedium,
        GridViewReadOnlyCell,
        GridViewEnabledCell,
        GridViewEnabledCellAlternating,
        GridViewSelectedCell,
        GridViewSelectedCellAlternating
    }
}
