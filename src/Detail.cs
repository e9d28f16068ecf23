/*
 * Holds one check entry from a migration report; Json.NET fills it by property name, and Program
 * writes each instance as one CSV row.
 */
using Newtonsoft.Json;

namespace ASMExtract
{
    public class Detail
    {
        public bool CheckPassed { get; set; }
        public string CheckName { get; set; }
        public string DisplayMessage { get; set; }
        public string Status { get; set; }
        public string DisplayTitle { get; set; }
        public string CheckDescription { get; set; }
        public string MoreInfoLink { get; set; }
        public string logFriendlyMessage { get; set; }
    }
}
