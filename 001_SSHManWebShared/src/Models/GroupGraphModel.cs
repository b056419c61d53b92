/*
 * Holds a group's display name and ID, bound by property name without attributes.
 */
namespace SSHManWeb.Shared.Models
{
	public class GroupGraphModel
	{
		#region Properties

		public string DisplayName { get; set; }
		public string Id { get; set; }

		#endregion

		#region Constructors

		public GroupGraphModel()
		{
		}

		#endregion
	}
}
