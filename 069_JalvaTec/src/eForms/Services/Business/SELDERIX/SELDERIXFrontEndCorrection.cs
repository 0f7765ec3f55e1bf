/*
 * Plain data holders describing correction field groups and their fields, each field having a type
 * and minimum and maximum sizes.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
    public class SELDERIXFrontEndCorrectionFieldVO
    {
        public int FieldId;
        public string FieldName;
        public SELDERIXFrontEndCorrectionFieldType FieldType;
        public int MinSize;
        public int MaxSize;
    }

    public class SELDERIXFrontEndCorrectionGroupVO
    {
        public int GroupId;
        public string GroupName;
        /// <summary>
        /// Starts as an empty dictionary, so fields can be added without a null check.
        /// </summary>
        public Dictionary<int, SELDERIXFrontEndCorrectionFieldVO> Fields = new Dictionary<int, SELDERIXFrontEndCorrectionFieldVO>();
    }
}
