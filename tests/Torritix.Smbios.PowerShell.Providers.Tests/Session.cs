/*
 * Wraps one PowerShell runspace per test. The constructor may write an edited copy of the sample
 * device description to a temporary file, publishes the description path in the
 * TORRITIX_SMBIOS_DEVICE environment variable, and imports the provider module. The helpers then
 * build Get-Item, Get-ChildItem and Set-Item scripts and pass them to Run. Run resets commands and
 * streams before each script, so Errors, Warnings and Verbose reflect only the latest call.
 * Dispose deletes the temporary files and clears the variable, and it must finish before the next
 * session is created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

// The device description is named by a process-wide environment variable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.Smbios.PowerShell.Providers.Tests
{
    /// <summary>
    /// A runspace that imports the built provider, as a user does, over the sample device or a
    /// changed copy of its description.
    /// </summary>
    internal sealed class Session : IDisposable
    {
        /// <summary>
        /// The test output folder, where the built provider, the sample device files and the help
        /// XML are read from.
        /// </summary>
        public static readonly string Folder = AppContext.BaseDirectory;

        /// <summary>
        /// Every temporary file created by this session, deleted in Dispose.
        /// </summary>
        private readonly List<string> files = new List<string>();

        private readonly System.Management.Automation.PowerShell shell = System.Management.Automation.PowerShell.Create(InitialSessionState.CreateDefault2());

        /// <summary>
        /// change edits the parsed sample description and metadata replaces its metadata file with
        /// the given text; either one makes a temporary copy. With neither, description is
        /// published as passed, and a null clears the variable.
        /// </summary>
        public Session(Action<JsonNode> change = null, string metadata = null, string description = null)
        {
            if (change != null || metadata != null)
            {
                // Skip lets the sample JSON contain comments, which JsonNode.Parse rejects by
                // default.
                JsonNode device = JsonNode.Parse(File.ReadAllText(Path.Combine(Folder, "SampleDevice.json")), null,
                    new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip });
                // Points the copy at the sample metadata by absolute path, since the copy itself
                // is written to the temp folder.
                device["Metadata"] = Path.Combine(Folder, "SampleMetadata.xml");
                if (metadata != null)
                {
                    device["Metadata"] = Temporary();
                    File.WriteAllText((string)device["Metadata"], metadata);
                }
                // The edit runs after Metadata is set, so a change can still replace that entry.
                change?.Invoke(device);
                description = Temporary();
                // ToJsonString writes the edited tree without the comments that were skipped on
                // parsing.
                File.WriteAllText(description, device.ToJsonString());
            }
            // The variable is set before the import so the module sees this session's description
            // when it loads.
            Environment.SetEnvironmentVariable("TORRITIX_SMBIOS_DEVICE", description);
            Run("Import-Module '" + Path.Combine(Folder, "Torritix.Smbios.PowerShell.Providers.dll") + "'");
        }

        private string Temporary()
        {
            // GetTempFileName creates an empty file and returns its path, which is recorded here
            // before being handed out for writing.
            files.Add(Path.GetTempFileName());
            return files[files.Count - 1];
        }

        public Collection<PSObject> Run(string script)
        {
            // Clearing commands and streams first keeps the earlier script from running again and
            // keeps its errors, warnings and verbose messages out of this call's results.
            shell.Commands.Clear();
            shell.Streams.ClearStreams();
            shell.AddScript(script);
            return shell.Invoke();
        }

        /// <summary>
        /// The FullyQualifiedErrorId of each error, without the command name.
        /// </summary>
        public List<string> Errors
        {
            // An id such as "SomeId,Some.Command" becomes SomeId, so assertions do not depend on
            // which command raised the error.
            get { return shell.Streams.Error.Select(e => e.FullyQualifiedErrorId.Split(',')[0]).ToList(); }
        }

        public List<string> ErrorMessages
        {
            get { return shell.Streams.Error.Select(e => e.ToString()).ToList(); }
        }

        public List<string> Warnings
        {
            get { return shell.Streams.Warning.Select(w => w.Message).ToList(); }
        }

        public List<string> Verbose
        {
            get { return shell.Streams.Verbose.Select(v => v.Message).ToList(); }
        }

        /// <summary>
        /// The errors of a Set-Item.
        /// </summary>
        public List<string> Set(string path, string value, string parameters = "")
        {
            // Path and value are wrapped in single quotes so spaces survive. parameters is
            // appended unquoted so PowerShell parses it as extra switches, such as -StartTime
            // 08:00.
            Run("Set-Item '" + path + "' '" + value + "' " + parameters);
            // Returns the error ids of this Set-Item alone, so an empty list means the write was
            // accepted.
            return Errors;
        }

        public object Value(string path)
        {
            return Item(path).Properties["CurrentValue"].Value;
        }

        public PSObject Item(string path)
        {
            // Single throws unless Get-Item writes exactly one object, so a hidden or missing item
            // fails here rather than returning null.
            return Run("Get-Item '" + path + "'").Single();
        }

        public List<string> Names(string path)
        {
            // With -Name each result is a bare name string, so this sees the names a user would
            // tab through.
            return Run("Get-ChildItem '" + path + "' -Name").Select(o => o.ToString()).ToList();
        }

        public List<string> Attributes(string path)
        {
            // Casts each row's Attribute property to string, keeping the provider's order.
            return Run("Get-ChildItem '" + path + "'").Select(o => (string)o.Properties["Attribute"].Value).ToList();
        }

        /// <summary>
        /// Removing the environment variable keeps the next session from picking up this session's
        /// description.
        /// </summary>
        public void Dispose()
        {
            shell.Dispose();
            files.ForEach(File.Delete);
            Environment.SetEnvironmentVariable("TORRITIX_SMBIOS_DEVICE", null);
        }
    }
}
