/*
 * Holds one cached set of form data and copies it through Clone. The set is a default formulary,
 * four document-specific formulary objects, the raw XML text and an ordering number. Each part is
 * copied in its own way.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System.Text;

namespace JalvaTec.eForms.DataServices.XmlData.Caches
{
    public class FormularyXmlDataCache : System.ICloneable
    {
        public FormularyDefault Formulary;
        public FormularyCTe FormularyCTe;
        public FormularyCTeSimp FormularyCTeSimp;
        public FormularyCTeOS FormularyCTeOS;
        public FormularyMDFe FormularyMDFe;
        public StringBuilder XmlData;
        public int Order;

        public object Clone()
        {
            FormularyXmlDataCache fdxdc = new FormularyXmlDataCache();

            if (Formulary != null)
            {
                // The default formulary is copied through its own CloneDefault and cast back; a
                // null source leaves the copy's field null.
                fdxdc.Formulary = (FormularyDefault)Formulary.CloneDefault();
            }

            // Each specific formulary is deep-copied with the expression-tree extension, and the
            // null-conditional keeps a null source as null instead of throwing.
            fdxdc.FormularyCTe = FormularyCTe?.DeepCopyByExpressionTree();

            fdxdc.FormularyCTeOS = FormularyCTeOS?.DeepCopyByExpressionTree();

            fdxdc.FormularyCTeSimp = FormularyCTeSimp?.DeepCopyByExpressionTree();

            fdxdc.FormularyMDFe = FormularyMDFe?.DeepCopyByExpressionTree();

            fdxdc.Order = Order;

            // The builder is rebuilt from its text, so appending to the clone leaves the source
            // untouched. A null source yields an empty builder, so a clone never carries a null
            // XmlData.
            fdxdc.XmlData = (XmlData != null ? new StringBuilder(XmlData.ToString()) : new StringBuilder());

            return fdxdc;
        }
    }
}
