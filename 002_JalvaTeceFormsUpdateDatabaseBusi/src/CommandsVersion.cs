/*
 * Holds the ordered list of database commands for one version and patch number. AddCommand returns
 * the same instance, so a version's script list can be built by chaining calls.
 */
using System.Collections.Generic;

public class CommandsVersion
{    
    public int VersionNumber { get; set; }
    public int PatchNumber { get; set; }
    public List<string> DatabaseCommands { get; set; } = new List<string>();

    public CommandsVersion(int versionNumber, int pathNumber = 0)
    {
        VersionNumber = versionNumber;
        if (pathNumber != 0)
        {
            PatchNumber = pathNumber;
        }
    }

    public CommandsVersion AddCommand(string databaseCommand)
    {
        DatabaseCommands.Add(databaseCommand);

        return this;
    }

    public override string ToString()
    {
        return VersionNumber.ToString();
    }
}
