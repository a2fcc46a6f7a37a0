/*
 * A menu item that rebuilds its displayed header whenever its caption, immutable name, numbering
 * scheme, number or enabled state is set. The result is the caption, or the immutable name if
 * there is no caption, followed by the number formatted by the scheme. The header getter returns
 * that built string, not the stored caption.
 */
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace MinoTia
{
    public class SynMenuItemNumbered : MenuItem
    {
        public SynMenuItemNumbered()
        {
        }

        string immutableName;
        public string ImmutableName
        {
            get
            {
                return immutableName;
            }
            set
            {
                immutableName = value;
                RefreshNumbering();
            }
        }

        public string Attachment { get; set; }

        string numberingScheme;
        public string NumberingScheme
        {
            get
            {
                return numberingScheme;
            }
            set
            {
                numberingScheme = value;
                RefreshNumbering();
            }
        }

        /// <summary>
        /// This property hides IsEnabled rather than overriding it. A refresh happens only when the
        /// value is set through a reference of this type, not through MenuItem or UIElement.
        /// </summary>
        public new bool IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
            set
            {
                base.IsEnabled = value;
                RefreshNumbering();
            }
        }

        int? numbering;
        public int? Numbering
        {
            get
            {
                return numbering;
            }
            set
            {
                numbering = value;
                RefreshNumbering();
            }
        }

        public bool IsNumbered { get; set; }

        public bool IsMandatory { get; set; }

        StringBuilder headerBuilder = new StringBuilder();
        object header;
        /// <summary>
        /// Hides MenuItem.Header: setting it stores the caption text and rebuilds the displayed
        /// header, as setting ImmutableName, NumberingScheme, IsEnabled or Numbering also does.
        /// </summary>
        public new object Header
        {
            get
            {
                return base.Header;
            }
            set
            {
                this.header = value;
                RefreshNumbering();
            }
        }

        void RefreshNumbering()
        {
            // The same builder is reused for every refresh, so it is cleared first.
            headerBuilder.Clear();
            // A set Header takes precedence over ImmutableName.
            if (header != null)
            {
                headerBuilder.Append(header);
            }
            else if (!string.IsNullOrEmpty(this.ImmutableName))
            {
                headerBuilder.Append(this.ImmutableName);
            }
            // The number is shown only when the item is enabled, the scheme is non-empty and
            // Numbering has a value. For example, ImmutableName "Frage" with scheme "({0})" and
            // Numbering 3 gives "Frage (3)", and the same item disabled gives "Frage".
            if (this.IsEnabled)
            {
                if (!string.IsNullOrEmpty(this.NumberingScheme))
                {
                    if (this.Numbering.HasValue)
                    {
                        headerBuilder
                            .Append(" ")
                            .AppendFormat(this.NumberingScheme, this.Numbering.Value);
                    }
                }
            }
            // The header is always a string, and it is empty when neither a caption nor a name is
            // set.
            base.Header = headerBuilder.ToString();
        }
    }

}
