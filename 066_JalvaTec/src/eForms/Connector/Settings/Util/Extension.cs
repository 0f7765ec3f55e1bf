/*
 * Adds a grid-row helper that returns a named cell's display text, reading it from the first child
 * row when the row is a group-by row.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core;
using JalvaTec.eForms.Services.Business;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.Connector.Settings.Util
{
    public static class Extension
    {
        public static string GetCellTextValue(this UltraGridRow row, string cellName)
        {
            var rowGroupName = string.Empty;

            // For a group-by row the first child row is used, recursing while that child has no
            // cells.
            if (row.IsGroupByRow)
            {
                var childRow = row.ChildBands.FirstRow;

                if (childRow.Cells != null && childRow.Cells.Count > 0)
                    rowGroupName = childRow.Cells[cellName].Text;
                else
                    rowGroupName = GetCellTextValue(childRow, cellName);
            }
            else
                rowGroupName = row.Cells[cellName].Text;

            return rowGroupName;
        }
    }
}
