using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Media.Imaging;

using LinqToDB;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    /// <summary>Hilfsklasse um binäre Ressourcen in der Datenbank zu speichern.</summary>
    [Table(Schema = "dbo", Name = "RessourceItems")]
    public class RessourceItem : Entity
    {
        #region fields

        private string _name;
        private byte[] _content;
        private string _ressourceType;

        #endregion

        #region constructors



        #endregion

        #region properties

        [PrimaryKey, NotNull] public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

        [Column][NotNull] public string Name { get => _name; set => SetProperty(ref _name, value); }

        [Column][Nullable] public byte[] Content { get => _content; set => SetProperty(ref _content, value); }

        [Column][Nullable] public string RessourceType { get => _ressourceType; set => SetProperty(ref _ressourceType, value); }

        #endregion

        #region methodes

        public void SetContent(BitmapImage content)
        {
            byte[] _ = null;
            try
            {
                if (content != null)
                {
                    using MemoryStream ms = new();
                    PngBitmapEncoder encoder = new();
                    encoder.Frames.Add(BitmapFrame.Create(content));
                    encoder.Save(ms);
                    _ = ms.ToArray();
                }
            }
            catch (Exception) { _ = null; }

            Content = _;
        }

        public BitmapImage GetContent()
        {
            if (Content == null) return null;
            try
            {
                BitmapImage imageSourceValue = new();
                imageSourceValue.BeginInit();
                imageSourceValue.StreamSource = new MemoryStream(Content);
                imageSourceValue.EndInit();
                return imageSourceValue;
            }
            catch (Exception) { return null; }
        }

		public T GetContent<T>() where T : class
        {
            if (Content == null) return null;
            try
            {
                var arrBytes = Content;
                using var memStream = new MemoryStream();
                BinaryFormatter binForm = new() { Binder = new AskedTypeBinder(typeof(T)) };
                memStream.Write(arrBytes, 0, arrBytes.Length);
                memStream.Seek(0, SeekOrigin.Begin);
                return (T)binForm.Deserialize(memStream);
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Holt das Print-Logo aus der Datenbank, wird keins gefunden wird ein Standardeintrag angelegt und anschließend ausgegeben.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static RessourceItem GetPrintLogoOrDefault(WpSoftDatabase db)
        {
            if (db == null) return null;

            var result = (from ri in db.RessourceItems where ri.Id == new Guid("bd69296f-9fc0-454b-a79f-832945845b80") select ri).FirstOrDefault();

            if (result == null)
            {
                var newResult = new RessourceItem();
                // Under the id this lookup and GetPrintLogo search for, so the row is found again.
                newResult.Id = new Guid("bd69296f-9fc0-454b-a79f-832945845b80");
                newResult.Name = "Default";
                result = newResult;
                db.Insert(result);
            }

            return result;
        }

        /// <summary>
        /// Holt die Printlogo aus der Datenbank oder gibt null zurück wenn nichts gefunden wird.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public static RessourceItem GetPrintLogo(WpSoftDatabase db)
        {
            if (db == null) return null;

            var result = (from ri in db.RessourceItems where ri.Id == new Guid("bd69296f-9fc0-454b-a79f-832945845b80") && ri.Content != null select ri).FirstOrDefault();
            return result;
        }
       

        /// <summary>Speichert das <see cref="RessourceItem"/> auf der Festplatte in das angebene Verzeichniss.</summary>
        public static void SaveToFile(RessourceItem item, string path)
        {
            if (item != null)
                if (item.Content != null)
                {
                    string pathname = Path.Combine(path, item.Name);
                    File.WriteAllBytes(pathname, item.Content);
                }
        }

        #endregion

        /// <summary>
        /// Lets GetContent&lt;T&gt; rebuild only the asked type T from the stored bytes; any other type
        /// name throws a SerializationException, so GetContent&lt;T&gt; returns null without building it.
        /// </summary>
        internal sealed class AskedTypeBinder : SerializationBinder
        {
            private readonly Type _type;

            public AskedTypeBinder(Type type) { _type = type; }

            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == _type.FullName) return _type;
                throw new SerializationException("Unerwarteter Typ: " + typeName);
            }
        }

    }
}
