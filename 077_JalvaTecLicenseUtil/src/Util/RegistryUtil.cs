/*
 * Reads license settings from a Windows registry path chosen by the eFormsDomain app setting, and
 * decrypts the connection string and server URL. It also serializes a registry key tree into an
 * XML fragment. Each getter resolves the path through GetRegisterPath before calling
 * RegistryManager. MountXmlWithRegisters reads the key from both the 64-bit and 32-bit registry
 * views, and MountReg builds each view's text from GetValues and the recursive GetSubKeysValue.
 */
using System;
using System.Configuration;
using System.Security;
using System.Security.Cryptography;
using Microsoft.Win32;
using JalvaTec.License.VO;

namespace JalvaTec.License.Util.Util;

public static class RegistryUtil
{
    public static string GetConnectionString()
    {
        var con = RegistryManager.GetConnectionString(GetRegisterPath());

        // The stored value is passed with a fixed key string to Encryption.Decrypt, and
        // GetServerUrl does the same for the URL.
        var decrypt = Encryption.Decrypt("ENCRYPTION_KEY_PLACEHOLDER", con);

        return decrypt;
    }

    public static int GetProvider()
    {
        return RegistryManager.GetProvider(GetRegisterPath());
    }

    public static string GetServerUrl()
    {
        var url_server = RegistryManager.GetServerURL(GetRegisterPath());

        return Encryption.Decrypt("ENCRYPTION_KEY_PLACEHOLDER", url_server);
    }

    /// <summary>
    /// A missing or blank setting falls back to the base License key, and so does any value other
    /// than NFCe or NFSe.
    /// </summary>
    private static string GetRegisterPath()
    {
        var domain = ConfigurationManager.AppSettings["eFormsDomain"];

        if (string.IsNullOrWhiteSpace(domain))
        {
            return @"SOFTWARE\JalvaTec\License";
        }
        switch (domain)
        {
            case "NFCe":
                return @"SOFTWARE\JalvaTec\License\NFCe";
            case "NFSe":
                return @"SOFTWARE\JalvaTec\License\NFSe";
            default:
                return @"SOFTWARE\JalvaTec\License";
        }
    }

    public static string MountXmlWithRegisters(string key)
    {
        string xmlNode = string.Empty;

        try
        {
            RegistryKey reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)?.OpenSubKey(key, false);

            RegistryKey reg32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)?.OpenSubKey(key, false);

            var xmlReg = string.Empty;
            var xmlReg32 = string.Empty;

            // Turns the key path into an element name, so SOFTWARE\JalvaTec\License becomes
            // SOFTWARE_JalvaTec_License.
            string rootKey = key.Replace("\\", "_").Replace(" ", "-");

            if (reg != null)
            {
                xmlReg = MountReg(reg);
            }

            if (reg32 != null)
            {
                xmlReg32 = MountReg(reg32);
            }

            // Identical views produce a single WindowsRegistry element, and this includes the case
            // where both are absent or empty. Otherwise each non-empty view gets its own wrapper,
            // with the 32-bit one under WindowsRegistry32.
            if (xmlReg == xmlReg32)
            {
                xmlNode = $"<WindowsRegistry><{rootKey}>{xmlReg}</{rootKey}></WindowsRegistry>";
            }
            else
            {
                xmlNode = !string.IsNullOrWhiteSpace(xmlReg)
                    ? $"<WindowsRegistry><{rootKey}>{xmlReg}</{rootKey}></WindowsRegistry>"
                    : string.Empty;

                xmlNode += !string.IsNullOrWhiteSpace(xmlReg32)
                    ? $"<WindowsRegistry32><{rootKey}>{xmlReg32}</{rootKey}></WindowsRegistry32>"
                    : string.Empty;
            }
        }
        catch
        {
            // Any failure while opening or reading the keys returns an empty string rather than a
            // partial fragment.
            return string.Empty;
        }

        return xmlNode;
    }

    private static string MountReg(RegistryKey registry)
    {
        var values = GetValues(registry);

        var subValues = GetSubKeysValue(registry);

        return $"{values}{subValues}";
    }

    /// <summary>
    /// Recurses depth-first, nesting each subkey's values and its own subkeys inside an element
    /// named after it, with spaces turned into hyphens.
    /// </summary>
    private static string GetSubKeysValue(RegistryKey register)
    {
        var subKeys = register.GetSubKeyNames();
        var xmlNode = string.Empty;

        foreach (var subKeyName in subKeys)
        {
            RegistryKey subKey = register.OpenSubKey(subKeyName, false);

            var value = GetValues(subKey);

            var subValue = GetSubKeysValue(subKey);

            var elementName = subKeyName.Replace(" ", "-");

            xmlNode += $"<{elementName}>{value}{subValue}</{elementName}>";
        }

        return xmlNode;
    }

    private static string GetValues(RegistryKey register)
    {
        var xmlNode = string.Empty;

        var names = register.GetValueNames();

        foreach (var name in names)
        {
            // Skips the unnamed default value, whose name is empty.
            if (!string.IsNullOrWhiteSpace(name))
            {
                var data = register.GetValue(name, "");
                // Multi-string values are joined with semicolons and the text is XML-escaped,
                // while names only have their spaces replaced.
                var value = SecurityElement.Escape(data is string[] lines ? string.Join(";", lines) : data.ToString());
                var elementName = name.Replace(" ", "-");

                xmlNode += $"<{elementName}>{value}</{elementName}>";
            }
        }

        return xmlNode;
    }
}
