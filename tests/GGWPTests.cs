/*
 * Builds a temporary folder tree, runs GGWP.Simple's non-public CheckFiles then Watch by
 * reflection with the console captured, and expects one line per extension with count and size;
 * the folder is deleted even if an assertion fails.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class GGWPTests
{
    [Fact]
    public void ReportsEachExtensionWithCountAndSizeInMb()
    {
        var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        try
        {
            dir.CreateSubdirectory("sub");
            // 3 << 20 and 2 << 20 are 3 and 2 MiB; with the file in sub, the expected 2 files and
            // 5 MB need subfolders counted.
            File.WriteAllBytes(Path.Combine(dir.FullName, "sub", "a.bin"), new byte[3 << 20]);
            File.WriteAllBytes(Path.Combine(dir.FullName, "b.bin"), new byte[2 << 20]);
            File.WriteAllText(Path.Combine(dir.FullName, "n.txt"), "abc");
            File.WriteAllText(Path.Combine(dir.FullName, "noext"), "ab");

            var type = Assembly.Load("GGWP").GetType("GGWP.Simple");
            var simple = Activator.CreateInstance(type);
            var flags = BindingFlags.Instance | BindingFlags.NonPublic;
            type.GetMethod("CheckFiles", flags).Invoke(simple, new object[] { dir });
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try { type.GetMethod("Watch", flags).Invoke(simple, null); }
            finally { Console.SetOut(console); }

            var lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Ordinal sort puts the no-extension line, which starts with a space, before the lines
            // starting with a dot.
            Array.Sort(lines, StringComparer.Ordinal);
            Assert.Equal(new[]
            {
                "  количество файлов: 1. Занимаемый файлами объем: 0мб",
                ".bin  количество файлов: 2. Занимаемый файлами объем: 5мб",
                ".txt  количество файлов: 1. Занимаемый файлами объем: 0мб",
            }, lines);
        }
        finally { dir.Delete(true); }
    }
}
