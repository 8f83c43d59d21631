namespace AlroVel.SmartBrowser.Common.Cloud.Models
{
    /// <summary>
    /// The signed-in user of the cloud edition; commands ask whether a user of this type holds
    /// their permission.
    /// </summary>
    public class User
    {
        public string Name { get; set; }
    }
}
