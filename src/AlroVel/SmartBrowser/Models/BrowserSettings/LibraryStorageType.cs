/*
 * Storage kinds; SelveRelCloud and CompanyCloud count as cloud in OptionsMainViewModel.IsCloud.
 */
namespace AlroVel.SmartBrowser.Models.BrowserSettings
{
    public enum LibraryStorageType
    {
        LocalXml,
        SelveRelCloud,
        WorksharedRevit,
        CompanyCloud
    }
}
