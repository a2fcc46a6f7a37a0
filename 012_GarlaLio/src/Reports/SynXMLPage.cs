using System.Collections.Generic;
using System.IO;
using System.Text;
using GarlaLio.Documents;

namespace GarlaLio.Reports;

/// <summary>
/// A stored page whose class the program does not have: it is printed from its stored XML.
/// </summary>
public class SynXMLPage : WpBasicPage
{
}

public static class SynXMLTemplate
{
    /// <summary>
    /// Writes the stored page into an HTML file named after the page in the temp folder and gives its
    /// path. The layout transform the extra parameters are meant for is not part of this build.
    /// </summary>
    public static string GetCustomizedOriginFilePath(string template, string name, Dictionary<string, string> extraParams)
    {
        string htmlFile = Path.Combine(Path.GetTempPath(), name + ".html");
        File.WriteAllText(htmlFile, template ?? string.Empty, Encoding.UTF8);
        return htmlFile;
    }
}
