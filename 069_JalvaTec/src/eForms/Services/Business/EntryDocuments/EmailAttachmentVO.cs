/*
 * Holds one email attachment as its file name, its raw bytes, a second byte array for encoded data
 * and a string named AttachmentEncode, all freely settable.
 */
namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class EmailAttachmentVO
    {
        public string FileName { get; set; }

        public byte[] FileData { get; set; }

        public byte[] EncodedFileData { get; set; }
        public string AttachmentEncode { get; set; }

    }
}
