/*
 * Describes a print formulary: template paths and item counts per layout, printer settings, raw
 * and PJL data, automatic fields and child formularies. ParentFormulary and the three object slots
 * are skipped by both XmlSerializer and data-contract serialisation, so the parent link exists
 * only in memory. CloneDefault copies a formulary together with its parent and its children, then
 * sets ParentFormulary on each child copy.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    public class FormularyDefault
    {
        [XmlElement("finalTag")]
        public string FinalTag { get; set; }

        [XmlElement("id")]
        public int Id { get; set; }

        [XmlElement("initialTag")]
        public string InitialTag { get; set; }

        public bool InsertInCold { get; set; }

        [XmlElement("isDanfe")]
        public bool IsDanfe { get; set; }

        [XmlElement("norder")]
        public int Norder { get; set; }

        public bool NotPrint { get; set; }

        [XmlElement("numberItems")]
        public int NumberItems { get; set; }

        public int NumberItemsLandscape { get; set; }

        public int NumberItemsContingency { get; set; }
        public int NumberItemsContingencyLandscape { get; set; }
        public int NumberItemsWithoutDeliveryOrWithdraw { get; set; }
        public int NumberItemsWithoutDeliveryOrWithdrawLandscape { get; set; }
        public int NumberItemsContingencyVerso { get; set; }
        public int NumberItemsFirstPageDuplex { get; set; }
        public int NumberItemsFirstPageDuplexContingency { get; set; }
        public int NumberItemsVerso { get; set; }
        public int FormularyType { get; set; }
        /// <summary>
        /// Returns the default, identity-based GetHashCode, since the class does not override it,
        /// but only when Id differs from -1; a new instance with Id -1 gives 0. The property is
        /// read-only, so XmlSerializer does not write it.
        /// </summary>
        public int OldHashCode { get { return this.Id != -1 ? GetHashCode() : 0; } }

        [XmlElement("path")]
        public string Path { get; set; }

        public string PathLandscape { get; set; }
        public string PathContingency { get; set; }
        public string PathContingencyLandscape { get; set; }
        public string PathWithoutDeliveryOrWithdraw { get; set; }
        public string PathWithoutDeliveryOrWithdrawLandscape { get; set; }
        public string PathContingencyVerso { get; set; }
        public string PathVerso { get; set; }

        [XmlElement("pjlFooterData")]
        public string PjlFooterData { get; set; }

        [XmlElement("pjlHeaderData")]
        public string PjlHeaderData { get; set; }

        public FormularyPrinter PrinterContingency { get; set; }
        public FormularyPrinter Printer { get; set; }

        [XmlElement("rawData")]
        public string RawData { get; set; }

        [XmlElement("rawDataContingency")]
        public string RawDataContingency { get; set; }

        public bool RemoveBlankSpaces { get; set; }
        public bool RuntimeChoiced { get; set; }

        [XmlElement("totalPrint")]
        public int TotalPrint { get; set; }

        public int TotalPrintLandscape { get; set; }
        public string WaterMark { get; set; }

        /// <summary>
        /// Kept out of serialisation. Together with Formularies it forms a parent-child cycle,
        /// which XmlSerializer cannot write.
        /// </summary>
        [XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public FormularyDefault ParentFormulary { get; set; }

        /// <summary>
        /// MapperObj, ColdConnectionObj and JobObj hold runtime objects of any type. They are never
        /// serialised, and cloning copies their references rather than the objects.
        /// </summary>
        [XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public object MapperObj { get; set; }

        [XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public object ColdConnectionObj { get; set; }

        [XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public object JobObj { get; set; }

        /// <summary>
        /// Written as an AutomaticFields array whose items use the element name given here.
        /// </summary>
        [XmlArray("AutomaticFields")]
        [XmlArrayItem("TORRELIOAutomaticFieldsVO")]
        public List<AutomaticField> AutomaticFields { get; set; }

        /// <summary>
        /// Child formularies nest recursively, each one written as a FormularyVO element inside
        /// Formularys.
        /// </summary>
        [XmlArray("Formularys")]
        [XmlArrayItem("FormularyVO")]
        public List<FormularyDefault> Formularies { get; set; }

        /// <summary>
        /// Numeric sentinels start at -1, FormularyType at 1, and most strings and both lists start
        /// empty. Members not set here keep the language defaults: PathLandscape, the other
        /// contingency and delivery paths, and both printers stay null, and the landscape and
        /// delivery counts and TotalPrintLandscape stay 0.
        /// </summary>
        public FormularyDefault()
        {
            AutomaticFields = new List<AutomaticField>();
            RawDataContingency = string.Empty;
            RawData = string.Empty;
            RemoveBlankSpaces = true;
            InsertInCold = false;
            IsDanfe = false;
            Formularies = new List<FormularyDefault>();
            Norder = -1;
            PjlHeaderData = string.Empty;
            PjlFooterData = string.Empty;
            FinalTag = string.Empty;
            InitialTag = string.Empty;
            NumberItems = -1;
            NumberItemsVerso = -1;
            WaterMark = string.Empty;
            Path = string.Empty;
            PathVerso = string.Empty;
            TotalPrint = -1;
            Id = -1;
            NumberItemsFirstPageDuplex = -1;
            RuntimeChoiced = false;
            NumberItemsFirstPageDuplexContingency = -1;
            NumberItemsContingency = -1;
            NumberItemsContingencyVerso = -1;
            PathContingencyVerso = string.Empty;
            FormularyType = 1;
        }

        /// <summary>
        /// Starts the copy as a non-parent, so the copy gets both a copied parent and copied
        /// children. The result is typed as object, so callers cast it to FormularyDefault.
        /// </summary>
        public object CloneDefault()
        {
            return CloneFormulary(this, false);
        }

        /// <summary>
        /// isParent controls the direction of the recursion. A node reached as a parent or as a
        /// child copies only its children, while the starting node also copies its parent. For P
        /// with children A and B, cloning A yields A' with children copied and ParentFormulary set
        /// to P', and P' holds its own copies of A and B, separate from A'. A null source returns
        /// null, so a missing parent leaves ParentFormulary null.
        /// </summary>
        private FormularyDefault CloneFormulary(FormularyDefault source, bool isParent)
        {
            if (source == null)
                return null;

            // After ClonePrimary, AutomaticFields and both printers are replaced with
            // DeepCopyByExpressionTree copies, while the three object slots keep the source's
            // references.
            FormularyDefault clone = source.ClonePrimary();
            clone.AutomaticFields = source.AutomaticFields.DeepCopyByExpressionTree();
            clone.ColdConnectionObj = source.ColdConnectionObj;
            clone.JobObj = source.JobObj;
            clone.MapperObj = source.MapperObj;
            clone.Printer = source.Printer.DeepCopyByExpressionTree();
            clone.PrinterContingency = source.PrinterContingency.DeepCopyByExpressionTree();

            if (isParent)
            {
                // Se é um pai, só clonamos os filhos
                foreach (FormularyDefault child in source.Formularies)
                {
                    // Children are cloned with isParent true, so the recursion only walks downward
                    // and never climbs back to this node.
                    FormularyDefault childClone = CloneFormulary(child, true);

                    // A null entry in Formularies is dropped from the copy instead of being added.
                    if (childClone != null)
                    {
                        childClone.ParentFormulary = clone;
                        clone.Formularies.Add(childClone);
                    }
                }

                return clone;
            }
            else
            {
                // Se não é pai, clonamos seu pai e filhos também...
                clone.ParentFormulary = CloneFormulary(source.ParentFormulary, true);

                foreach (FormularyDefault child in source.Formularies)
                {
                    FormularyDefault childClone = CloneFormulary(child, true);

                    if (childClone != null)
                    {
                        childClone.ParentFormulary = clone;
                        clone.Formularies.Add(childClone);
                    }
                }
            }

            return clone;
        }
    }
}
