/*
 * Holds one sheet's contents (header texts, rows of cell strings, OpenXml column settings, a sheet
 * name) plus a status message.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace WelleNex.FileUtility
{
    public class ExcelStatus
    {
        public string Message { get; set; }
        /// <summary>
        /// A null, empty or whitespace-only Message counts as success; any other text means
        /// failure.
        /// </summary>
        public bool Success { get { return String.IsNullOrWhiteSpace(Message); } }
    }
    public class ExcelData
    {
        /// <summary>
        /// Status and both lists start non-null and empty; ColumnConfigurations and SheetName stay
        /// null until set.
        /// </summary>
        public ExcelData()
        {
            Status = new ExcelStatus();
            Headers = new List<string>();
            DataRows = new List<List<string>>();
        }
        public ExcelStatus Status { get; set; }
        public Columns ColumnConfigurations { get; set; }
        public List<string> Headers { get; set; }
        public List<List<string>> DataRows { get; set; }
        public string SheetName { get; set; }
    }
}
