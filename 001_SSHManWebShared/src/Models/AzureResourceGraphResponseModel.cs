/*
 * Maps a tabular query response: a total record count and a data block of column descriptors and
 * rows. Each row is a string array whose positions line up with Columns by index. Lower-case JSON
 * names come from attributes. Columns and Rows stay null when the JSON omits them.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SSHManWeb.Shared.Models {
    public class AzureResourceGraphResponseModel {
        [JsonPropertyName("totalRecords")]
        public int TotalRecords { get; set; }
        [JsonPropertyName("data")]
        public AzureGraphData Data { get; set; }
    }

    public class AzureGraphData {
        [JsonPropertyName("columns")]
        public List<AzureResourceGraphColumn> Columns { get; set; }
        [JsonPropertyName("rows")]
        public List<string[]> Rows { get; set; }
    }

    public class AzureResourceGraphColumn {
        [JsonPropertyName("name")]
        public string Name { get; set; }
        [JsonPropertyName("type")]
        public string Type { get; set; }
    }

}
