/*
 * Runs a conversion on a file in a fresh temporary folder and checks the returned status, the text
 * copy and the console progress lines.
 */
using System;
using System.IO;
using CydaRex;
using Xunit;

public class TalveviaIdReaderTests
{
    [Fact]
    public void ConvertInDesignFileWritesOutputAndReportsProgress()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string input = Path.Combine(folder, "page.indd");
        File.WriteAllText(input, "InDesign bytes");
        var console = new StringWriter();
        // Redirecting before the call captures the progress lines the conversion prints.
        Console.SetOut(console);

        int status = new TalveviaIdReader().ConvertInDesignFile(input, folder, "id-7");

        Assert.Equal(0, status);
        Assert.Equal("InDesign bytes", File.ReadAllText(input + ".txt"));
        Assert.Equal($"Percentage Complete = 0\nPercentage Complete = 100\n{input}.txt\n", console.ToString());
    }
}
