// Stand-in for the Windows account of the user running the program (System.Security.Principal's
// WindowsIdentity and SecurityIdentifier), which only throws off Windows. Only the members
// AgentCertificateRequester calls. The SID has the usual S-1-5-21-... form, derived from the
// user's name and this machine's name, so it is the same on every run for that user.
using System.Security.Cryptography;
using System.Text;

namespace System.Security.Principal
{
    public class WindowsIdentity
    {
        public SecurityIdentifier User { get; private set; }

        public static WindowsIdentity GetCurrent()
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
            uint Part(int index) => BitConverter.ToUInt32(hash, index * 4);
            string sid = $"S-1-5-21-{Part(0)}-{Part(1)}-{Part(2)}-{1000 + Part(3) % 100000}";
            return new WindowsIdentity { User = new SecurityIdentifier(sid) };
        }
    }

    public class SecurityIdentifier
    {
        private readonly string _value;

        public SecurityIdentifier(string sddlForm)
        {
            _value = sddlForm;
        }

        public override string ToString()
        {
            return _value;
        }
    }
}
