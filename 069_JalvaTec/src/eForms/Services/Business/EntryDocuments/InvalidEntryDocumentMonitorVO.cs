/*
 * Grid row for an invalid received document. Overridden setters keep the display texts in step
 * with Kind and RejectMessageCode, and Equals matches rows by title, reject code, sender, origin
 * kind and entry date.
 */
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class InvalidEntryDocumentMonitorVO : InvalidEntryDocumentVO
    {
        public override OriginKindEnum Kind
        {
            get { return kind; }
            set 
            { 
                kind = value;
                // Only an origin kind of 0 is shown as "E-mail"; any other value is shown as
                // "Diretório".
                KindDisplay = (int)kind == 0
                    ? "E-mail"
                    : "Diretório";
            }
        }
        
        public override int RejectMessageCode
        {
            get
            {
                return _rejectMessageCode;
            }
            set
            {
                _rejectMessageCode = value;
                // The stored code is cast to RejectMessages, and the description of that enum
                // value becomes the display text.
                RejectMessages mensagem = (RejectMessages)_rejectMessageCode;
                MessageDisplay = uUtil.GetEnumDescription(mensagem);
            }
        }

        public string MessageDisplay { get; set; }
        public string KindDisplay { get; set; }
        public bool EnableCheck { get; set; }

        /// <summary>
        /// Id, file, key and CNPJ fields play no part, so two rows from different files with the
        /// same title, code, sender, kind and date count as equal.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is InvalidEntryDocumentMonitorVO))
                return false;

            InvalidEntryDocumentMonitorVO p = (InvalidEntryDocumentMonitorVO)o;

            return (string.Equals(this.EntryTitle, p.EntryTitle)) &&
                (this.RejectMessageCode == p.RejectMessageCode) &&
                (string.Equals(this.EmailSender, p.EmailSender)) &&
                (this.kind == p.kind) &&
                (this.EntryDate == p.EntryDate);

        }
    }
}
