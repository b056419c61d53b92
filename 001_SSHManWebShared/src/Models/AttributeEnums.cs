/*
 * Groups fixed choice lists for text-valued attributes, with one nested static class per
 * attribute. Each nested class declares its choices as string constants and then gathers them into
 * a Values list in the same order. Callers can compare against one named constant or take the
 * whole list. The constants hold display text with spaces, dots and mixed case, such as "ISDN
 * Async V.120", so any matching against stored text must use these exact strings.
 */
using System.Collections.Generic;

namespace SSHManWeb.Shared.Models
{
    /// <summary>
    /// Only a container with no state of its own; each nested class builds its own Values list
    /// independently of the others.
    /// </summary>
    public static class AttributeEnums
    {
        /// <summary>
        /// Port kinds, 44 constants. The text varies in style, for example "Wireless - IEEE 802.11"
        /// has spaces around the dash while "ADSL-CAP" has none, so values should come from these
        /// constants rather than be retyped.
        /// </summary>
        public static class NasPortType
        {
            public const string Async = "Async";
            public const string Sync = "Sync";
            public const string IsdnSync = "ISDN Sync";
            public const string IsdnAsyncV120 = "ISDN Async V.120";
            public const string IsdnAsyncV110 = "ISDN Async V.110";
            public const string Virtual = "Virtual";
            public const string Piafs = "PIAFS";
            public const string HdlcClearChannel = "HDLC Clear Channel";
            public const string X25 = "X.25";
            public const string X75 = "X.75";
            public const string G3Fax = "G.3 Fax";
            public const string Sdsl = "SDSL";
            public const string AdslCap = "ADSL-CAP";
            public const string AdslDmt = "ADSL-DMT";
            public const string Idsl = "IDSL";
            public const string Ethernet = "Ethernet";
            public const string XDsl = "xDSL";
            public const string Cable = "Cable";
            public const string WirelessOther = "Wireless - Other";
            public const string WirelessIeee80211 = "Wireless - IEEE 802.11";
            public const string TokenRing = "Token-Ring";
            public const string Fddi = "FDDI";
            public const string WirelessCdma2000 = "Wireless - CDMA2000";
            public const string WirelessUmts = "Wireless - UMTS";
            public const string WirelessOneXEv = "Wireless - 1X-EV";
            public const string Iapp = "IAPP";
            public const string Fttp = "FTTP";
            public const string WirelessIeee80216 = "Wireless - IEEE 802.16";
            public const string WirelessIeee80220 = "Wireless - IEEE 802.20";
            public const string WirelessIeee80222 = "Wireless - IEEE 802.22";
            public const string PppOverAtm = "PPPoA";
            public const string PppOverEthernetOverAtm = "PPPoEoA";
            public const string PppOverEthernetOverEthernet = "PPPoEoE";
            public const string PppOverEthernetOverVlan = "PPPoEoVLAN";
            public const string PppOverEthernetOverQinQ = "PPPoEoQinQ";
            public const string XPon = "xPON";
            public const string WirelessXgp = "Wireless - XGP";
            public const string WimaxPreRelease8Iwk = "WiMAX Pre-Release 8 IWK Function";
            public const string WimaxWifiIwk = "WIMAX-WIFI-IWK";
            public const string WimaxSff = "WIMAX-SFF";
            public const string WimaxHaLma = "WIMAX-HA-LMA";
            public const string WimaxDhcp = "WIMAX-DHCP";
            public const string WimaxLbs = "WIMAX-LBS";
            public const string WimaxWvs = "WIMAX-WVS";
            /// <summary>
            /// Lists all 44 constants above once each, in declaration order, so Values[0] is
            /// "Async" and Values[43] is "WIMAX-WVS". A new constant appears here only if it is
            /// also added to this list. The field cannot be reassigned, but the List itself can
            /// still be changed, and any change is seen by every user in the process.
            /// </summary>
            public static readonly List<string> Values = [
                Async,
                Sync,
                IsdnSync,
                IsdnAsyncV120,
                IsdnAsyncV110,
                Virtual,
                Piafs,
                HdlcClearChannel,
                X25,
                X75,
                G3Fax,
                Sdsl,
                AdslCap,
                AdslDmt,
                Idsl,
                Ethernet,
                XDsl,
                Cable,
                WirelessOther,
                WirelessIeee80211,
                TokenRing,
                Fddi,
                WirelessCdma2000,
                WirelessUmts,
                WirelessOneXEv,
                Iapp,
                Fttp,
                WirelessIeee80216,
                WirelessIeee80220,
                WirelessIeee80222,
                PppOverAtm,
                PppOverEthernetOverAtm,
                PppOverEthernetOverEthernet,
                PppOverEthernetOverVlan,
                PppOverEthernetOverQinQ,
                XPon,
                WirelessXgp,
                WimaxPreRelease8Iwk,
                WimaxWifiIwk,
                WimaxSff,
                WimaxHaLma,
                WimaxDhcp,
                WimaxLbs,
                WimaxWvs,
            ];
        }

        /// <summary>
        /// Tunnel kinds, 13 constants. Most are short upper-case codes such as "L2TP", while the
        /// last two are spelled-out phrases.
        /// </summary>
        public static class TunnelType
        {
            public const string Pptp = "PPTP";
            public const string L2F = "L2F";
            public const string L2TP = "L2TP";
            public const string Atmp = "ATMP";
            public const string Vtp = "VTP";
            public const string Ah = "AH";
            public const string IpIp = "IP-IP";
            public const string MinIpIp = "MIN-IP-IP";
            public const string Esp = "ESP";
            public const string Gre = "GRE";
            public const string Dvs = "DVS";
            public const string IpInIpTunn = "IP-in-IP Tunneling";
            public const string VirtualLan = "Virtual LAN";
            /// <summary>
            /// Holds all 13 tunnel constants in declaration order, ending with "Virtual LAN" at
            /// index 12; keep it in step with the constants above.
            /// </summary>
            public static readonly List<string> Values = [ 
                Pptp,
                L2F,
                L2TP,
                Atmp,
                Vtp,
                Ah,
                IpIp,
                MinIpIp,
                Esp,
                Gre,
                Dvs,
                IpInIpTunn,
                VirtualLan
            ];
        }

        /// <summary>
        /// Tunnel medium kinds, 15 constants, ranging from "IPv4" to the long phrase "E.164 with
        /// NSAP format subaddress".
        /// </summary>
        public static class TunnelMediumType
        {
            public const string IPv4 = "IPv4";
            public const string IPv6 = "IPv6";
            public const string Nsap = "NSAP";
            public const string Hdlc = "HDLC";
            public const string Bbn1822 = "BBN 1822";
            public const string Ieee802 = "IEEE 802";
            public const string E163 = "E.163";
            public const string E164 = "E.164";
            public const string F69 = "F.69";
            public const string X121 = "X.121";
            public const string Ipx = "IPX";
            public const string Appletalk = "Appletalk";
            public const string Decnet4 = "Decnet IV";
            public const string BanyanVines = "Banyan Vines";
            public const string E164wNsap = "E.164 with NSAP format subaddress";
            /// <summary>
            /// All 15 medium constants in declaration order; "IPv4" is index 0 and "IPv6" is index
            /// 1.
            /// </summary>
            public static readonly List<string> Values = [ 
                IPv4,
                IPv6,
                Nsap,
                Hdlc,
                Bbn1822,
                Ieee802,
                E163,
                E164,
                F69,
                X121,
                Ipx,
                Appletalk,
                Decnet4,
                BanyanVines,
                E164wNsap,
            ];
        }

        /// <summary>
        /// Service kinds, 19 constants. Several differ only by a prefix, such as "Login" and
        /// "Callback Login", so matching must compare the full string, not a prefix or substring.
        /// </summary>
        public static class ServiceType
        {
            public const string Login = "Login";
            public const string Framed = "Framed";
            public const string CallbackLogin = "Callback Login";
            public const string CallbackFramed = "Callback Framed";
            public const string Outbound = "Outbound";
            public const string Administrative = "Administrative";
            public const string NasPrompt = "NAS Prompt";
            public const string AuthenticateOnly = "Authenticate Only";
            public const string CallbackNasPrompt = "Callback NAS Prompt";
            public const string CallCheck = "Call Check";
            public const string CallbackAdministrative = "Callback Administrative";
            public const string Voice = "Voice";
            public const string Fax = "Fax";
            public const string ModemRelay = "Modem Relay";
            public const string IappRegister = "IAPP-Register";
            public const string IappApCheck = "IAPP-AP-Check";
            public const string AuthorizeOnly = "Authorize Only";
            public const string FramedManagement = "Framed-Management";
            public const string AdditionalAuthorization = "Additional-Authorization";
            /// <summary>
            /// All 19 service constants in declaration order, from "Login" at index 0 to
            /// "Additional-Authorization" at index 18.
            /// </summary>
            public static readonly List<string> Values = [ 
                Login,
                Framed,
                CallbackLogin,
                CallbackFramed,
                Outbound,
                Administrative,
                NasPrompt,
                AuthenticateOnly,
                CallbackNasPrompt,
                CallCheck,
                CallbackAdministrative,
                Voice,
                Fax,
                ModemRelay,
                IappRegister,
                IappApCheck,
                AuthorizeOnly,
                FramedManagement,
                AdditionalAuthorization
            ];
        }

        /// <summary>
        /// Six service kinds, each a single PascalCase word such as "NetworkOnly", unlike the
        /// spaced text used by the other nested classes.
        /// </summary>
        public static class ApcServiceType
        {
            public const string Admin = "Admin";
            public const string Device = "Device";
            public const string ReadOnly = "ReadOnly";
            public const string Outlet = "Outlet";
            public const string Card = "Card";
            public const string NetworkOnly = "NetworkOnly";
            /// <summary>
            /// All six constants in declaration order, with "Admin" first and "NetworkOnly" last.
            /// </summary>
            public static readonly List<string> Values = [
                Admin,
                Device,
                ReadOnly,
                Outlet,
                Card,
                NetworkOnly
            ];
        }
    }
}
