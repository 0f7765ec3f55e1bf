/*
 * Forms that share one output file name, with group-level PJL data; PrintSeparately is true when
 * any contained form has a PJL header or footer.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.FDF
{
    public class Groups
    {
        public virtual string FileName { get; set; }

        public virtual string PjlHeaderData { get; set; }

        public virtual string PjlFooterData { get; set; }

        public virtual List<Formularys> Formularies { get; set; }

        public virtual bool PrintSeparately { get { return Formularies.Exists(x => x.PrintSeparately); } }

        public Groups()
        {
            Formularies = new List<Formularys>();
        }
    }
}
