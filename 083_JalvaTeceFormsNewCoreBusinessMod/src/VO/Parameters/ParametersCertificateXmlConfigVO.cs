/*
 * Holds certificate notification settings under root ConfigCertificatesVO: an email account,
 * destination addresses and three body/subject IDs for 30, 20 and 10 days.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Parameters
{
    [XmlRoot("ConfigCertificatesVO")]
    public class ParametersCertificateXmlConfigVO
    {
        #region - Propriedades da classe -

        public long EmailAccountId { get; set; }

        public string DestEmails { get; set; }

        public long BodySubjectId30Days { get; set; }

        public long BodySubjectId20Days { get; set; }

        public long BodySubjectId10Days { get; set; }

        #endregion

        #region - Construtores -

        /// <summary>
        /// Each ID starts at -1 instead of 0, so an unset ID stands apart from a stored 0.
        /// </summary>
        public ParametersCertificateXmlConfigVO()
        {
            this.BodySubjectId10Days = -1;
            this.BodySubjectId20Days = -1;
            this.BodySubjectId30Days = -1;
            this.EmailAccountId = -1;
        }
        #endregion
    }
}
