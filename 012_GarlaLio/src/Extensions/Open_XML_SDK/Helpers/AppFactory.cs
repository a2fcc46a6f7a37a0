/*
 * Picks the document app for the configured AppType: a Word instance for OpenXmlSdkType.Word, and
 * null for any other type, which callers must handle.
 */
using GarlaLio.Extensions.Open_XML_SDK.Apps;

namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    internal class AppFactory
    {
        public static IApp GetApp(Open_XML_SDK open_xml_sdk)
        {
            var type = open_xml_sdk.Config.AppType;

            switch (type)
            {
                case OpenXmlSdkType.Word:
                    return new Word(open_xml_sdk);
                default:
                    return null;
            }
        }
    }
}
