namespace JalvaTec.eForms.VO.UserNotification
{
    /// <summary>
    /// Tipos de mensagem de notificação
    /// </summary>
    public enum NotificationMessageKindEnum : int
    {
        /// <summary>
        /// None (0) is the default. The real kinds are numbered implicitly, from
        /// CertificateExpiresIn30Days = 1 through CertificateExpired = 4.
        /// </summary>
        None = 0,
        CertificateExpiresIn30Days = 1,
        /// <summary>
        /// This is 2, and CertificateExpiresIn7Days is 3. Putting a new threshold between them
        /// would renumber CertificateExpired.
        /// </summary>
        CertificateExpiresIn15Days,
        CertificateExpiresIn7Days,
        CertificateExpired
    }
}
