/*
 * Top-level report; its site fields are repeated on every CSV row, one row per Detail.
 */
using System.Collections.Generic;

namespace ASMExtract
{
    public class MigrationResults
    {
        public string SiteName { get; set; }
        public string OverallStatus { get; set; }
        public string ReportTime { get; set; }
        public List<Detail> Details { get; set; }
    }
}
