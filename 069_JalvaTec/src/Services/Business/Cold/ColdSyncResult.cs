/*
 * Enumerates outcomes of an O.D -> Cold operation, each with a Portuguese Description that reads
 * as a status message: success values for generated files or inserted records, and failure values
 * for database, file, layout or missing-document errors. Only NotProcessed is given a number;
 * every later member takes the previous value plus one, so the order of the list fixes the
 * integers.
 */
namespace JalvaTec.Services.Business.Cold
{
    using System.ComponentModel;

    /// <summary>
    /// Retorna o resultado de uma operação entre O.D -> Cold
    /// </summary>
    public enum ColdSyncResult
    {
        /// <summary>
        /// Zero is the default value of an uninitialized field of this enum, so an unset result
        /// reads as NotProcessed; its empty Description gives no message text.
        /// </summary>
        [Description("")]
        NotProcessed = 0,
        /// <summary>
        /// Implicitly 1; counting on from here, AnnulmentAndSubstituteInserted is 12 and
        /// ColdDBError is 13.
        /// </summary>
        [Description("Arquivo de autorização de uso gerado com sucesso")]
        AuthFileCreated,
        [Description("Arquivo de cancelamento gerado com sucesso")]
        CancFileCreated,
        [Description("Arquivos de autorização de uso e cancelamento gerados com sucesso")]
        AuthAndCancFilesCreated,
        [Description("Arquivo de anulação gerado com sucesso")]
        AnnulmentFileCreated,
        [Description("Arquivo de substituição gerado com sucesso")]
        SubstituteFileCreated,
        [Description("Arquivos de anulação e substituição gerados com sucesso")]
        AnnulmentAndSubstituteFilesCreated,
        [Description("Autorização de uso inserida com sucesso")]
        AuthInserted,
        [Description("Cancelamento inserido com sucesso")]
        CancInserted,
        [Description("Autorização de uso e cancelamento inseridos com sucesso")]
        AuthAndCancInserted,
        [Description("Anulação inserida com sucesso")]
        AnnulmentInserted,
        [Description("Substituição inserida com sucesso")]
        SubstituteInserted,
        [Description("Anulação e substituição inseridas com sucesso")]
        AnnulmentAndSubstituteInserted,
        /// <summary>
        /// From here through SendXmlNotFound (13 to 19) the members describe failures; the
        /// Descriptions of ColdDBError and CreateFileError ask the user to try again.
        /// </summary>
        [Description("Erro de comunicação com banco de dados do Cold, favor tentar novamente")]
        ColdDBError,
        [Description("Erro durante geração de arquivo, favor tentar novamente")]
        CreateFileError,
        [Description("Layout não cadastrado, favor cadastrar")]
        LayoutError,
        [Description("Ausência do documento de autorização de uso")]
        AuthNotFound,
        [Description("Ausência do documento de autorização de uso e cancelamento")]
        AuthAndCancNotFound,
        [Description("Ausência do documento de cancelamento")]
        CancNotFound,
        [Description("Ausência do XML de envio")]
        SendXmlNotFound,
        /// <summary>
        /// From EventFileCreated onward success and failure members are mixed, for example
        /// ForbiddenNotFound (23) right before ForbiddenFileCreated (24).
        /// </summary>
        [Description("Arquivo de evento gerado com sucesso")]
        EventFileCreated,
        [Description("Evento inserido com sucesso")]
        EventInserted,
        [Description("Evento não inserido, autorização não consta no Cold")]
        EventNotInsertedAuthNotFound,
        [Description("Ausência do documento de denegação")]
        ForbiddenNotFound,
        [Description("Arquivo de denegação de uso gerado com sucesso")]
        ForbiddenFileCreated,
        [Description("Ausência do documento de denegação de uso, favor tentar novamente")]
        ForbiddenNotFoundAgain,
        [Description("Arquivo de evento de cancelamento gerado com sucesso")]
        CancelEventFileCreated,
        [Description("Arquivos de autorização de uso e de evento de cancelamento gerados com sucesso")]
        AuthAndCancelEventFileCreated,
        [Description("Evento de cancelamento inserido com sucesso")]
        CancelEventInserted,
        [Description("Autorização de uso e evento de cancelamento inseridos com sucesso")]
        AuthAndCancelEventInserted,
        [Description("Arquivo de encerramento gerado com sucesso")]
        CloseFileCreated,
        [Description("Processo de ajuste criado com sucesso")]
        AdjustProcessCreated,
        [Description("Ausência do processo de envio")]
        ForbidenSendProcess,
        [Description("Inutlização enviada com sucesso para o Cold")]
        NullifySentToCold,
        /// <summary>
        /// Last member, implicitly 34; adding a member anywhere above it shifts the integer of
        /// every member that follows.
        /// </summary>
        [Description("Ausência do processo de inutilização")]
        NullifyProcessError

    }
}
