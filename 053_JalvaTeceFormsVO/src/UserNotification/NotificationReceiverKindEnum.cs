namespace JalvaTec.eForms.VO.UserNotification
{
    /// <summary>
    /// Tipo de recebedor
    /// </summary>
    public enum NotificationReceiverKindEnum
    {
        /// <summary>
        /// Preferência para envio para o usuário do ActiveDirectory
        /// </summary>
        User = 0,
        /// <summary>
        /// Preferência para envio para grupos do ActiveDirectory
        /// </summary>
        Group
    }
}
