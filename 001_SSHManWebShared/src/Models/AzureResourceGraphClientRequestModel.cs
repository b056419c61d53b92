/*
 * Holds a query text and the subscription ids it targets; Subscriptions starts as an empty list,
 * not null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models {
    public class AzureResourceGraphClientRequestModel {
        public string Query { get; set; }
        public List<string> Subscriptions { get; set; } = new List<string>();
        public AzureResourceGraphClientRequestModel() { }
    }
}
