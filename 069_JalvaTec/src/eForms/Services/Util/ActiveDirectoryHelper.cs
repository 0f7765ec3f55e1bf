/*
 * Checks Active Directory credentials and lists a user's groups. Each method picks one of two
 * paths from the server string: an IP literal gets a direct LDAP bind with the caller's
 * credentials, and any other value is treated as a domain name and handled through a
 * PrincipalContext. Both LDAP paths build their sAMAccountName filter through
 * EscapeLdapFilterValue. Neither public method lets an exception escape: validation turns any
 * failure into false, and group listing returns whatever it had already collected.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Net;
using System.Linq;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.eForms.Services.Util
{
    public class ActiveDirectoryHelper
    {
        /// <summary>
        /// Metodo responsavel por efetuar o login no ActiveDirectory
        /// </summary>
        public static bool ValidateAD(string userName, string password, string server)
        {
            // Every exception ends in the catch and yields false, including a failed bind, an
            // unreachable server or a null Enabled value.
            try
            {
                // A server given as an IP literal is not resolved as a domain, so it goes through
                // a raw LDAP bind instead.
                if (IPAddress.TryParse(server, out IPAddress ipAddress))
                {
                    using (var entry = new DirectoryEntry("LDAP://" + server, userName, password))
                    {
                        {
                            // Reading NativeObject forces the bind. Wrong credentials throw here
                            // and fall to the catch, so reaching the search means the bind
                            // succeeded.
                            object obj = entry.NativeObject;
                        }

                        using (DirectorySearcher search = new DirectorySearcher(entry))
                        {
                            search.Filter = "(sAMAccountName=" + EscapeLdapFilterValue(userName) + ")";

                            System.DirectoryServices.SearchResult result = search.FindOne();
                            // The credentials count as valid only if the bound account can also
                            // find an entry whose sAMAccountName equals the user name.
                            return (result != null);
                        }
                    }
                }
                else
                {
                    using (PrincipalContext context = new PrincipalContext(ContextType.Domain, server))
                    {
                        // Credentials are checked first, so the lookup and the status checks below
                        // only run for a correct password.
                        if (!context.ValidateCredentials(userName, password))
                            return false;

                        UserPrincipal userPrincipal = UserPrincipal.FindByIdentity(context, userName);
                        if (userPrincipal is null)
                            return false;

                        // Enabled is nullable: when it is null the negation stays null and the
                        // cast throws, which the catch turns into false. A disabled or locked-out
                        // account is rejected even with correct credentials.
                        if ((bool)!userPrincipal.Enabled || userPrincipal.IsAccountLockedOut())
                            return false;
                    }

                    return true;
                }
            }
            catch
            {
                return false;
            }          
        }

        /// <summary>
        /// Lista grupos do usuário no AD
        /// </summary>
        public static List<GroupPrincipal> GetGroups(string userName, string password, string server)
        {
            // The list is created before the try, so a failure part way through still returns the
            // groups found so far, or an empty list.
            List<GroupPrincipal> groups = new List<GroupPrincipal>();

            try
            {
                if (IPAddress.TryParse(server, out IPAddress ipAddress))
                {
                    using (var entry = new DirectoryEntry("LDAP://" + server, userName, password))
                    {
                        using (var search = new DirectorySearcher(entry))
                        {
                            search.Filter = "(sAMAccountName=" + EscapeLdapFilterValue(userName) + ")";
                            // Only memberOf is requested; it holds the distinguished name of each
                            // group the entry lists.
                            search.PropertiesToLoad.Add("memberOf");

                            System.DirectoryServices.SearchResult result = search.FindOne();
                            if (result != null && result.Properties.Contains("memberOf"))
                            {
                                foreach (string group in result.Properties["memberOf"])
                                {
                                    // Keeps the first RDN and strips its "CN=" prefix. For
                                    // example, "CN=Finance,OU=Groups,DC=corp,DC=local" becomes
                                    // "Finance".
                                    string groupName = group.Split(',')[0].Replace("CN=", "");
                                    // These principals carry only a Name, set on an object bound
                                    // to a local machine context; they are not looked up in the
                                    // directory.
                                    var groupPrincipal = new GroupPrincipal(new PrincipalContext(ContextType.Machine))
                                    {
                                        Name = groupName
                                    };
                                    groups.Add(groupPrincipal);
                                }

                            }
                        }
                    }
                }
                else
                {
                    using (var context = new PrincipalContext(ContextType.Domain, server, userName, password))
                    {
                        using (var user = UserPrincipal.FindByIdentity(context, userName))
                        {
                            if (user != null)
                            {
                                // GetAuthorizationGroups also returns groups reached through
                                // nesting, unlike the direct memberOf list read on the IP path.
                                // Groups with Local scope are skipped.
                                foreach (var group in user.GetAuthorizationGroups())
                                {
                                    if (group is GroupPrincipal groupPrincipal && groupPrincipal.GroupScope != GroupScope.Local)
                                    {
                                        groups.Add(groupPrincipal);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch
            {

            }

            return groups;
        }

        /// <summary>
        /// Escapes the characters that have meaning in an LDAP search filter as a backslash and two
        /// hex digits, so the user name cannot change the filter's structure. For example, "a*b"
        /// becomes "a\2ab". Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var builder = new StringBuilder();
            foreach (char character in value)
            {
                switch (character)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(character);
                        break;
                }
            }

            return builder.ToString();
        }
    }
}
