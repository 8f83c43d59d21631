using AlroVel.Common.Authorization;

namespace AlroVel.Common.Command
{
    /// <summary>
    /// A command that needs a permission of the signed-in user in the cloud edition.
    /// </summary>
    public interface ICommandStartEnabler
    {
        IPermission Permission { get; set; }
    }
}
