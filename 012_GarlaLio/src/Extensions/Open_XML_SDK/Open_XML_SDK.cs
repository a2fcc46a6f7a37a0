/*
 * Facade that builds an IApp from an AppConfig and forwards lifecycle calls to it, taking file
 * names from the config. Init must run first. Until then App and Config are null, and Create,
 * Open, Save and Close throw NullReferenceException.
 */
using GarlaLio.Extensions.Open_XML_SDK.Apps;
using GarlaLio.Extensions.Open_XML_SDK.Helpers;

namespace GarlaLio.Extensions.Open_XML_SDK
{
    public class Open_XML_SDK
    {
        public IApp App;
        public AppConfig Config;

        public Open_XML_SDK()
        {
        }

        public void Init(AppConfig config)
        {
            Config = config;
            App = CreateApp();
        }

        private IApp CreateApp()
        {
            switch (Config.AppType)
            {
                case OpenXmlSdkType.Word:
                        return new Word(this);
            }

            // Any other AppType leaves App null.
            return null;
        }

        #region Methoden

        public Word WordObj()
        {
            // Throws InvalidCastException if App is not a Word.
            return (Word)App;
        }

        public void Create()
        {
            App.Create(Config.InputFileName);
        }

        public void Open()
        {
            App.Open(Config.InputFileName);
        }

        public void Save()
        {
            App.Save(Config.OutputFileName);
        }

        public void Save(string fileName)
        {
            App.Save(fileName);
        }

        public void Close()
        {
            App.Close();
        }
        #endregion
    }
}
