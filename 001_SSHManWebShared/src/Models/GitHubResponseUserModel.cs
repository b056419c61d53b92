/*
 * Mirrors a nested JSON response through lowercase property names: resource, then
 * samlIdentityProvider, then externalIdentities with a page of nodes and page info. Each node can
 * carry a SCIM identity, a SAML identity and a user login. The classes only hold data, so reaching
 * a login means walking resource.samlIdentityProvider.externalIdentities.nodes and then each
 * node's user, and any level is null when the JSON omits it.
 */
namespace SSHManWeb.Shared.Models
{
	public class GitHubResponseUserModel
	{
		#region Properties

		[JsonPropertyName("resource")]
		public SAMLResource resource { get; set; }

		#endregion

		#region Constructors

		public GitHubResponseUserModel()
		{
		}

		#endregion
	}

	public class SAMLResource
	{
		#region Properties

		[JsonPropertyName("samlIdentityProvider")]
		public Samlidentityprovider samlIdentityProvider { get; set; }

		#endregion

		#region Constructors

		public SAMLResource()
		{
		}

		#endregion
	}

	public class Samlidentityprovider
	{
		#region Properties

		[JsonPropertyName("externalIdentities")]
		public Externalidentities externalIdentities { get; set; }

		#endregion

		#region Constructors

		public Samlidentityprovider()
		{
		}

		#endregion
	}

	public class Externalidentities
	{
		#region Properties

		/// <summary>
		/// One entry per returned identity; null rather than empty when the JSON omits the array.
		/// </summary>
		[JsonPropertyName("nodes")]
		public Node[] nodes { get; set; }

		[JsonPropertyName("pageInfo")]
		public Pageinfo pageInfo { get; set; }

		#endregion

		#region Constructors

		public Externalidentities()
		{
		}

		#endregion
	}

	public class Pageinfo
	{
		#region Properties

		[JsonPropertyName("endCursor")]
		public string endCursor { get; set; }

		/// <summary>
		/// Read together with endCursor to tell whether more nodes remain beyond this page.
		/// </summary>
		[JsonPropertyName("hasNextPage")]
		public bool hasNextPage { get; set; }

		#endregion

		#region Constructors

		public Pageinfo()
		{
		}

		#endregion
	}


	public class Node
	{
		#region Properties

		[JsonPropertyName("scimIdentity")]
		public Scimidentity scimIdentity { get; set; }

		[JsonPropertyName("samlIdentity")]
		public Samlidentity samlIdentity { get; set; }

		[JsonPropertyName("user")]
		public User user { get; set; }

		#endregion

		#region Constructors

		public Node()
		{
		}

		#endregion
	}

	public class Scimidentity
	{
		#region Properties

		/// <summary>
		/// Typed as object, so System.Text.Json keeps a non-null value as a JsonElement rather than
		/// converting it to a string.
		/// </summary>
		[JsonPropertyName("username")]
		public object username { get; set; }

		#endregion

		#region Constructors

		public Scimidentity()
		{
		}

		#endregion
	}

	public class Samlidentity
	{
		#region Properties

		[JsonPropertyName("nameId")]
		public string nameId { get; set; }

		#endregion

		#region Constructors

		public Samlidentity()
		{
		}

		#endregion
	}

	public class User
	{
		#region Properties

		[JsonPropertyName("login")]
		public string login { get; set; }

		#endregion

		#region Constructors

		public User()
		{
		}

		#endregion
	}
}
