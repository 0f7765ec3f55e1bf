namespace JalvaTec.Services.Business.LogDocument
{
}
