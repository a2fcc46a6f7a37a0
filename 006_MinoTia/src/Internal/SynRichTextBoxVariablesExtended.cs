/*
 * Adds variable support to the shared rich text editor: the extender gets an edit handler on the
 * text box, and its insert buttons join the toolbar. Saving and loading the content are delegated
 * to the extender, and values are refreshed after each load.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace MinoTia.Internal
{
    public class SynRichTextBoxVariablesExtended : SynRichTextBoxExtended
    {
        private readonly RichTextBoxExtVariables extender;

        public SynRichTextBoxVariablesExtended(RichTextBoxExtVariables variablesEx, SynRichTextBoxShared sharedData)
            : base(sharedData)
        {
            extender = variablesEx;
            extender.AddEditHandler(RTB);

            var buttons = extender.CreateInsertVariablesButtons(RTB);
            // The separator is added only when there is at least one button, so an empty set
            // leaves the toolbar unchanged.
            if (buttons.Any())
            {
                ToolBarRTB.Items.Add(new Separator());
                buttons.ForEach(b =>
                {
                    ToolBarRTB.Items.Add(b);
                });
            }
        }

        protected override byte[] WriteBytes()
        {
            return extender.WriteBytes(RTB);
        }

        protected override void ReadBytes(byte[] value)
        {
            extender.ReadBytes(RTB, value);
            extender.RefreshValues(RTB);
        }
    }
}
