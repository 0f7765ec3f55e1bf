// Stand-in for System.DirectoryServices.AccountManagement (not in Mono): PrincipalContext, UserPrincipal and
// GroupPrincipal with the members ActiveDirectoryHelper calls, done as LDAP binds and searches on the domain's
// directory server (port 389) through System.DirectoryServices.Protocols.
using System.Collections.Generic;
using System.DirectoryServices.Protocols;
using System.Net;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain,
        ApplicationDirectory
    }

    public enum GroupScope
    {
        Local,
        Global,
        Universal
    }

    /// <summary>The directory a principal lives in: a domain (its name is the LDAP server) or the machine.</summary>
    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType) : this(contextType, null, null, null) { }

        public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null, null) { }

        public PrincipalContext(ContextType contextType, string name, string userName, string password)
        {
            ContextType = contextType;
            Name = name;
            UserName = userName;
            Password = password;
        }

        public ContextType ContextType { get; }
        public string Name { get; }
        internal string UserName { get; }
        internal string Password { get; }

        /// <summary>True when the directory accepts a bind with these credentials.</summary>
        public bool ValidateCredentials(string userName, string password)
        {
            try
            {
                using (Connect(userName, password)) { }
                return true;
            }
            catch (LdapException)
            {
                return false;
            }
        }

        internal LdapConnection Connect(string userName, string password)
        {
            // ContextType is never consulted: every context, Machine included, binds over LDAP to
            // the server named by Name on port 389, whereas the real class uses the local account
            // store for ContextType.Machine.
            var connection = new LdapConnection(new LdapDirectoryIdentifier(Name, 389));
            // Uses a simple (Basic) bind; the real PrincipalContext defaults to Negotiate for
            // domain contexts.
            connection.AuthType = AuthType.Basic;
            connection.SessionOptions.ProtocolVersion = 3;
            connection.Bind(new NetworkCredential(QualifiedUser(userName), password));
            return connection;
        }

        /// <summary>A bare account name binds as user@domain.</summary>
        private string QualifiedUser(string userName)
        {
            return userName == null || userName.Contains("@") || userName.Contains("\\") || userName.Contains("=") ? userName : userName + "@" + Name;
        }

        /// <summary>Base of the domain's naming context: "corp.example" gives "DC=corp,DC=example".</summary>
        internal string BaseDn => "DC=" + string.Join(",DC=", Name.Split('.'));

        internal SearchResultEntry FindOne(string filter, params string[] attributes)
        {
            using (var connection = Connect(UserName, Password))
            {
                var response = (SearchResponse)connection.SendRequest(new SearchRequest(BaseDn, filter, Protocols.SearchScope.Subtree, attributes));
                return response.Entries.Count > 0 ? response.Entries[0] : null;
            }
        }

        internal IEnumerable<SearchResultEntry> FindAll(string filter, params string[] attributes)
        {
            using (var connection = Connect(UserName, Password))
            {
                var response = (SearchResponse)connection.SendRequest(new SearchRequest(BaseDn, filter, Protocols.SearchScope.Subtree, attributes));
                var entries = new List<SearchResultEntry>();
                foreach (SearchResultEntry entry in response.Entries)
                    entries.Add(entry);
                return entries;
            }
        }

        internal static string Escape(string value)
        {
            var escaped = new Text.StringBuilder();
            foreach (char c in value ?? string.Empty)
                escaped.Append(c == '\\' || c == '*' || c == '(' || c == ')' || c == '\0' ? "\\" + ((int)c).ToString("x2") : c.ToString());
            return escaped.ToString();
        }

        public void Dispose() { }
    }

    public abstract class Principal : IDisposable
    {
        protected Principal(PrincipalContext context)
        {
            Context = context;
        }

        public PrincipalContext Context { get; }
        public string Name { get; set; }
        public string SamAccountName { get; set; }
        public string DistinguishedName { get; set; }

        internal static string Value(SearchResultEntry entry, string attribute)
        {
            return entry.Attributes.Contains(attribute) && entry.Attributes[attribute].Count > 0 ? entry.Attributes[attribute][0].ToString() : null;
        }

        public void Dispose() { }
    }

    public class UserPrincipal : Principal
    {
        private long _accountControl;
        private long _lockoutTime;

        private UserPrincipal(PrincipalContext context) : base(context) { }

        /// <summary>The account whose sAMAccountName (or user@domain) is identity, or null.</summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identity)
        {
            string account = identity.Contains("\\") ? identity.Substring(identity.IndexOf('\\') + 1) : identity;
            string filter = string.Format("(&(objectClass=user)(|(sAMAccountName={0})(userPrincipalName={0})))", PrincipalContext.Escape(account));
            // When several entries match, this takes the first one; the real FindByIdentity throws
            // MultipleMatchesException.
            SearchResultEntry entry = context.FindOne(filter, "sAMAccountName", "cn", "userAccountControl", "lockoutTime");
            if (entry == null)
                return null;
            long.TryParse(Value(entry, "userAccountControl"), out long control);
            long.TryParse(Value(entry, "lockoutTime"), out long lockout);
            return new UserPrincipal(context)
            {
                Name = Value(entry, "cn"),
                SamAccountName = Value(entry, "sAMAccountName"),
                DistinguishedName = entry.DistinguishedName,
                _accountControl = control,
                _lockoutTime = lockout
            };
        }

        /// <summary>False when the ACCOUNTDISABLE bit (2) of userAccountControl is set.</summary>
        public bool? Enabled => (_accountControl & 2) == 0;

        /// <summary>
        /// Any nonzero lockoutTime reads as locked here, including a lockout whose duration has
        /// already passed; the real method takes the domain's lockout duration into account.
        /// </summary>
        public bool IsAccountLockedOut() => _lockoutTime > 0;

        /// <summary>The groups the account belongs to, nested ones included (LDAP_MATCHING_RULE_IN_CHAIN).</summary>
        public IEnumerable<Principal> GetAuthorizationGroups()
        {
            // The member chain matches every group type, distribution groups included, and never
            // the primary group held in primaryGroupID. The real method returns security groups
            // only, with the primary group among them.
            string filter = string.Format("(&(objectClass=group)(member:1.2.840.113556.1.4.1941:={0}))", PrincipalContext.Escape(DistinguishedName));
            var groups = new List<Principal>();
            foreach (SearchResultEntry entry in Context.FindAll(filter, "cn", "sAMAccountName", "groupType"))
            {
                long.TryParse(Value(entry, "groupType"), out long groupType);
                groups.Add(new GroupPrincipal(Context)
                {
                    Name = Value(entry, "cn"),
                    SamAccountName = Value(entry, "sAMAccountName"),
                    DistinguishedName = entry.DistinguishedName,
                    // groupType flags: 2 global, 4 domain local, 8 universal.
                    GroupScope = (groupType & 4) != 0 ? GroupScope.Local : (groupType & 8) != 0 ? GroupScope.Universal : GroupScope.Global
                });
            }
            return groups;
        }
    }

    public class GroupPrincipal : Principal
    {
        public GroupPrincipal(PrincipalContext context) : base(context) { }

        public GroupScope? GroupScope { get; set; }
    }
}
