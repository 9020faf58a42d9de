/*
 * Names the two project states, numbered from one rather than zero.
 */
namespace Braradex.Apps.Mapper.Windows.Binding
{
    public enum ProjectStatus{
        /// <summary>
        /// Edit gets 2 implicitly, and default(ProjectStatus) is 0, which matches neither member.
        /// </summary>
        New = 1,Edit
    }
}
