using System.Reflection;

namespace AlroVel.Utilities.AppDomainUtils
{
    public static class ConfigAppDomain
    {
        /// <summary>
        /// The add-in's display name: the product name of its assembly.
        /// </summary>
        public static string GetComponentDisplayName() =>
            typeof(ConfigAppDomain).Assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
    }
}
