/*
 * Overlays a 16 by 16 borderless button on the top-left corner of an adorned element and relays
 * its clicks through OnNoteButtonClick with the original routed args. SetNoteStatus swaps the
 * button content between two packaged PNGs. Each PNG is loaded through LoadResource, which reads
 * an application resource stream and turns it into an ImageSource or Image.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace MinoTia
{
    public class NoteAdorner : Adorner
    {
        private readonly VisualCollection _visualChildren;
        public event EventHandler OnNoteButtonClick;
        private readonly Button _noteButton = new Button();

        public NoteAdorner(UIElement targetElement) : base(targetElement)
        {
            _visualChildren = new VisualCollection(this);

            _noteButton.Height = 16;
            _noteButton.Width = 16;
            _noteButton.BorderThickness = new Thickness(0);
            _noteButton.Background = Brushes.Transparent;

            _noteButton.Click += NoteButtonClick;

            _visualChildren.Add(_noteButton);
        }


        /// <summary>
        /// Set the status logo for Note
        /// </summary>
        /// <param name="status">True for content, false for empty</param>
        public void SetNoteStatus(bool status)
        {
            // A new Image is loaded on every call; both sizes are passed as 16, so the source's
            // own dimensions are not read here.
            _noteButton.Content = status ? CreateImageFromPath("Resources/Notes/note_content.png", 16, 16) : CreateImageFromPath("Resources/Notes/note_empty.png", 16, 16);
        }

        private void NoteButtonClick(object sender, RoutedEventArgs e)
        {
            OnNoteButtonClick?.Invoke(this, e);
        }

        private static Image CreateImageFromPath(string path, double? width = null, double? height = null)
        {

            ImageSource source = LoadResource<ImageSource>(path);
            Image image = new Image() { Source = source };
            // A null width or height falls back to the loaded source's own size.
            image.Width = width ?? source.Width;
            image.Height = height ?? source.Height;
            return image;
        }

        private static T LoadResource<T>(string path)
        {
            T result = default(T);
            System.Windows.Resources.StreamResourceInfo sri = System.Windows.Application.GetResourceStream(new Uri(path, UriKind.Relative));
            // XAML resources are parsed with XamlReader and cast straight to T, and image
            // resources are decoded to a BitmapImage. Any other content type, or a null resource
            // info, returns default(T).
            if (sri?.ContentType == "application/xaml+xml")
            {
                result = (T)System.Windows.Markup.XamlReader.Load(sri.Stream);
            }
            else if (sri != null && sri.ContentType.IndexOf("image", StringComparison.Ordinal) >= 0)
            {
                System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                // OnLoad decodes the whole image during EndInit, which lets the stream be closed
                // at the end of this method.
                bi.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bi.StreamSource = sri.Stream;
                bi.EndInit();

                // A decoded image is returned only when T is ImageSource or Image; any other T
                // leaves result at default.
                if (typeof(T) == typeof(ImageSource))
                {
                    result = (T)(object)bi;
                }
                else if (typeof(T) == typeof(Image))
                {
                    result = (T)(object)(new Image() { Source = bi });
                }
            }
            sri?.Stream.Close();
            sri?.Stream.Dispose();
            return result;
        }

        protected override int VisualChildrenCount => _visualChildren.Count;

        protected override Visual GetVisualChild(int index)
        {
            return _visualChildren[index];
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The button is always placed at the element's origin at 16 by 16, whatever finalSize
            // is.
            _noteButton.Arrange(new Rect(0, 0, 16, 16));
            return finalSize;
        }
    }
}
