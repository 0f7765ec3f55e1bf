namespace eMonitor.Models
{
    /// <summary>
    /// A key and its message answered as JSON by the process manager's actions.
    /// </summary>
    public class ProcessManagerJsonValidationModel<TKey, TMessage>
    {
        public ProcessManagerJsonValidationModel(TKey key, TMessage message)
        {
            this.key = key;
            this.message = message;
        }

        public TKey key { get; set; }

        public TMessage message { get; set; }
    }
}
