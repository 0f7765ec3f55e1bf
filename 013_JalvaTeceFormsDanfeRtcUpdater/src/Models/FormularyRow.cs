/*
 * Mutable record for one form tied to a job: owning job, kind, order and optional parent, plus a
 * main path and contingency, landscape and without-delivery-or-withdraw alternatives, each paired
 * with an optional item count. JobCatalogService groups these rows by JobId and orders them by
 * NOrder, then Id.
 */
namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    public sealed class FormularyRow
    {
        public long Id { get; set; }
        public long JobId { get; set; }
        public string JobName { get; set; }
        public string JobKey { get; set; }
        public int Kind { get; set; }
        public string Path { get; set; }
        public int? NumberItems { get; set; }
        /// <summary>
        /// FormFileDeployer.DeployManualFromSelectedNames skips any row where this is zero.
        /// </summary>
        public int Danfe { get; set; }
        public int NOrder { get; set; }
        public long? ParentId { get; set; }
        public string ContingencyPath { get; set; }
        public int? NItemsConting { get; set; }
        public string LandscapePath { get; set; }
        public int? LandscapeNumberItems { get; set; }
        public string WithoutDeliveryOrWithdrawPath { get; set; }
        public int? WithoutDeliveryOrWithdrawItens { get; set; }
        public string WithoutDeliveryOrWithdrawPathLandscape { get; set; }
        public int? WithoutDeliveryOrWithdrawItensLandscape { get; set; }
        public long? DynamicFieldId { get; set; }
        public long? ColdConnectionId { get; set; }
    }
}
