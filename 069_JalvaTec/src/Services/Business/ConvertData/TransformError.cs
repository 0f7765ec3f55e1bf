/*
 * Defines the request, response and error shapes used by the conversion helper, plus a comparer
 * that orders validator errors by line number.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.Services.Business.ConvertData
{
    public class TransformErrorComparer : IComparer<TransformError>
    {
        /// <summary>
        /// Orders by NumberLine ascending. Errors on the same line compare equal, and List.Sort
        /// does not promise to keep their original order. A null argument throws.
        /// </summary>
        public int Compare(TransformError x, TransformError y)
        {
            return x.NumberLine.CompareTo(y.NumberLine);
        }
    }

    public class Error
    {
        public int NumberLine { get; set; }

        public string IdGroup { get; set; }

        public string GroupName { get; set; }

        public string Tag { get; set; }

        public string Description { get; set; }

        public string Exc { get; set; }

        /// <summary>
        /// Holds the exception as text rather than as the exception object, so the error stays
        /// plain data.
        /// </summary>
        public string Except { get; set; }

        public string DocumentIdentifier { get; set; }

        public string DocumentNumber { get; set; }
    }

    public class ConvertRequisition
    {
        public string Content { get; set; }
        /// <summary>
        /// The helper casts these integers straight to the transform enums, so their values must
        /// match those enums.
        /// </summary>
        public int DocumentKind { get; set; }
        public int DocumentFormatKind { get; set; }
        public int ValueSeparator { get; set; }
        public int ProcessKind { get; set; }
        public bool CalculateDigit { get; set; }
        public bool RemoveEmptySpaces { get; set; }
        public bool RemoveSpecialCharacters { get; set; }
        public bool InsertAutomaticFields { get; set; }
    }

    [System.SerializableAttribute()]
    public class ConvertResponse
    {
        public ConversionResponseKindEnum ResponseKind { get; set; }
        public string Content { get; set; }
        public List<Error> Errors { get; set; }
    }
}
