/*
 * Turns text templates into provisioning scripts that insert a CA public key and create Linux
 * accounts. CreateCloudInitScript fills {CAKEY}, {CREATELINUXUSERS} and {CREATEUSERSAUTH}, using
 * CreateLinuxUsersCloudInit for the useradd and distro-specific usermod lines and CreateUserAuth
 * for the auth_principals entries. CreateVMScript instead repeats a caller-supplied user template
 * for each principal and fills {CAKEY} and {USERSSCRIPT}. Both check their inputs first and throw
 * on empty strings or a null principal list, while an empty list yields empty user sections.
 */
using SSHManWeb.Shared.Models;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace SSHCertificatesClientSide.Services
{
    public static class ScriptCreatorService
    {
        public static string CreateCloudInitScript(String template, String caPubKey, IEnumerable<LinuxPrincipalModel> linuxPrincipals, string distro)
        {
            if (String.IsNullOrEmpty(template))
                throw new ArgumentNullException("Template cannot be empty");
            if (String.IsNullOrEmpty(caPubKey))
                throw new ArgumentNullException("CA public key cannot be empty");

            if (String.IsNullOrEmpty(distro))
                throw new ArgumentNullException("distro cannot be empty");
            if (linuxPrincipals == null)
                throw new ArgumentNullException("At least one Linux Principal is required to create a script.");

            string linuxUsers = CreateLinuxUsersCloudInit(linuxPrincipals, distro);
            // CreateUserAuth is called with true here, which gives the cloud-init list form
            // prefixed with "- ".
            string linuxPrincipalsString = CreateUserAuth(linuxPrincipals, true);
            string script = template.Replace("{CAKEY}", caPubKey).Replace("{CREATELINUXUSERS}", linuxUsers).Replace("{CREATEUSERSAUTH}", linuxPrincipalsString);
            return script;
        }

        public static string CreateVMScript(string template, string userTemplate, string userSudoTemplate, string caPublickey, IEnumerable<LinuxPrincipalModel> linuxPrincipals)
        {
            if (String.IsNullOrEmpty(template))
                throw new ArgumentException("Template cannot be empty");
            if (String.IsNullOrEmpty(caPublickey))
                throw new ArgumentException("CA public key cannot be empty");
            if (String.IsNullOrEmpty(userTemplate))
                throw new ArgumentException("User Template cannot be empty");
            if(String.IsNullOrEmpty(userSudoTemplate))
                throw new ArgumentException("User Template cannot be empty");
            if (linuxPrincipals == null)
                throw new ArgumentNullException("At least one Linux Principal is required to create a script.");

            var users = String.Empty;
            foreach (LinuxPrincipalModel linuxPrincipal in linuxPrincipals)
            {
                string user;
                // {SUDOLINE} is replaced before {USERNAME}, so any {USERNAME} placeholders inside
                // userSudoTemplate also get the principal name; e.g. a sudo principal dev1 gets
                // both its account lines and its sudo lines naming dev1.
                if (linuxPrincipal.Sudo)
                {
                    user = userTemplate.Replace("{SUDOLINE}", userSudoTemplate);
                }
                else
                {
                    user = userTemplate.Replace("{SUDOLINE}", "");
                }
                // Blocks are appended with no separator, so each template must end in its own
                // newline if its lines are to stay apart.
                users += user.Replace("{USERNAME}", linuxPrincipal.PrincipalName);
            }
            var script = template.Replace("{CAKEY}", caPublickey).Replace("{USERSSCRIPT}", users);
            return script;
        }

        private static string CreateLinuxUsersCloudInit(IEnumerable<LinuxPrincipalModel> linuxPrincipals, string distro)
        {
            var userCreation = String.Empty;
            // Built once with the distro's usermod text appended; e.g. for Ubuntu and principal
            // dev1 it yields "  - cloud-init-per once ssh-sudouser-dev1   usermod -aG sudo dev1
            // \n".
            var sudoUser = "  - cloud-init-per once ssh-sudouser-{USERNAME} " + GetDistroSudoLine(distro);
            // The name after once is distinct for each user, so cloud-init-per tracks each user's
            // command separately.
            var user = "  - cloud-init-per once ssh-user-{USERNAME} useradd {USERNAME} \n";
            foreach (LinuxPrincipalModel linuxPrincipal in linuxPrincipals)
            {
                userCreation += user.Replace("{USERNAME}", linuxPrincipal.PrincipalName);
                // The useradd line is always added before the sudo line, because usermod needs the
                // user to exist. A distro with no sudo group gets no sudo line.
                if (linuxPrincipal.Sudo && GetDistroSudoLine(distro) != string.Empty)
                {
                    userCreation += sudoUser.Replace("{USERNAME}", linuxPrincipal.PrincipalName);
                }
            }
            return userCreation;
        }

        private static string CreateUserAuth(IEnumerable<LinuxPrincipalModel> linuxPrincipals, bool cloudInit)
        {
            var users = String.Empty;
            string user ;
            // The cloud-init form prefixes "- " so that each line becomes a YAML list item; the
            // plain form is a bare shell line.
            if (cloudInit)
            {
                user = "- echo '{USERNAME}' > /etc/ssh/auth_principals/{USERNAME} \n";
            }
            else
            {
                user = "echo '{USERNAME}' > /etc/ssh/auth_principals/{USERNAME} \n";

            }
            foreach (LinuxPrincipalModel linuxPrincipal in linuxPrincipals)
            {
                // Each principal gets an auth_principals file named after it that contains only
                // its own name; e.g. dev1 writes 'dev1' to /etc/ssh/auth_principals/dev1.
                users += user.Replace("{USERNAME}", linuxPrincipal.PrincipalName);
            }
            return users;
        }

        /// <summary>
        /// Unknown distros get an empty string, so sudo users are created with no sudo group.
        /// </summary>
        private static string GetDistroSudoLine(string distro)
        {
            var sudoLine = string.Empty;
            // Names match case-insensitively, so "ubuntu" and "UBUNTU" both give the sudo group. A
            // null distro would throw here, which the empty check in CreateCloudInitScript
            // prevents.
            if(distro.Equals("Ubuntu",StringComparison.InvariantCultureIgnoreCase) ||  distro.Equals("Debian",StringComparison.InvariantCultureIgnoreCase))
            {
                sudoLine += "  usermod -aG sudo {USERNAME} \n";
            }
            else if(distro.Equals("CentOS",StringComparison.InvariantCultureIgnoreCase) || distro.Equals("RedHat",StringComparison.InvariantCultureIgnoreCase))
            {
                sudoLine += "  usermod -aG wheel {USERNAME} \n";
            }
            return sudoLine;

        }
    }
}
