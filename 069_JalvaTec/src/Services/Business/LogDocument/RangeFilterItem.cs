/*
 * Parses typed filter text into RangeFilterItem objects, each either a min/max range or a single
 * value, optionally partial. CreateItemsFromString handles ';'-separated lists with ':' ranges and
 * '*' wildcards, while CreateItemsFromStringCNPJ turns the whole text into one item; both return
 * an empty list for null or blank input. Items keep their text and, when it converts to a long, a
 * numeric copy.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.LogDocument
{
    public class RangeFilterItem
    {
        #region Membros de Instância

        /// <summary>
        /// A numeric field keeps its InitField.iNumberOpt start value whenever its text does not
        /// convert to a long.
        /// </summary>
        private string _minValue = InitField.iTextOpt;
        private string _maxValue = InitField.iTextOpt;
        private string _value = InitField.iTextOpt;
        private long _minValueNumeric = InitField.iNumberOpt;
        private long _maxValueNumeric = InitField.iNumberOpt;
        private long _valueNumeric = InitField.iNumberOpt;
        private bool _isPartial;

        #endregion

        #region Métodos

        /// <summary>
        /// Example: "10:20;ABC*;;5" gives three items: a range with MinValue "10", MaxValue "20"
        /// and numerics 10 and 20; a partial value "ABC" whose numeric stays at its start value;
        /// and value "5" with numeric 5. The empty segment is dropped.
        /// </summary>
        public static List<RangeFilterItem> CreateItemsFromString(string stringValue)
        {
            List<RangeFilterItem> filterItems = new List<RangeFilterItem>();

            if (stringValue != null && stringValue.Trim() != string.Empty)
            {
                string[] stringSplited = stringValue.Split(';');

                foreach (string item in stringSplited)
                {
                    RangeFilterItem filterItem = new RangeFilterItem();

                    if (item.Contains(":"))
                    {
                        string[] itemSplited = item.Split(':');

                        // A segment with more than one ':' such as "1:2:3" is skipped; an empty
                        // side such as "10:" still makes an item, with MaxValue empty and
                        // MaxValueNumeric unset.
                        if (itemSplited.Length != 2)
                            continue;

                        filterItem.MinValue = itemSplited[0];
                        filterItem.MaxValue = itemSplited[1];

                        try
                        {
                            filterItem.MinValueNumeric = Convert.ToInt64(filterItem.MinValue);
                        }
                        catch { /* campo não numérico */ }

                        try
                        {
                            filterItem.MaxValueNumeric = Convert.ToInt64(filterItem.MaxValue);
                        }
                        catch { /* campo não numérico */ }
                    }
                    else
                    {
                        if (item.Trim() == string.Empty)
                            continue;

                        // Every '*' is removed and the item marked partial wherever the asterisks
                        // sit; a lone "*" passes the blank check above and yields a partial item
                        // with an empty Value.
                        if (item.IndexOf("*") > -1)
                        {
                            filterItem.IsPartial = true;
                            filterItem.Value = item.Replace("*", "");
                        }
                        else
                            filterItem.Value = item;

                        try
                        {
                            filterItem.ValueNumeric = Convert.ToInt64(filterItem.Value);
                        }
                        catch { /* campo não numérico */ }
                    }

                    filterItems.Add(filterItem);
                }
            }

            return filterItems;
        }

        /// <summary>
        /// Cria uma lista apenas para o CNPJ
        /// </summary>
        /// <param name="stringValue">Valor da string do CNPJ</param>
        /// <returns></returns>
        public static List<RangeFilterItem> CreateItemsFromStringCNPJ(string stringValue)
        {
            List<RangeFilterItem> filterItems = new List<RangeFilterItem>();

            if (stringValue != null && stringValue.Trim() != string.Empty)
            {
                RangeFilterItem filterItem = new RangeFilterItem();

                // Exactly 8 characters become a range padded to 14: "12345678" gives MinValue
                // "12345678000000" and MaxValue "12345678999999". Any other length is kept as one
                // Value, with no ';' splitting or numeric conversion.
                if (stringValue.Length == 8)
                {
                    filterItem.MinValue = stringValue.PadRight(14, '0');
                    filterItem.MaxValue = stringValue.PadRight(14, '9');
                }
                else
                {
                    filterItem.Value = stringValue;
                }

                filterItems.Add(filterItem);
            }

            return filterItems;
        }

        #endregion

        #region Propriedades

        public long MinValueNumeric
        {
            get { return _minValueNumeric; }
            set { _minValueNumeric = value; }
        }

        public long MaxValueNumeric
        {
            get { return _maxValueNumeric; }
            set { _maxValueNumeric = value; }
        }

        public long ValueNumeric
        {
            get { return _valueNumeric; }
            set { _valueNumeric = value; }
        }

        public bool IsPartial
        {
            get { return _isPartial; }
            set { _isPartial = value; }
        }

        public string MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public string MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        #endregion
    }
}
