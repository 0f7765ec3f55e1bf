/*
 * Reads organizational units, users, groups and memberships from a directory through
 * System.DirectoryServices and returns each result as a DataSet holding one table. Each public
 * lookup first checks whether the path contains "WinNT". Such paths are walked as ADSI WinNT
 * entries through their children and the Members method, while other paths are searched with LDAP
 * filters using the given credentials. User rows from LDAP searches are completed by ReturnUser,
 * which costs one extra search per user. Caller-supplied values pass through EscapeLdapFilterValue
 * before they enter an LDAP filter. Group and account names are taken from distinguished names as
 * the text between the first three characters and the first comma.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.Text;

namespace JalvaTec.Services.Business.User
{
	public class AdsiAccountProvider
	{
		/// <summary>
		/// Retrieve OUs
		/// </summary>
		/// <param name="stringPath"></param>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <param name="subTree"></param>
		/// <returns></returns>
		public DataSet RetrieveObjects(string stringPath, string userName, string password, bool subTree)
		{
			// For WinNT paths no OU search is done: the result is an empty OUs table with the same
			// Name column as the LDAP branch, so callers see the same schema either way.
			if (stringPath.IndexOf("WinNT") >= 0)
			{
				DataSet retorno = new DataSet();
				DataTable oou_path = new DataTable("OUs");
				oou_path.Columns.Add("Name", Type.GetType("System.String"));
				retorno.Tables.Add(oou_path);
				return retorno;
			}
			
			// create AdsiLocate object
			var myworkingDirectoryEntry = new DirectoryEntry(stringPath, userName, password);
			var mysearcher = new DirectorySearcher(myworkingDirectoryEntry);

			// define general properties and search conditions to use
			mysearcher.PropertiesToLoad.Add("name");
			// Matches every organizational unit that has a name; only the name attribute is
			// loaded, and each row takes its first value.
			mysearcher.Filter = "(&(name=*)(objectCategory=Organizationalunit))";

			// define search mode
			if (subTree)
			{
				// Subtree reaches OUs nested at any depth below stringPath; OneLevel reaches only
				// those directly under it.
				mysearcher.SearchScope = SearchScope.Subtree;
			}
			else
			{
				mysearcher.SearchScope = SearchScope.OneLevel;
			}

			// run the search
			SearchResultCollection mysearches = mysearcher.FindAll();

			DataTable ou_path = new DataTable("OUs");
			ou_path.Columns.Add("Name", Type.GetType("System.String"));

			DataRow ou_pathRow;
			foreach (SearchResult mysearch in mysearches)
			{
				ou_pathRow = ou_path.NewRow();
				ou_pathRow["Name"] = mysearch.Properties["name"][0];
				ou_path.Rows.Add(ou_pathRow);
			}

			DataSet ds = new DataSet();
			ds.Tables.Add(ou_path);
			return ds;
		}

		/// <summary>
		/// Retrieve Groups or Users
		/// </summary>
		/// <param name="stringPath"></param>
		/// <param name="userName"></param>
		/// <param name="password"></param>
		/// <param name="domainName"></param> 
		/// <param name="searchCondition"></param>
		/// <param name="maxResults"></param>
		/// <returns></returns>
		public DataSet RetrieveAccounts(string stringPath, string domainName, string userName, string password, string searchCondition, int maxResults) 
		{
			// WinNT branch: accounts are found by enumerating entries rather than by searching,
			// and userName, password and maxResults are not used.
			if (stringPath.IndexOf("WinNT") >= 0)
			{
				// cria multiplos usuarios/grupos de acordo com a condição informada
				DataTable retorno = new DataTable("Usuarios");
				retorno.Columns.Add("LogonName", Type.GetType("System.String"));
				retorno.Columns.Add("FullName", Type.GetType("System.String"));
				retorno.Columns.Add("IsGroup", Type.GetType("System.Boolean"));
				retorno.Columns.Add("PathAccount", Type.GetType("System.String"));

				DataRow drow;
				DirectoryEntry workingDirectoryEntry;
				
				//busca por nome especifico
				if (searchCondition.Trim() != "")
				{
					// A non-blank term binds to the named entry itself; if that entry is a user or
					// group it becomes the first row, and the loop below then adds that entry's
					// children as well.
					workingDirectoryEntry = new DirectoryEntry(stringPath + "/" + searchCondition);
					switch (workingDirectoryEntry.SchemaClassName.ToLower())
					{
						case "user":
							drow = retorno.NewRow();
							drow["LogonName"] = workingDirectoryEntry.Properties["Name"][0];
							drow["FullName"] = workingDirectoryEntry.Properties["FullName"][0];
							drow["IsGroup"] = false;
							drow["PathAccount"] = domainName + "\\" + workingDirectoryEntry.Properties["Name"][0];
							retorno.Rows.Add(drow);
							break;
						case "group":
							drow = retorno.NewRow();
							drow["LogonName"] = workingDirectoryEntry.Properties["Name"][0];
							// For groups the name fills both LogonName and FullName.
							drow["FullName"] = workingDirectoryEntry.Properties["Name"][0];
							drow["IsGroup"] = true;
							drow["PathAccount"] = domainName + "\\" + workingDirectoryEntry.Properties["Name"][0];
							retorno.Rows.Add(drow);
							break;
					}
				}
				else
				{
					workingDirectoryEntry = new DirectoryEntry(stringPath);
				}
				
				// Only user and group children produce rows; other schema classes are skipped.
				foreach (DirectoryEntry DirectoryObject in workingDirectoryEntry.Children)
				{
					switch(DirectoryObject.SchemaClassName.ToLower())
					{
						case "user":
							drow = retorno.NewRow();
							drow["LogonName"] = DirectoryObject.Properties["Name"][0];
							drow["FullName"] = DirectoryObject.Properties["FullName"][0];
							drow["IsGroup"] = false;
							drow["PathAccount"] = domainName + "\\" + DirectoryObject.Properties["Name"][0];
							retorno.Rows.Add(drow);
							break;
						case "group":
							drow = retorno.NewRow();
							drow["LogonName"] = DirectoryObject.Properties["Name"][0];
							drow["FullName"] = DirectoryObject.Properties["Name"][0];
							drow["IsGroup"] = true;
							drow["PathAccount"] = domainName + "\\" + DirectoryObject.Properties["Name"][0];
							retorno.Rows.Add(drow);
							break;
					}
				}

				//monta o dataset
				DataSet ds = new DataSet();
				ds.Tables.Add(retorno);
				return ds;
			}
			
			// create AdsiLocate object
			
			var myworkingDirectoryEntry = new DirectoryEntry(stringPath, userName, password);
			var mysearcher = new DirectorySearcher(myworkingDirectoryEntry);
			mysearcher.PropertiesToLoad.Add("name");
			mysearcher.PropertiesToLoad.Add("objectcategory");

			// define search size
			if (maxResults >= 0)
			{
				// A negative maxResults leaves SizeLimit untouched; zero is passed through, and
				// DirectorySearcher then applies the server's default limit.
				mysearcher.SizeLimit = maxResults;
			}
			
			if (searchCondition.Trim() != "")
			{
				// The term is a prefix: a term ab matches persons whose samaccountname starts with
				// ab and groups whose name starts with ab, and because of the escaping any * typed
				// by the caller is matched literally rather than as a wildcard.
				string escapedCondition = EscapeLdapFilterValue(searchCondition);
				mysearcher.Filter = "(| "+
										"(& " +
											"(objectCategory=Person)" +
											"(samaccountname=" + escapedCondition + "*) " +
										") "+
										"(& " +
											"(objectCategory=Group) " +
											"(name=" + escapedCondition + "*) " +
										") "+
									") ";
			}
			else
			{
				// With no term, every group is listed, plus any object that is both a user and a person.
				mysearcher.Filter = "(| "+
										"(& (objectclass=Group)(objectcategory=Group)) " +
										"(& (objectclass=user)" +
										"(objectcategory=person)) " +
									")";
			}
			
			// Only entries directly under stringPath are returned, not those in nested containers.
			mysearcher.SearchScope = SearchScope.OneLevel;

			// run the search
			SearchResultCollection mysearches = mysearcher.FindAll();

			DataTable retorno1 = new DataTable("Usuarios");
			retorno1.Columns.Add("LogonName", Type.GetType("System.String"));
			retorno1.Columns.Add("FullName", Type.GetType("System.String"));
			retorno1.Columns.Add("IsGroup", Type.GetType("System.Boolean"));
			retorno1.Columns.Add("PathAccount", Type.GetType("System.String"));

			DataRow drow1;
			var pos = 0;
			var user_name = new string[2];
			
			foreach (SearchResult mysearch in mysearches)
			{
				pos = 0;
				// objectcategory holds a distinguished name; one containing CN=Group marks a
				// group, and anything else is treated as a user.
				pos = mysearch.Properties["objectcategory"][0].ToString().IndexOf("CN=Group", 0);
				if (pos >= 0)
				{
					// grupo
					drow1 = retorno1.NewRow();
					drow1["LogonName"] = mysearch.Properties["name"][0];
					drow1["FullName"] = mysearch.Properties["name"][0];
					drow1["IsGroup"] = true;
					drow1["PathAccount"] = domainName + "\\" + mysearch.Properties["name"][0];
					retorno1.Rows.Add(drow1);
				}
				else
				{
					// The search above loads only name and objectcategory, so users are resolved
					// by a second search in ReturnUser to get samaccountname and displayname.
					user_name = ReturnUser(stringPath, userName, password, mysearch.Properties["name"][0].ToString());
					drow1 = retorno1.NewRow();
					drow1["LogonName"] = user_name[0];
					drow1["FullName"] = user_name[1];
					drow1["IsGroup"] = false;
					drow1["PathAccount"] = domainName + "\\" + user_name[0];
					retorno1.Rows.Add(drow1);
				}
			}

			DataSet ds1 = new DataSet();
			ds1.Tables.Add(retorno1);
			return ds1;
		}

		/// <summary>
		/// Retrieves user groups.
		/// </summary>
		public DataSet RetrieveMembersGroups(string stringPath, string userName, string password, string userLogonName)
		{
			DataTable retorno;
			DataRow drow;

			// WinNT branch: every group's member list is scanned for the logon name, compared
			// case-insensitively, and no credentials are used.
			if (stringPath.IndexOf("WinNT") >= 0)
			{
				retorno = new DataTable("Grupos");
				retorno.Columns.Add("LogonName", Type.GetType("System.String"));
				retorno.Columns.Add("FullName", Type.GetType("System.String"));
				retorno.Columns.Add("IsGroup", Type.GetType("System.Boolean"));

				DirectoryEntry dirDomain = new DirectoryEntry(stringPath);
				// SchemaFilter limits the enumeration of children to Group entries.
				dirDomain.Children.SchemaFilter.Add("Group");

				foreach (DirectoryEntry dirGroup in dirDomain.Children)
				{
					// The ,group suffix binds the path as a group object so that the ADSI Members
					// method can be invoked on it.
					DirectoryEntry grpIS = new DirectoryEntry(stringPath + "/" + dirGroup.Name + ",group");
					
					object members = grpIS.Invoke("Members", null);

					foreach (object groupMember in (System.Collections.IEnumerable)members)
					{
						DirectoryEntry colMember = new DirectoryEntry(groupMember);
						
						// Each matching entry in this group's member list adds one row.
						if (colMember.Name.ToLower() == userLogonName.ToLower())
						{
							drow = retorno.NewRow();
							drow["LogonName"] = dirGroup.Name;
							drow["FullName"] = dirGroup.Name;
							drow["IsGroup"] = true;
							retorno.Rows.Add(drow);
						}
					}
				}

				DataSet ds = new DataSet();
				ds.Tables.Add(retorno);
				return ds;
			}
			
			// create AdsiLocate object
			DirectoryEntry myworkingDirectoryEntry = new DirectoryEntry(stringPath, userName, password);
			DirectorySearcher mysearcher = new DirectorySearcher(myworkingDirectoryEntry);

			// define general properties and search conditions to use
			mysearcher.PropertiesToLoad.Add("memberOf");
			// Exact match on samaccountname; only memberOf is loaded, and it lists the
			// distinguished names of the account's groups.
			mysearcher.Filter = "(&(objectClass=User)(objectCategory=Person)(samaccountname=" + EscapeLdapFilterValue(userLogonName) + "))";

			// run the search
			var mysearches = mysearcher.FindAll();
			string userGroup;
			var pos = 0;
			retorno = new DataTable("Grupos");
			retorno.Columns.Add("LogonName", Type.GetType("System.String"));
			retorno.Columns.Add("FullName", Type.GetType("System.String"));
			retorno.Columns.Add("IsGroup", Type.GetType("System.Boolean"));

			foreach (SearchResult mysearch in mysearches)
			{
				if (mysearch.Properties.Contains("memberOf"))
				{
					for (int intCounter = 0; intCounter < mysearch.Properties["memberOf"].Count; intCounter++)
					{
						pos = mysearch.Properties["memberOf"][intCounter].ToString().IndexOf(",", 0);

						// grupo
						userGroup = mysearch.Properties["memberOf"][intCounter].ToString().Substring(3, pos - 3);

						drow = retorno.NewRow();
						drow["LogonName"] = userGroup;
						drow["FullName"] = userGroup;
						drow["IsGroup"] = true;
						retorno.Rows.Add(drow);
					}
				}
			}

			DataSet ds1 = new DataSet();
			ds1.Tables.Add(retorno);
			return ds1;
		}

		/// <summary>
		/// Retrieves group members.
		/// </summary>
		public DataSet RetrieveMembersUsers(string stringPath, string userName, string password, string userGroupName)
		{
			DataTable retorno = new DataTable("Grupos");
			retorno.Columns.Add("LogonName", Type.GetType("System.String"));
			retorno.Columns.Add("FullName", Type.GetType("System.String"));
			retorno.Columns.Add("IsGroup", Type.GetType("System.Boolean"));

			DataRow drow;

			// WinNT branch: lists every member of the named group through ADSI Members, marks
			// every row IsGroup false and uses no credentials.
			if (stringPath.IndexOf("WinNT") >= 0)
			{
				DirectoryEntry grpIS = new DirectoryEntry(stringPath + "/" + userGroupName + ",group");
				object members = grpIS.Invoke("Members", null);

				foreach (object groupMember in (System.Collections.IEnumerable)members)
				{
					DirectoryEntry colMember = new DirectoryEntry(groupMember);

					drow = retorno.NewRow();
					drow["LogonName"] = colMember.Properties["Name"][0];
					drow["FullName"] = colMember.Properties["Name"][0];
					drow["IsGroup"] = false;
					retorno.Rows.Add(drow);
				}

				DataSet ds = new DataSet();
				ds.Tables.Add(retorno);
				return ds;
			}

			var user_name = new string[2];
			string userReturn;
			int pos;
			
			// create AdsiLocate object
			var myworkingDirectoryEntry = new DirectoryEntry(stringPath, userName, password);
			var mysearcher = new DirectorySearcher(myworkingDirectoryEntry);
			mysearcher.PropertiesToLoad.Add("member");

			// define general properties and search conditions to use
			mysearcher.Filter = "(&(objectClass=Group)(objectCategory=Group)(name=" + EscapeLdapFilterValue(userGroupName) + "))";
			var mysearches = mysearcher.FindAll();
			foreach (SearchResult mysearch in mysearches)
			{
				if (mysearch.Properties.Contains("member"))
				{
					for (var intCounter = 0; intCounter < mysearch.Properties["member"].Count; intCounter++)
					{
						pos = mysearch.Properties["member"][intCounter].ToString().IndexOf(",", 0);

						// Same extraction as in RetrieveMembersGroups: the text after the first
						// three characters up to the first comma, which is then looked up by
						// ReturnUser.
						userReturn = mysearch.Properties["member"][intCounter].ToString().Substring(3, pos - 3);
						// ReturnUser searches only for User/Person objects, so a member that is
						// not a person comes back with both entries null.
						user_name = ReturnUser(stringPath, userName, password, userReturn);

						drow = retorno.NewRow();
						drow["LogonName"] = user_name[0];
						drow["FullName"] = user_name[1];
						drow["IsGroup"] = false;
						retorno.Rows.Add(drow);
					}
				}
			}

			DataSet ds1 = new DataSet();
			ds1.Tables.Add(retorno);
			return ds1;
		}

		/// <summary>
		/// Returns { samaccountname, displayname } of the first person whose name is the given
		/// one. Both entries stay null when nothing matches.
		/// </summary>
		private string[] ReturnUser(string stringPath, string userName, string password, string name)
		{
			// Index 0 receives samaccountname and index 1 displayname; callers put these into
			// LogonName and FullName.
			var userNameReturn = new string[2];

			// create AdsiLocate object
			using (var myworkingDirectoryEntry = new DirectoryEntry(stringPath, userName, password))
			using (var mysearcher = new DirectorySearcher(myworkingDirectoryEntry))
			{
				mysearcher.PropertiesToLoad.Add("displayname");
				mysearcher.PropertiesToLoad.Add("samaccountname");
				mysearcher.Filter = "(&(name=" + EscapeLdapFilterValue(name) + ") (objectClass=User)(objectCategory=Person))";
				// The filter is an exact name match limited to one result.
				mysearcher.SizeLimit = 1;
				using (SearchResultCollection mysearches = mysearcher.FindAll())
				{
					foreach (SearchResult mysearch in mysearches)
					{
						userNameReturn[0] = mysearch.Properties["samaccountname"][0].ToString();
						// An account without displayname leaves this entry null.
						userNameReturn[1] = mysearch.Properties.Contains("displayname") ? mysearch.Properties["displayname"][0].ToString() : null;
					}
				}
			}
			return userNameReturn;
		}

		/// <summary>
		/// Returns the Name of each immediate child of the entry the prefix binds to, without
		/// credentials; the list is empty if that entry has no children.
		/// </summary>
		public List<string> RetrieveDomainNames(string protocolPrefix)
		{
			var retorno = new List<string>();

			DirectoryEntry root = new DirectoryEntry(protocolPrefix);

			foreach (DirectoryEntry child in root.Children)
			{
				retorno.Add(child.Name);
			}

			return retorno;
		}

		/// <summary>
		/// Escapes backslash, *, (, ) and NUL as a backslash plus two hex digits, e.g. a*(b)
		/// becomes a\2a\28b\29. Each source character is handled once, so the backslashes it adds
		/// are never escaped again. Null and empty input are returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			var escaped = new StringBuilder(value.Length);
			foreach (char character in value)
			{
				switch (character)
				{
					case '\\':
						escaped.Append("\\5c");
						break;
					case '*':
						escaped.Append("\\2a");
						break;
					case '(':
						escaped.Append("\\28");
						break;
					case ')':
						escaped.Append("\\29");
						break;
					case '\0':
						escaped.Append("\\00");
						break;
					default:
						escaped.Append(character);
						break;
				}
			}
			return escaped.ToString();
		}
	}
}
