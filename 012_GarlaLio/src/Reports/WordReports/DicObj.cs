/*
 * Holds one text item for a Word report: its document, text, built-in style, character format and
 * a visibility flag. The constructor calls Reset to set the defaults, and Copy passes the values
 * on to another instance.
 */
using Syncfusion.DocIO.DLS;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.WordReports
{
    public class DicObj
    {
        public DicObj()
        {
            Reset();
        }
        private WpDocument _wpDocument;
        public WpDocument WpDocument { get => _wpDocument; set => _wpDocument = value; }

        private string _text = string.Empty;
        public string Text { get => _text; set => _text = value; }

        private BuiltinStyle _style;
        public BuiltinStyle Style { get => _style; set => _style = value; }

        private WCharacterFormat _format;
        public WCharacterFormat Format { get => _format; set => _format = value; }

        /// <summary>
        /// Writes this instance's document, text, format and style into the target. The target's
        /// IsVisible is left as it was.
        /// </summary>
        public void Copy(DicObj obj)
        {
            obj._wpDocument = this._wpDocument;
            obj._text = this._text;
            obj._format = this._format;
            obj._style = this._style;
        }

        private bool _isVisible;
        public bool IsVisible { get => _isVisible; set => _isVisible = value; }

        /// <summary>
        /// Run by the constructor, so a new instance starts with no document or format, empty text,
        /// the Normal style and hidden.
        /// </summary>
        public void Reset()
        {
            _wpDocument = null;
            _text = string.Empty;
            _format = null;
            _style = BuiltinStyle.Normal;
            _isVisible = false;
        }
    }
}
