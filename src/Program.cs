/*
 * Converts every JSON report in one folder into a CSV file beside it. Main takes the folder from
 * its single argument, deserializes each file into MigrationResults, and writes a header plus one
 * row per Detail, copying the report-level fields into each row. Escape doubles quotes so that
 * quoted values can hold commas and quotes. Console messages report progress, and the program
 * waits for input before it exits.
 */
using System;
using System.Text;
using System.IO;
using Newtonsoft.Json;

namespace ASMExtract
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                string path = args[0];
                if (Directory.Exists(path))
                {
                    // Only the top level of the folder is searched, so subfolders are not scanned.
                    string[] jsons = Directory.GetFiles(path, "*.json");
                    foreach(string json in jsons)
                    {
                        Console.WriteLine("*** Processing file - " + json + " ***");
                        string contents = System.IO.File.ReadAllText(@json);
                        // An empty file deserializes to null, which the check below handles;
                        // malformed JSON throws and ends the whole run.
                        MigrationResults results = JsonConvert.DeserializeObject<MigrationResults>(contents);
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("\"SiteName\",\"OverallStatus\",\"ReportTime\",\"CheckPassed\",\"CheckName\",\"DisplayMessage\",\"Status\",\"DisplayTitle\",\"CheckDescription\",\"MoreInfoLink\",\"logFriendlyMessage\"");
                        // An empty file or a report without Details gets the header line alone.
                        if (results?.Details != null)
                        {
                            foreach(Detail detail in results.Details)
                            {
                                // Values are wrapped in quotes with inner quotes doubled; CheckPassed
                                // is written unquoted as True or False.
                                sb.AppendLine($"\"{Escape(results.SiteName)}\",\"{Escape(results.OverallStatus)}\",\"{Escape(results.ReportTime)}\",{detail.CheckPassed},\"{Escape(detail.CheckName)}\",\"{Escape(detail.DisplayMessage)}\",\"{Escape(detail.Status)}\",\"{Escape(detail.DisplayTitle)}\",\"{Escape(detail.CheckDescription)}\",\"{Escape(detail.MoreInfoLink)}\",\"{Escape(detail.logFriendlyMessage)}\"");
                            }
                        }
                        // For reports\a.json this gives reports\a.csv, and an existing file with
                        // that name is overwritten.
                        string csv = Path.ChangeExtension(@json, ".csv");
                        System.IO.File.WriteAllText(@csv, sb.ToString());
                        Console.WriteLine("*** Output file - " + csv + " written ***");
                    }
                } else
                {
                    Console.WriteLine("Path " + path + " does not exist");
                }
            } else
            {
                Console.WriteLine("Usage - ASMExtract.exe {path to folder containing input JSON files}");
            }
            Console.WriteLine("*** Press any key to exit ***");
            Console.Read();
        }

        /// <summary>
        /// Doubles each quote, so a"b becomes a""b; null stays null, and the interpolation writes
        /// it as empty text.
        /// </summary>
        static string Escape(string value) => value?.Replace("\"", "\"\"");
    }
}
