// Stand-in for the WIF types of System.IdentityModel (.NET 4.5) that Kentor.AuthServices and the sites' ADFS
// helpers use: EntityId, Organization and its localized entries, IdentityConfiguration, ClaimsAuthenticationManager.
// Mono 6.8's System.IdentityModel has none of them, so they live here, under their own namespaces.
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace System.IdentityModel.Metadata
{
    public class EntityId
    {
        public EntityId() { }
        public EntityId(string id) { Id = id; }
        public string Id { get; set; }
    }

    public abstract class LocalizedEntry
    {
        protected LocalizedEntry() { }
        protected LocalizedEntry(CultureInfo language) { Language = language; }
        public CultureInfo Language { get; set; }
    }

    public class LocalizedName : LocalizedEntry
    {
        public LocalizedName(string name, CultureInfo language) : base(language) { Name = name; }
        public string Name { get; set; }
    }

    public class LocalizedUri : LocalizedEntry
    {
        public LocalizedUri(Uri uri, CultureInfo language) : base(language) { Uri = uri; }
        public Uri Uri { get; set; }
    }

    /// <summary>One entry per language, as in WIF.</summary>
    public class LocalizedEntryCollection<T> : KeyedCollection<CultureInfo, T> where T : LocalizedEntry
    {
        protected override CultureInfo GetKeyForItem(T item) { return item.Language; }
    }

    public class Organization
    {
        public Organization()
        {
            Names = new LocalizedEntryCollection<LocalizedName>();
            DisplayNames = new LocalizedEntryCollection<LocalizedName>();
            Urls = new LocalizedEntryCollection<LocalizedUri>();
        }

        public LocalizedEntryCollection<LocalizedName> Names { get; private set; }
        public LocalizedEntryCollection<LocalizedName> DisplayNames { get; private set; }
        public LocalizedEntryCollection<LocalizedUri> Urls { get; private set; }
    }
}

namespace System.IdentityModel.Configuration
{
    public class IdentityConfiguration
    {
        /// <param name="loadConfig">True would read the system.identityModel config section, which this stand-in
        /// does not support.</param>
        public IdentityConfiguration(bool loadConfig)
        {
            if (loadConfig) throw new NotSupportedException("Settings come from code: pass false.");
            ClaimsAuthenticationManager = new System.Security.Claims.ClaimsAuthenticationManager();
        }

        public System.Security.Claims.ClaimsAuthenticationManager ClaimsAuthenticationManager { get; set; }
    }
}

namespace System.Security.Claims
{
    /// <summary>Hands the incoming principal on unchanged, as WIF's default does.</summary>
    public class ClaimsAuthenticationManager
    {
        public virtual ClaimsPrincipal Authenticate(string resourceName, ClaimsPrincipal incomingPrincipal)
        {
            return incomingPrincipal;
        }
    }
}
