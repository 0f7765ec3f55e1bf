namespace JalvaTec.eFormsMessages
{
    /// <summary>
    /// The GENERAL messages factory.
    /// </summary>
    public class GeneralMessagesFactory : AbstractMessageContentFactory, IMessageFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralMessagesFactory"/> class.
        /// </summary>
        public GeneralMessagesFactory()
        {
            RegisterMessages();
        }

        /// <summary>
        /// Registers the messages.
        /// </summary>
        public override void RegisterMessages()
        {
            string[] names = System.Enum.GetNames(typeof(Messages));
            System.Array values = System.Enum.GetValues(typeof(Messages));

            // Names and values are read by the same index, so both arrays must list members in the
            // same order.
            for (int i = 0; i < values.Length; i++)
            {
                // GetHashCode on an enum value returns its underlying integer, so each key equals
                // the member's numeric value; members sharing a value overwrite each other, the
                // later one winning.
                messages[((Messages)values.GetValue(i)).GetHashCode()] = GetDescription(names[i]);
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>
        /// The System.string.
        /// </returns>
        private string GetDescription(string name)
        {
            Messages campo = (Messages)System.Enum.Parse(typeof(Messages), name);

            System.Reflection.FieldInfo info = campo.GetType().GetField(campo.ToString());

            System.ComponentModel.DescriptionAttribute[] array = (System.ComponentModel.DescriptionAttribute[])info.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            // Every member of Messages must carry a DescriptionAttribute, or indexing the empty
            // array throws during construction.
            return array[0].Description;
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="messageID">The message id.</param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public string GetMessage(int messageID)
        {
           // Missing ids fall back to the same "not catalogued" text as the DPEC factory, showing
           // the requested id.
           messages.TryGetValue(messageID, out string message);
           return message ?? "Mensagem não catalogada. Identificador: " + messageID;
        }
    }
}
