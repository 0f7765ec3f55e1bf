/*
 * Picks which PJL header and footer to emit. The five-argument constructor takes the form's own
 * pair when printing separately and the group's pair otherwise; the two-argument constructor
 * always takes the group's. Values are stored raw and formatted on each read.
 */
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public class PjlSelector
    {
        private string _pjlHeader;
        private string _pjlFooter;

        public virtual string PjlHeader
        {
            get
            {
                return _pjlHeader.FormatPjlCommand();
            }
        }

        public virtual string PjlFooter
        {
            get
            {
                return _pjlFooter.FormatPjlCommand();
            }
        }

        public PjlSelector(bool printSeparately, string pjlHeaderForm, string pjlFooterForm, string pjlHeaderGroup, string pjlFooterGroup)
        {
            if (printSeparately)
            {
                this._pjlHeader = pjlHeaderForm;
                this._pjlFooter = pjlFooterForm;
            }
            else
            {
                this._pjlHeader = pjlHeaderGroup;
                this._pjlFooter = pjlFooterGroup;
            }
        }

        public PjlSelector(string pjlHeaderGroup, string pjlFooterGroup)
        {
            this._pjlHeader = pjlHeaderGroup;
            this._pjlFooter = pjlFooterGroup;
        }
    }
}
