/*
 * Turns command-line arguments into a set of boolean switches plus a connection string and a
 * database provider. Parse walks the arguments once, left to right, and matches every token
 * without regard to case. Tokens it does not recognize are ignored, and when an option repeats,
 * the later value overwrites the earlier one.
 */
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.Core
{
    public sealed class CliOptions
    {
        public bool Silent { get; set; }
        public bool Force { get; set; }
        public bool Rollback { get; set; }
        public bool PublishDc { get; set; }
        public bool DryRun { get; set; }
        public bool Preview { get; set; }
        public string ConnectionString { get; set; }
        public DbProviderKind? Provider { get; set; }

        public static CliOptions Parse(string[] args)
        {
            CliOptions options = new CliOptions();
            // With no arguments every flag stays false, and both ConnectionString and Provider
            // stay null.
            if (args == null || args.Length == 0)
            {
                return options;
            }

            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (EqualsAny(arg, "--silent", "/silent"))
                {
                    options.Silent = true;
                }
                else if (EqualsAny(arg, "--force"))
                {
                    options.Force = true;
                }
                else if (EqualsAny(arg, "--rollback"))
                {
                    options.Rollback = true;
                }
                else if (EqualsAny(arg, "--publish-dc"))
                {
                    options.PublishDc = true;
                }
                else if (EqualsAny(arg, "--dry-run"))
                {
                    options.DryRun = true;
                }
                else if (EqualsAny(arg, "--preview"))
                {
                    options.Preview = true;
                }
                else if (arg.StartsWith("--connection=", System.StringComparison.OrdinalIgnoreCase))
                {
                    // Handles the inline form: "--connection="Server=x"" yields Server=x. Trim
                    // removes only quote characters at either end, not quotes inside the value.
                    options.ConnectionString = arg.Substring("--connection=".Length).Trim('"');
                }
                else if (EqualsAny(arg, "--connection") && i + 1 < args.Length)
                {
                    // Handles the separated form, which consumes the next argument by
                    // pre-incrementing i so the loop does not read it again. A trailing
                    // "--connection" with nothing after it matches no branch and is ignored.
                    options.ConnectionString = args[++i].Trim('"');
                }
                else if (arg.StartsWith("--provider=", System.StringComparison.OrdinalIgnoreCase))
                {
                    int providerId;
                    // The value must be an integer; anything else leaves Provider unchanged. The
                    // integer is cast to DbProviderKind without checking that it names a defined
                    // member.
                    if (int.TryParse(arg.Substring("--provider=".Length), out providerId))
                    {
                        options.Provider = (DbProviderKind)providerId;
                    }
                }
                else if (EqualsAny(arg, "--provider") && i + 1 < args.Length)
                {
                    int providerId;
                    // The next argument is consumed even when it fails to parse as an integer.
                    if (int.TryParse(args[++i], out providerId))
                    {
                        options.Provider = (DbProviderKind)providerId;
                    }
                }
            }

            return options;
        }

        /// <summary>
        /// Compares ordinally and ignores case, returning on the first token that matches.
        /// </summary>
        private static bool EqualsAny(string value, params string[] tokens)
        {
            foreach (string token in tokens)
            {
                if (string.Equals(value, token, System.StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
