namespace AlroVel.Revit.SmartBrowser.LocalSettings
{
    /// <summary>
    /// The user's settings folder of the browser, where its XML settings files are kept.
    /// </summary>
    public static class SettingsFolder
    {
        public static string Path { get; set; } = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlroVel", "SmartBrowser");

        public static string GetFilePath(string fileName)
        {
            return System.IO.Path.Combine(Path, fileName);
        }
    }
}
