namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// What a document handed to the Cold insert stands for: the authorization, cancel, denial,
    /// event, extra document, CT-e update, formulary, relation or nullification it came from.
    /// </summary>
    public enum InsertProcessEnum
    {
        None,
        Authorize,
        Cancel,
        Forbidden,
        Event,
        ExtraDoc,
        CteUpdate,
        Forms,
        Relate,
        Nullify
    }
}
