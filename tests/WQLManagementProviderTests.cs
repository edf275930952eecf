/*
 * Drives the built WQLManagementProvider.exe as a separate process per command, pointing every run
 * at a fresh XML site file through CONFIGMGR_STUB_SITE. Afterwards the test reads that file
 * directly to check which instances /Create made and what /Remove left. Run stores the child's
 * exit code in a field for the caller to assert. Under Mono it launches the exe through the mono
 * host. One test calls ResourceHelper in-process instead, checking how extracting to a folder path
 * is reported.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using WQLManagementProvider;
using Xunit;

namespace SccmIntegration.Tests
{
    /// <summary>
    /// Runs the built WQLManagementProvider.exe as a user does, each run its own process, on one
    /// stand-in site file.
    /// </summary>
    public class WQLManagementProviderTests
    {
        /// <summary>
        /// A GUID name gives each test object its own site file; the field is not readonly because
        /// one test points it at an unusable path before running.
        /// </summary>
        private string site = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        /// <summary>
        /// Written by Run from the last child process; read only after a Run.
        /// </summary>
        private int exitCode;

        private string Run(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WQLManagementProvider.exe");
            // The type Mono.Runtime exists only on Mono; there the exe is passed, quoted, as the
            // first argument to the mono host.
            bool mono = Type.GetType("Mono.Runtime") != null;
            // Arguments are joined with spaces unquoted, so callers must quote paths themselves,
            // as the /Path argument in the first test does.
            var start = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Set only for the child; SiteStore reads this variable, so consecutive runs share one
            // site file.
            start.EnvironmentVariables["CONFIGMGR_STUB_SITE"] = site;
            using (var process = Process.Start(start))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // redirected pipe.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
                return output;
            }
        }

        private XElement[] Instances(string className)
        {
            return XElement.Load(site).Elements("Instance").Where(e => (string)e.Attribute("Class") == className).ToArray();
        }

        private string IdOf(string className, string nameColumn, string name, string key)
        {
            // Single asserts that exactly one instance has that name, then returns its key value,
            // such as a collection's CollectionID.
            return (string)Instances(className).Single(e => (string)e.Element(nameColumn) == name).Element(key);
        }

        [Fact]
        public void CreateThenRemoveLeavesOnlyWhatTheSiteStartedWith()
        {
            string folder = Path.Combine(Path.GetTempPath(), "packages");
            // Connecting seeds the new file with the All Systems collection SMS00001 and a
            // distribution point record, the two instances /Remove must leave behind.
            Run("/Create", "/Path", "\"" + folder + "\"");
            Assert.Equal(0, exitCode);

            var packages = Instances("SMS_Package");
            Assert.Equal(new[] { "Discovery Package", "Install Package", "Policy Package" }, packages.Select(p => (string)p.Element("Name")));
            Assert.All(packages, p => Assert.StartsWith(folder, (string)p.Element("PkgSourcePath")));
            var packageIds = packages.Select(p => (string)p.Element("PackageID")).ToArray();
            // Each package got one distribution point entry, in package order.
            Assert.Equal(packageIds, Instances("SMS_DistributionPoint").Select(d => (string)d.Element("PackageID")));

            var sequences = Instances("SMS_TaskSequencePackage");
            Assert.Equal(6, sequences.Length);
            Assert.All(sequences.Descendants("Steps"), s => Assert.Contains((string)s.Element("PackageID"), packageIds));
            Assert.Equal(3, Instances("SMS_TaskSequencePackage").Single(s => (string)s.Element("Name") == "Install").Descendants("Steps").Count());

            // Skip(1) drops the seeded All Systems collection, which the file holds first.
            var collections = Instances("SMS_Collection").Skip(1).ToArray();
            Assert.Equal(5, collections.Length);
            Assert.All(collections, c => Assert.Equal("SMS00001", (string)c.Element("LimitToCollectionID")));
            // Every created collection is limited to All Systems and carries a query rule whose
            // expression starts with select.
            Assert.All(collections, c => Assert.StartsWith("select", (string)c.Element("CollectionRules").Element("QueryExpression")));

            // Three advertisements target All Systems and the two named collections, in that
            // order.
            Assert.Equal(new[] { "SMS00001", IdOf("SMS_Collection", "Name", "Ready To Install", "CollectionID"), IdOf("SMS_Collection", "Name", "Installed No Policy", "CollectionID") },
                Instances("SMS_Advertisement").Select(a => (string)a.Element("CollectionID")));
            Assert.Equal(IdOf("SMS_TaskSequencePackage", "Name", "Enforce Policy", "PackageID"), IdOf("SMS_Advertisement", "AdvertisementName", "Enforce Policy", "PackageID"));

            Run("/Remove");
            Assert.Equal(0, exitCode);

            // Deleting a keyed instance also removes every instance sharing that key value, so
            // nothing created survives.
            Assert.Equal(new[] { "SMS_Collection", "SMS_SystemResourceList" },
                XElement.Load(site).Elements("Instance").Select(e => (string)e.Attribute("Class")));
            Assert.Equal("SMS00001", (string)Instances("SMS_Collection").Single().Element("CollectionID"));
        }

        [Fact]
        public void RemoveOnAnUnreachableSiteRunsEveryStepAndFails()
        {
            // No site file can be made in a missing folder; its name's braces reach the errors.
            site = Path.Combine(Path.GetTempPath(), "{" + Guid.NewGuid() + "}", "site.xml");
            // The site file cannot be created, so each step fails; the output still shows both
            // removal steps started, and exit code 1 reports the failure.
            string output = Run("/Remove");

            Assert.Equal(1, exitCode);
            Assert.Contains("RemoveCollections started", output);
            Assert.Contains("RemovePackages started", output);
        }

        [Fact]
        public void ExtractingToAFolderIsReportedAsNotWritable()
        {
            // A folder path cannot be written as a file, and ExtractResourceToFile reports this as
            // CanNotWriteFile.
            var error = Assert.Throws<ResourceHelper.ExtractResultException>(() =>
                ResourceHelper.ExtractResourceToFile("WQLManagementProvider.Properties.Resource.resources", Path.GetTempPath()));
            Assert.Equal(ResourceHelper.ExtractResult.CanNotWriteFile, error.Result);
        }

        [Fact]
        public void CreateWithoutPathPrintsTheUsage()
        {
            // Without /Path, /Create prints the syntax line, and the site file is never created.
            Assert.Contains("Syntax: WQLManagementProvider.exe [/Command] {[/Argument]}", Run("/Create"));
            Assert.False(File.Exists(site));
        }
    }
}
