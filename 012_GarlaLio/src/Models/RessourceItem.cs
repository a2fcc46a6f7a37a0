using System;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Diagnostics;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using System.ComponentModel;

namespace GarlaLio.Models
{
	/// <summary>
	/// The RessourceItem entity.
	/// </summary>
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	[Serializable]
	[DataObject]
	[Table(IdentityMethod = IdentityMethod.GuidComb)]
	public class RessourceItem : Entity<Guid>
	{
		/// <summary>Initializes a new instance of the RessourceItem class.</summary>
		public RessourceItem()
		{
		}
		
				
		[DebuggerNonUserCode]
		public string Name
		{
			get { return Get(ref _name, "Name"); }
			set { Set(ref _name, value, "Name"); }
		} [ValidateLength(0, 250)] private string _name;

		/// <summary>Identifies the <see cref="Name"/> property.</summary>
		public const string NameField = "Name";

			
		[DebuggerNonUserCode]
		public byte[] Content
		{
			get { return Get(ref _content, "Content"); }
			set { Set(ref _content, value, "Content"); }
		} private byte[] _content;

		/// <summary>Identifies the <see cref="Content"/> property.</summary>
		public const string ContentField = "Content";

			
		[DebuggerNonUserCode]
		public string RessourceType
		{
			get { return Get(ref _ressourceType, "RessourceType"); }
			set { Set(ref _ressourceType, value, "RessourceType"); }
		} [ValidateLength(0, 10)] private string _ressourceType;

		/// <summary>Identifies the <see cref="RessourceType"/> property.</summary>
		public const string RessourceTypeField = "RessourceType";


        public void SetContent(System.Windows.Media.Imaging.BitmapImage content)
        {
            byte[] loadBytes = new byte[0];
            try
            {
                if (content != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        BitmapEncoder enc = new PngBitmapEncoder();
                        enc.Frames.Add(BitmapFrame.Create(content));
                        enc.Save(ms);
                        loadBytes = ms.ToArray();
                    }
                }
            }
            catch
            {
                loadBytes = new byte[0];
            }
            Content = loadBytes;
        }

        public BitmapImage GetContent()
        {
            if (Content == null)
                return null;
            try
            {
                var img = new BitmapImage();
                img.BeginInit();
                img.StreamSource = new MemoryStream(Content);
                img.EndInit();
                return img;
            }
            catch
            {
                return null;
            }
        }

        public T GetContent<T>() where T : class
        {
            if (Content == null)
                return null;
            try
            {
                var inputBytes = Content;
                var binFormatter = new BinaryFormatter { Binder = new Entities.RessourceItem.AskedTypeBinder(typeof(T)) };
                T retValue;
                using (MemoryStream bn = new MemoryStream())
                {
                    bn.Write(inputBytes, 0, (int)inputBytes.Length);
                    bn.Seek(0, SeekOrigin.Begin);

                    retValue = (T)binFormatter.Deserialize(bn);
                }
                return retValue;
            }
            catch
            {
                return default(T);
            }
        }

        public static RessourceItem GetPrintLogoOrDefault(WpModelUnitOfWork uow)
        {
            if (uow == null)
                return null;
            var ret = uow.RessourceItems.FirstOrDefault(x => x.RessourceType == Types.Image);
            if (ret == null)
            {
                var dr = new RessourceItem();
                dr.Name = Constants.Paths.PrintLogoDefaultName;
                dr.RessourceType = Types.Image;
                ret = dr;

                uow.RessourceItems.Add(ret);
                uow.SaveAndClearChanges();
            }
            else
            {
                uow.RessourceItems.Attach(ret);
            }
            return ret;
        }

        public static RessourceItem GetPrintLogo(WpModelUnitOfWork uow)
        {
            if (uow == null)
                return null;
            var ret = uow.RessourceItems.FirstOrDefault(x => x.RessourceType == Types.Image);
            return ret;
        }

        public static void SaveToFile(RessourceItem item, string path)
        {
            if (item == null)
                return;
            if (item.Content == null)
                return;
            var fullPath = Path.Combine(path, item.Name);
            File.WriteAllBytes(fullPath, item.Content);
        }

    }
}
