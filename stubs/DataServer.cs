// Stand-in for the data server's user store (DataServer: ServerUser, IUserValidator). The real
// store belongs to another server; this one reads users from a plain text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DataServer
{
    public class ServerUser
    {
        public string LoginFull { get; internal set; }
        public string FilesPath { get; internal set; }
        /// <summary>
        /// The devices the user may see, by serial number.
        /// </summary>
        public Dictionary<int, string> Devices { get; internal set; }
        public bool PassValid { get; internal set; }
        public bool UploadEnabled { get; internal set; }
        internal bool LoginEnabled;
        public bool CanLogin() { return LoginEnabled; }
    }

    public interface IUserValidator
    {
        /// <summary>
        /// The user of this login, with PassValid telling whether the password hash matches; null
        /// for an unknown login.
        /// </summary>
        ServerUser Validate(string login, string passHash);
    }

    /// <summary>
    /// Users from a text file, one a line: login;password hash;files folder;device serials
    /// (comma-separated, empty for all);rights (comma-separated: login, upload). Lines starting
    /// with '#' are comments.
    /// </summary>
    public class FileUserValidator : IUserValidator
    {
        private readonly string fileName;
        public FileUserValidator(string fileName) { this.fileName = fileName; }

        public ServerUser Validate(string login, string passHash)
        {
            var fields = File.ReadAllLines(fileName).Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(';')).FirstOrDefault(f => f[0] == login);
            if (fields == null) return null;
            var rights = fields[4].Split(',').Select(r => r.Trim()).ToArray();
            var serials = fields[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return new ServerUser
            {
                LoginFull = fields[0],
                PassValid = string.Equals(fields[1], passHash, StringComparison.OrdinalIgnoreCase),
                FilesPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), fields[2])),
                Devices = serials.Length == 0 ? null : serials.ToDictionary(s => int.Parse(s.Trim()), s => s.Trim()),
                LoginEnabled = rights.Contains("login"),
                UploadEnabled = rights.Contains("upload"),
            };
        }
    }
}
