using System;
using System.IO;
using System.Linq;
using System.Reflection;
using At.Application.Model;
using Xunit;

namespace Elf2Serwis.Tests
{
    // WPF does not run here, and Mono cannot even compile ConntentManagerBase's loading method (its list of
    // Main needs PresentationFramework). The test takes the shell's loading steps on the built Application
    // folder up to the creation of Main, which needs WPF.
    public class PluginTests
    {
        [Fact]
        public void The_shell_finds_the_plugin_and_its_Main_in_its_Application_folder()
        {
            var applicationDirectory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..",
                "At.Application.Elf2Serwis", "bin", "Debug", "Application"));
            var plugins = Directory.GetFiles(applicationDirectory)
                .Where(s => Path.GetExtension(s) == ".dll" && Path.GetFileName(s).StartsWith("At.Application.")).ToList();
            var plugin = Assert.Single(plugins);

            var assembly = Assembly.LoadFile(plugin);
            var main = assembly.GetType(assembly.FullName.Split(',').First() + ".Main");
            Assert.Equal(typeof(Main), main.BaseType);
            Assert.NotNull(main.GetConstructor(new[] { typeof(ApplicationInfo) }));
            // The content folder the shell hands the plug-in holds its data files.
            var content = Path.Combine(applicationDirectory, Path.GetFileNameWithoutExtension(plugin));
            Assert.True(File.Exists(Path.Combine(content, "Files", "Batteries.xml")));
            Assert.True(File.Exists(Path.Combine(content, "Files", "Utc.xml")));
        }
    }
}
