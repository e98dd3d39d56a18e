using System.Collections.Generic;
using System.Threading.Tasks;
using Ixdalin.Vms.Shared.WebServices.Contracts.Shared;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.Alarms
{
    /// <summary>
    /// Interface of a publisher of alarm comments.
    /// </summary>
    public interface IAlarmCommentPublisher
    {
        /// <summary>
        /// Publishes an alarm comment.
        /// </summary>
        /// <param name="alarm">Alarm to attach the comment.</param>
        /// <param name="comment">Alarm comment.</param>
        /// <returns>Task</returns>
        Task PublishCommentAsync(IAlarmItem alarm, string comment);

        /// <summary>
        /// Publishes an alarm comment with an overridden user info.
        /// Note that this is done at this point because otherwise the override cannot be enforced.
        /// Other communication (status changes) rely on session data in some hidden places.
        /// </summary>
        /// <param name="alarm">Alarm to attach the comment.</param>
        /// <param name="comment">Alarm comment.</param>
        /// <param name="userInfo">Information about the user currently logged on.
        /// Note that this includes the local user in case it differs from the user authenticated as <see cref="Session"/>.</param>
        /// <returns>Task</returns>
        Task PublishCommentAsync(IAlarmItem alarm, string comment, UserInfo userInfo);

        /// <summary>
        /// Publishes an alarm comment for multiple alarms.
        /// </summary>
        /// <param name="alarms">Alarms to attach the comment.</param>
        /// <param name="comment">Alarm comment.</param>
        /// <returns>Task</returns>
        Task PublishCommentAsync(IEnumerable<IAlarmItem> alarms, string comment);
    }
}
