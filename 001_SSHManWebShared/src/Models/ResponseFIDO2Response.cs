namespace SSHManWeb.Shared.Models
{
	/// <summary>
	/// JSON names are lower camel case to match the browser payload; both properties are null until
	/// set.
	/// </summary>
	public class ResponseFIDO2Response
	{
		#region Properties

		[JsonPropertyName("clientDataJSON")]
		public string ClientDataJSON { get; set; }

		[JsonPropertyName("attestationObject")]
		public string AttestationObject { get; set; }

		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="ResponseFIDO2Response" /> class.</summary>
		[JsonConstructor]
		public ResponseFIDO2Response() { }

		/// <summary>Initializes a new instance of the <see cref="ResponseFIDO2Response" /> class.</summary>
		public ResponseFIDO2Response(string clientDataJSON, string attestationObject)
		{
			this.ClientDataJSON = clientDataJSON;
			this.AttestationObject = attestationObject;
		}

		#endregion
	}
}
