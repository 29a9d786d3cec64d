using System.IO;
using Xunit;

namespace Korya.Tests
{
    /// <summary>
    /// Imports the shipped registry data once, as the installer would, with the repository root as
    /// the install folder.
    /// </summary>
    public class Installed
    {
        public static readonly string Root = FindRoot();

        static Installed()
        {
            Installer.Program.Main(new[] { Path.Combine(Root, "KoryaV28.reg"), Root });
        }

        static string FindRoot()
        {
            string dir = Directory.GetCurrentDirectory();
            while (!File.Exists(Path.Combine(dir, "KoryaV28.reg")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    [CollectionDefinition("Installed")]
    public class InstalledCollection : ICollectionFixture<Installed> { }
}
