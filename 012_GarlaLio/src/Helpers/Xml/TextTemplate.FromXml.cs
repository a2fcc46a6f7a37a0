using System;
using System.Collections.Generic;
using System.IO;

namespace GarlaLio.Helpers.Xml
{
    /// <summary>How a template file is read (TemplateReader.Read): as it stands, or as the user's own templates.</summary>
    public enum TemplateReadMode
    {
        Stream,
        UserOverrideTemplates
    }

    public partial class TextTemplate
    {
        /// <summary>
        /// The named templates of a template resource. The program embeds no template resource, so
        /// a page gets no stream and no templates. The reader of the template format
        /// (TemplateReader.Read) is not part of this build: its XML names (Const) exist nowhere.
        /// </summary>
        public static List<TextTemplate> CreateXmlToTextTemplates(Stream stream, TemplateReadMode readMode)
        {
            if (stream == null)
            {
                return new List<TextTemplate>();
            }
            throw new NotSupportedException("the text-template format is not part of this build");
        }
    }
}
