/*
 * Decides which of two services, identity and networking, a download offers, and maps that choice
 * to and from query-string values. Selecting neither is read as selecting both. Both is written
 * back as an empty list, so an empty or missing query round-trips unchanged.
 */
using System.Collections.Generic;
using System.Linq;

namespace SSHManWeb.Shared.Models;

public class CyretroConnectDownloadServices
{
    public CyretroConnectDownloadServices(bool offersIdentity, bool offersNetworking)
    {
        bool pandasNoSelection = !offersIdentity && !offersNetworking;
        OffersIdentity = offersIdentity || pandasNoSelection;
        OffersNetworking = offersNetworking || pandasNoSelection;
    }

    public CyretroConnectDownloadServices(IEnumerable<string>? serviceQueryValues)
        : this(ContainsService(serviceQueryValues, "identity"), ContainsService(serviceQueryValues, "networking"))
    {
    }

    public bool OffersIdentity { get; }

    public bool OffersNetworking { get; }

    public List<string> GetServiceQueryValues()
    {
        List<string> serviceQueryValues = new();

        // Returning nothing for both mirrors the constructor's rule that an empty selection means
        // both.
        if (OffersIdentity && OffersNetworking)
        {
            return serviceQueryValues;
        }

        if (OffersIdentity)
        {
            serviceQueryValues.Add("identity");
        }

        if (OffersNetworking)
        {
            serviceQueryValues.Add("networking");
        }

        return serviceQueryValues;
    }

    private static bool ContainsService(IEnumerable<string>? serviceQueryValues, string service)
    {
        if (serviceQueryValues is null)
        {
            return false;
        }

        // Each value is trimmed and compared ignoring case, so " Networking" matches networking;
        // null entries never match.
        return serviceQueryValues.Any(serviceQueryValue => string.Equals(serviceQueryValue?.Trim(), service, System.StringComparison.OrdinalIgnoreCase));
    }
}
