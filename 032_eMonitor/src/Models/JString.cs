namespace eMonitor.Models
{
    /// <summary>
    /// A key and its message answered as JSON ({ key, message }, as the processed documents export
    /// answers): an empty key when the file is ready, "Error" with the reason otherwise.
    /// </summary>
    public class JString
    {
        public JString(string key, string message)
        {
            this.key = key;
            this.message = message;
        }

        public string key { get; set; }

        public string message { get; set; }
    }
}
