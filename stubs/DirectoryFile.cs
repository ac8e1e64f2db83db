// Stand-in part: reads the stand-in directory file that the stand-ins in stubs/ share in place of
// Active Directory. One entry a line, fields separated by blanks, '#' starts a comment:
//   domain NAME | partition NAME DN | user NAME PASSWORD
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Stubs
{
    internal sealed class DirectoryFile
    {
        internal string Domain = string.Empty;
        internal readonly List<KeyValuePair<string, string>> Partitions = new List<KeyValuePair<string, string>>();
        internal readonly Dictionary<string, string> Users = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The file named by GALTEMEX_DIRECTORY, or null when it is unset or missing.</summary>
        internal static DirectoryFile FromEnvironment()
        {
            string path = Environment.GetEnvironmentVariable("GALTEMEX_DIRECTORY");
            return string.IsNullOrWhiteSpace(path) || !File.Exists(path) ? null : Read(path);
        }

        internal static DirectoryFile Read(string path)
        {
            var file = new DirectoryFile();
            foreach (string raw in File.ReadAllLines(path))
            {
                string[] fields = Regex.Replace(raw, @"(^|\s)#.*$", string.Empty).Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 2 && fields[0] == "domain")
                    file.Domain = fields[1];
                else if (fields.Length == 3 && fields[0] == "partition")
                    file.Partitions.Add(new KeyValuePair<string, string>(fields[1], fields[2]));
                else if (fields.Length == 3 && fields[0] == "user")
                    file.Users[fields[1]] = fields[2];
            }
            return file;
        }

        /// <summary>True when the domain, compared without case, is the file's own.</summary>
        internal bool IsDomain(string domain)
        {
            return string.Equals(domain, Domain, StringComparison.OrdinalIgnoreCase);
        }
    }
}
