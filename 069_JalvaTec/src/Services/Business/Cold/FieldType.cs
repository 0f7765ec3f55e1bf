namespace JalvaTec.Services.Business.Cold
{
    /// <summary>
    /// Tipo de dados de um campo na xmldata
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// Values are implicit from 0, so UNKNOWN is 6 and TIMESTAMP is 7. Inserting a member
        /// shifts the values after it.
        /// </summary>
        INTEGER,
        DOUBLE,
        STRING,
        BLOB,
        LONGTEXT,
        DATETIME,
        UNKNOWN,
        TIMESTAMP,
        // NUMERIC and DATE: stored value not known from the code (eColdWeb's search and 066's field dialog name them)
        NUMERIC,
        DATE,
        // BOOLEAN, HOUR and HyperLink: stored value not known from the code (066's Cold field and permission dialogs name them)
        BOOLEAN,
        HOUR,
        HyperLink
    }
}
