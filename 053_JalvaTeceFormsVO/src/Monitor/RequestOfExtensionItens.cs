namespace JalvaTec.eForms.VO.Monitor
{
    /// <summary>
    /// Model for Item JSON of request POST to Monitor for Extensions
    /// </summary>
    public class RequestOfExtensionItens
    {
        public string nItem { get; set; }

        public string itemName { get; set; }

        public string itemQtd { get; set; }
    }
}
