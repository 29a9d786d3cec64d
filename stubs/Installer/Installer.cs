// Stand-in for the product's installer: it only imports the registry data that the installer
// would write (a plain .reg file, KoryaV28.reg at the repository root) into the registry that
// Mono keeps in files, replacing $INSTALLDIR$ with the install folder.
// Usage: mono Installer.exe <file.reg> <installFolder>
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Installer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string installDir = Path.GetFullPath(args[1]).TrimEnd('/');
            Directory.CreateDirectory(Path.Combine(installDir, "UserData"));
            RegistryKey key = null;
            foreach (string raw in File.ReadAllLines(args[0]))
            {
                string line = raw.Trim().Replace("$INSTALLDIR$", installDir);
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    key?.Dispose();
                    string path = line.Substring(1, line.Length - 2);
                    int slash = path.IndexOf('\\');
                    RegistryKey hive = path.Substring(0, slash) == "HKEY_CURRENT_USER" ? Registry.CurrentUser : Registry.LocalMachine;
                    key = hive.CreateSubKey(path.Substring(slash + 1));
                    continue;
                }
                Match m = Regex.Match(line, "^\"([^\"]*)\"=(?:\"(.*)\"|dword:([0-9a-fA-F]{8}))$");
                if (key == null || !m.Success)
                    continue;
                if (m.Groups[3].Success)
                    key.SetValue(m.Groups[1].Value, Convert.ToInt32(m.Groups[3].Value, 16), RegistryValueKind.DWord);
                else
                    key.SetValue(m.Groups[1].Value, m.Groups[2].Value.Replace("\\\\", "\\").Replace("\\\"", "\""));
            }
            key?.Dispose();
            Console.WriteLine("Registry data imported from " + args[0] + " for " + installDir);
            return 0;
        }
    }
}
