/*
 * Carries AWS access keys and a GitHub tester password as JSON; it can be built empty, copied from
 * another instance, taken from a DBHostedLocation, or set from three strings.
 */
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models;

public class SharedDeploymentCredentials
{
	[JsonPropertyName("AWSAccessKeyID")]
	public string AWSAccessKeyID { get; set; }
	[JsonPropertyName("AWSSecretAccessKey")]
	public string AWSSecretAccessKey { get; set; }

	[JsonPropertyName("GitHubTesterPassword")]
	public string GitHubTesterPassword { get; set; }

	/// <summary>
	/// Leaves all three properties null until set, as System.Text.Json does when it deserializes
	/// through it.
	/// </summary>
	public SharedDeploymentCredentials()
	{
	}

	/// <summary>
	/// Copies the three strings; a null argument throws NullReferenceException.
	/// </summary>
	public SharedDeploymentCredentials(SharedDeploymentCredentials credentials)
	{
		AWSAccessKeyID = credentials.AWSAccessKeyID;
		AWSSecretAccessKey = credentials.AWSSecretAccessKey;
		GitHubTesterPassword = credentials.GitHubTesterPassword;
	}

	public SharedDeploymentCredentials(DBHostedLocation location)
	{
		AWSAccessKeyID = location.AWSAccessKeyID;
		AWSSecretAccessKey = location.AWSSecretAccessKey;
		GitHubTesterPassword = location.GitHubTesterPassword;
	}

	public SharedDeploymentCredentials(string awsAccessKeyID, string awsSecretAccessKey, string gitHubTesterPassword)
	{
		AWSAccessKeyID = awsAccessKeyID;
		AWSSecretAccessKey = awsSecretAccessKey;
		GitHubTesterPassword = gitHubTesterPassword;
	}
}
