/*
 * Wraps a list of SPGraphModel items in one property named value.
 */
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models;

public class SPListGraphModel
{
    public List<SPGraphModel> value { get; set; }
}
