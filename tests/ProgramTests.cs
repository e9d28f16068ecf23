/*
 * Tests the program end to end by invoking its entry point in-process on temporary folders of JSON
 * reports, then checking the CSV files it writes beside them and the text it prints. Run swaps
 * Console input and output before each invocation, so the output of one call is captured in
 * isolation. NewFolder gives each test its own empty directory.
 */
using System;
using System.IO;
using Xunit;

namespace ASMExtract.Tests
{
    // One class, since every test swaps the process-wide Console.
    public class ProgramTests
    {
        /// <summary>
        /// Expected first line of every CSV: eleven quoted column names, the report-level fields
        /// followed by the per-check fields.
        /// </summary>
        const string Header = "\"SiteName\",\"OverallStatus\",\"ReportTime\",\"CheckPassed\",\"CheckName\",\"DisplayMessage\",\"Status\",\"DisplayTitle\",\"CheckDescription\",\"MoreInfoLink\",\"logFriendlyMessage\"";

        static string Run(params string[] args)
        {
            StringWriter output = new StringWriter();
            // Console reads get an empty input instead of the test host's stream.
            Console.SetIn(new StringReader(""));
            Console.SetOut(output);
            // The argument array is wrapped in an object array so Main receives it as its single
            // string[] parameter.
            typeof(MigrationResults).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ConvertsEachReportToCsvBesideIt()
        {
            string folder = NewFolder();
            // The second check uses all-lower-case keys, yet its row is filled, so key matching
            // ignores case.
            File.WriteAllText(Path.Combine(folder, "report.json"),
                "{\"SiteName\":\"Site1\",\"OverallStatus\":\"Warning\",\"ReportTime\":\"2026-01-01\",\"Details\":[" +
                "{\"CheckPassed\":true,\"CheckName\":\"PortCheck\",\"DisplayMessage\":\"Ports open\",\"Status\":\"Pass\",\"DisplayTitle\":\"Ports\",\"CheckDescription\":\"Checks \\\"bindings\\\", ports\",\"MoreInfoLink\":\"http://x\",\"logFriendlyMessage\":\"l1\"}," +
                "{\"checkpassed\":false,\"checkname\":\"Auth\",\"displaymessage\":\"No auth\",\"status\":\"Fail\",\"displaytitle\":\"Auth\",\"checkdescription\":\"d\",\"moreinfolink\":\"\",\"logfriendlymessage\":\"l2\"}]}");
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a report");

            Run(folder);

            // Embedded quotes are doubled, strings are quoted, and booleans appear unquoted as
            // True or False.
            Assert.Equal(new[] {
                Header,
                "\"Site1\",\"Warning\",\"2026-01-01\",True,\"PortCheck\",\"Ports open\",\"Pass\",\"Ports\",\"Checks \"\"bindings\"\", ports\",\"http://x\",\"l1\"",
                "\"Site1\",\"Warning\",\"2026-01-01\",False,\"Auth\",\"No auth\",\"Fail\",\"Auth\",\"d\",\"\",\"l2\"" },
                File.ReadAllLines(Path.Combine(folder, "report.csv")));
            // Only .json files are converted.
            Assert.False(File.Exists(Path.Combine(folder, "notes.csv")));
        }

        [Fact]
        public void ReportsWithoutDetailsGetHeaderOnlyAndTheRunGoesOn()
        {
            string folder = NewFolder();
            // A report lacking Details and an empty file both yield a header-only CSV without
            // stopping the run.
            File.WriteAllText(Path.Combine(folder, "a.json"), "{\"SiteName\":\"Site1\"}");
            File.WriteAllText(Path.Combine(folder, "b.json"), "");
            File.WriteAllText(Path.Combine(folder, "c.json"), "{\"SiteName\":\"Site1\",\"Details\":[{\"CheckName\":\"Auth\"}]}");

            Run(folder);

            Assert.Equal(new[] { Header }, File.ReadAllLines(Path.Combine(folder, "a.csv")));
            Assert.Equal(new[] { Header }, File.ReadAllLines(Path.Combine(folder, "b.csv")));
            // One check yields the header plus one row.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(folder, "c.csv")).Length);
        }

        [Fact]
        public void SaysWhenTheFolderDoesNotExist()
        {
            // A random name that is never created, so the path is missing.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.Contains("Path " + folder + " does not exist", Run(folder));
        }

        [Fact]
        public void ShowsUsageWithoutOneArgument()
        {
            // No arguments at all triggers the usage text.
            Assert.Contains("Usage - ASMExtract.exe", Run());
        }
    }
}
