/*
 * Names the kind of call passed to GetIntegrationData.
 */
namespace JalvaTec.eForms.EntryDocuments.ERPIntegration
{
   public enum CallType
   {
      Send = 0, 
      Canc = 1, 
      CancCut = 2, 
      ProcEvent = 3, 
      DestConsult = 4 
   }
}
