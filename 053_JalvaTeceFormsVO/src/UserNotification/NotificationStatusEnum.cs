namespace JalvaTec.eForms.VO.UserNotification
{
    /// <summary>
    /// Status possíveis das notificações
    /// </summary>
    public enum NotificationStatusEnum
    {
        /// <summary>
        /// Notificação foi criada
        /// </summary>
        Created = 0,
        /// <summary>
        /// Notificação foi lida pelo usuário
        /// </summary>
        Read
    }
}
