namespace JalvaTec.eForms.Connector.Settings.Update {
    /// <summary>
    /// One entry of the update catalog: a patch version, its package for the Informix and the
    /// other providers, each with its SHA-256, and the catalog's signature of each.
    /// </summary>
    public class UpdateInfo {
        public string Version { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string Sha256 { get; set; }
        public string Signature { get; set; }
        public string UrlInformix { get; set; }
        public string Sha256Informix { get; set; }
        public string SignatureInformix { get; set; }
    }
}
