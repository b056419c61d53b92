/*
 * Wraps a list of groups under a property named value.
 */
namespace SSHManWeb.Shared.Models
{
	public class GroupListGraphModel
	{
		#region Properties

		public List<GroupGraphModel> value { get; set; }

		#endregion

		#region Constructors

		public GroupListGraphModel()
		{
		}

		#endregion
	}
}
