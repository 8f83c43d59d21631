// Stand-ins for the outside services: analytics (records events locally, no network), sign-in
// (knows no signed-in user unless a test's own call sets one) and the cloud library reader
// (reaches no server: it has no workspaces).
using Autodesk.Revit.UI;

namespace AlroVel.DataAnalytics.GoogleAnalytics
{
    public static class Ga4Helper
    {
        public static List<string> RecordedEvents { get; } = new List<string>();

        public static void SendSuccessEventToGa(string name, string label = null) =>
            RecordedEvents.Add("success " + name + (label == null ? "" : " " + label));

        public static void SendFailedEventToGa(string name) => RecordedEvents.Add("failed " + name);
    }
}

namespace AlroVel.Common.Authorization
{
    public interface IPermission
    {
        string Name { get; }
    }

    public class IdentityManager
    {
        public class Permission : IPermission
        {
            public string Name { get; set; }
        }

        private static readonly HashSet<string> _granted = new HashSet<string>();

        public static object SignedInUser { get; private set; }

        public static void SignIn(object user, params string[] permissions)
        {
            SignedInUser = user;
            _granted.Clear();
            _granted.UnionWith(permissions);
        }

        public static void SignOut() => SignIn(null);

        public static bool Holds(IPermission permission) =>
            SignedInUser != null && permission != null && _granted.Contains(permission.Name);
    }

    public static class UIApplicationAuthorizationExtensions
    {
        /// <summary>
        /// True when the signed-in user is of type TUser and holds the permission.
        /// </summary>
        public static bool CanHandle<TUser>(this UIApplication uiApp, IPermission permission) =>
            IdentityManager.SignedInUser is TUser && IdentityManager.Holds(permission);
    }
}

namespace AlroVel.SmartBrowser.DAL.LibraryReaders.Cloud
{
    public class CloudLibraryInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>This stand-in reaches no cloud account, so it reads no workspaces and no libraries.</summary>
    public class CloudReader
    {
        public CloudReader SetWorkspaceIdsToFilter(params string[] ids) => this;

        public List<CloudLibraryInfo> GetLibraries() => new List<CloudLibraryInfo>();
    }
}
