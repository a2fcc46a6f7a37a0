#pragma warning disable 1591

namespace GarlaLio.Accounting.Documents {
    
    
    public partial class GrundsatzfragenPage : GarlaLio.Documents.FirmaBasicPage, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId - Holders.EmbeddedData.ReadInt32(115144))
            {
            case 0:
            this.OwnerPage = Holders.GrundsatzfragenPageCast2.CastToGrundsatzfragenPage(target);
            return;
            case 1:
            this.RootDockPanel = Holders.DockPanelCaster.CastToDockPanel(target);
            return;
            case 6:
            this.ContentGrid = Holders.GridCaster.CastToGrid(target);
            return;
            case 7:
            this.HeaderTextBlock = Holders.TextBlockCast.CastToTextBlock(target);
            return;
            case 8:
            this.HeaderPanel = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 9:
            this.ErstpruefungTextBox = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 10:
            this.GroupBox1 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 11:
            this.RichText2 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 12:
            this.GroupBox2 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 13:
            this.TextBlock1 = Holders.TextBlockCast.CastToTextBlock(target);
            return;
            case 14:
            this.TextBlock2 = Holders.TextBlockCast.CastToTextBlock(target);
            return;
            case 15:
            this.TextBlock3 = Holders.TextBlockCast.CastToTextBlock(target);
            return;
            case 16:
            this.CheckBox1 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 17:
            this.CheckBox2 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 18:
            this.RichText3 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 19:
            this.RichText4 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 20:
            this.CheckBox3 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 21:
            this.CheckBox4 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 22:
            this.Panel1 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 23:
            this.CheckBox5 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 24:
            this.CheckBox6 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 25:
            this.CheckBox7 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 26:
            this.CheckBox8 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 27:
            this.ErstpruefungGroup = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 28:
            this.ErstpruefungBorder = Holders.BorderCaster.CastToBorder(target);
            return;
            case 29:
            this.CheckBox9 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox9, new System.Windows.Input.MouseButtonEventHandler(this.CbNeugruendung_OnMouseDown));
            return;
            case 30:
            this.CheckBox10 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox10, new System.Windows.Input.MouseButtonEventHandler(this.CbNeugruendung_OnMouseDown));
            return;
            case 31:
            this.GroupBox4 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 32:
            this.CheckBox11 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox11, new System.Windows.Input.MouseButtonEventHandler(this.CbNeugruendung_OnMouseDown));
            return;
            case 33:
            this.CheckBox12 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox12, new System.Windows.Input.MouseButtonEventHandler(this.CbNeugruendung_OnMouseDown));
            return;
            case 34:
            this.GroupBox5 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 35:
            this.CheckBox13 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox13, new System.Windows.Input.MouseButtonEventHandler(this.CbRumpfgeschaeft_OnMouseDown));
            return;
            case 36:
            this.CheckBox14 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox14, new System.Windows.Input.MouseButtonEventHandler(this.CbRumpfgeschaeft_OnMouseDown));
            return;
            case 37:
            this.DateLabel = Holders.LabelCaster.CastToLabel(target);
            return;
            case 38:
            this.DatePicker1 = Holders.DatePickerCast.CastToDatePicker(target);
            Holders.SelectedDateChangedHook.AddSelectedDateChangedHandler(this.DatePicker1, new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.Rumpfgeschaeft_OnSelectedDateChanged));
            return;
            case 39:
            this.GroupBox6 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 40:
            this.CheckBox15 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox15, new System.Windows.Input.MouseButtonEventHandler(this.CbRumpfgeschaeft_OnMouseDown));
            return;
            case 41:
            this.CheckBox16 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.MouseDownHook.AddMouseDownHandler(this.CheckBox16, new System.Windows.Input.MouseButtonEventHandler(this.CbRumpfgeschaeft_OnMouseDown));
            return;
            case 42:
            this.DatePicker2 = Holders.DatePickerCast.CastToDatePicker(target);
            Holders.SelectedDateChangedHook.AddSelectedDateChangedHandler(this.DatePicker2, new System.EventHandler<System.Windows.Controls.SelectionChangedEventArgs>(this.Rumpfgeschaeft_OnSelectedDateChanged));
            return;
            case 43:
            this.OptionPanel = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 44:
            this.CheckBox17 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 45:
            this.CheckBox18 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 46:
            this.Grid2 = Holders.GridCaster.CastToGrid(target);
            return;
            case 47:
            this.ListBox1 = Holders.ListBoxCast.CastToListBox(target);
            return;
            case 48:
            this.ListBox2 = Holders.ListBoxCast.CastToListBox(target);
            return;
            case 49:
            this.CheckBox19 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 50:
            this.CheckBox20 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 51:
            this.Panel3 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 52:
            this.CheckBox21 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 53:
            this.CheckBox22 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 54:
            this.GroupBox7 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 55:
            this.CheckBox23 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 56:
            this.CheckBox24 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 57:
            this.CheckBox25 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 58:
            this.CheckBox26 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 59:
            this.CheckBox27 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 60:
            this.CheckBox28 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 61:
            this.CheckBox29 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 62:
            this.CheckBox30 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 63:
            this.CheckBox31 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 64:
            this.CheckBox32 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 65:
            this.CheckBox33 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 66:
            this.CheckBox34 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 67:
            this.CheckBox35 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 68:
            this.CheckBox36 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 69:
            this.GroupBox8 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 70:
            this.CheckBox37 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 71:
            this.CheckBox38 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 72:
            this.TypeSelector1 = Holders.TypeSelectorCast.ToTypeSelector(target);
            return;
            case 73:
            this.CheckBox39 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 74:
            this.CheckBox40 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 75:
            this.GroupBox9 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 76:
            this.CheckBox41 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 77:
            this.CheckBox42 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 78:
            this.Panel4 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 79:
            this.CheckBox43 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 80:
            this.CheckBox44 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 81:
            this.GroupBox10 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 82:
            this.CheckBox45 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox45, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.mitunterzeichner_ValueChanged));
            return;
            case 83:
            this.CheckBox46 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox46, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.mitunterzeichner_ValueChanged));
            return;
            case 84:
            this.GroupBox11 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 85:
            this.CheckBox47 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 86:
            this.CheckBox48 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 87:
            this.TextInput1 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput1, new System.Windows.Controls.TextChangedEventHandler(this.mitunterzeichner_TextChanged));
            return;
            case 88:
            this.TextInput2 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput2, new System.Windows.Controls.TextChangedEventHandler(this.mitunterzeichner_TextChanged));
            return;
            case 89:
            this.CheckBox49 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 90:
            this.CheckBox50 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 91:
            this.TextInput3 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput3, new System.Windows.Controls.TextChangedEventHandler(this.tbKurz_TextChanged));
            return;
            case 92:
            this.GroupBox12 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 93:
            this.CheckBox51 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 94:
            this.CheckBox52 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 95:
            this.AmountTextBox = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.AmountTextBox, new System.Windows.Controls.TextChangedEventHandler(this.tbKurz_TextChanged));
            return;
            case 96:
            this.CheckBox53 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 97:
            this.CheckBox54 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 98:
            this.CheckBox55 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 99:
            this.CheckBox56 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 100:
            this.RichText5 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 101:
            this.GroupBox13 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 102:
            this.CheckBox57 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 103:
            this.CheckBox58 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 104:
            this.GroupBox14 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 105:
            this.CheckBox59 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 106:
            this.CheckBox60 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 107:
            this.TypeSelector2 = Holders.TypeSelectorCast.ToTypeSelector(target);
            return;
            case 108:
            this.GroupBox15 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 109:
            this.CheckBox61 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 110:
            this.CheckBox62 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 111:
            this.GroupBox16 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 112:
            this.CheckBox63 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 113:
            this.CheckBox64 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 114:
            this.FootnoteStyleEditor = Holders.TextStyleEditorCasts.CastToTextStyleEditor(target);
            return;
            case 115:
            this.GroupBox17 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 116:
            this.CheckBox65 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 117:
            this.CheckBox66 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 118:
            this.CheckBox67 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 119:
            this.CheckBox68 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 120:
            this.CheckBox69 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 121:
            this.CheckBox70 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 122:
            this.TypeSelector3 = Holders.TypeSelectorCast.ToTypeSelector(target);
            return;
            case 123:
            this.CheckBox71 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 124:
            this.CheckBox72 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 125:
            this.TypeSelector4 = Holders.TypeSelectorCast.ToTypeSelector(target);
            return;
            case 126:
            this.CheckBox73 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 127:
            this.CheckBox74 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox74, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.CbFormat_OnValueChanged));
            return;
            case 128:
            this.Panel5 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 129:
            this.CheckBox75 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 130:
            this.CheckBox76 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 131:
            this.GroupBox18 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 132:
            this.CheckBox77 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 133:
            this.CheckBox78 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 134:
            this.Panel6 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 135:
            this.CheckBox79 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 136:
            this.CheckBox80 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 137:
            this.CheckBox81 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 138:
            this.CheckBox82 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 139:
            this.Panel7 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 140:
            this.CheckBox83 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 141:
            this.CheckBox84 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 142:
            this.CheckBox85 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 143:
            this.CheckBox86 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 144:
            this.CheckBox87 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 145:
            this.Panel8 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 146:
            this.CheckBox88 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 147:
            this.CheckBox89 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 148:
            this.CheckBox90 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 149:
            this.CheckBox91 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 150:
            this.RichText6 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 151:
            this.GroupBox19 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 152:
            this.CheckBox92 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 153:
            this.CheckBox93 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 154:
            this.Panel9 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 155:
            this.CheckBox94 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 156:
            this.CheckBox95 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 157:
            this.GroupBox20 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 158:
            this.CheckBox96 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox96, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 159:
            this.CheckBox97 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 160:
            this.Panel10 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 161:
            this.TextInput5 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput5, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 162:
            this.CheckBox98 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox98, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 163:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 164:
            this.GroupBox21 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 165:
            this.CheckBox99 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox99, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 166:
            this.CheckBox100 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 167:
            this.Panel11 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 168:
            this.TextInput6 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput6, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 169:
            this.CheckBox101 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox101, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 170:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 171:
            this.GroupBox22 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 172:
            this.CheckBox102 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox102, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 173:
            this.CheckBox103 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 174:
            this.Panel12 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 175:
            this.TextInput7 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput7, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 176:
            this.CheckBox104 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox104, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 177:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 178:
            this.GroupBox23 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 179:
            this.CheckBox105 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox105, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 180:
            this.CheckBox106 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 181:
            this.Panel13 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 182:
            this.TextInput8 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput8, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 183:
            this.CheckBox107 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox107, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 184:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 185:
            this.GroupBox24 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 186:
            this.CheckBox108 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox108, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 187:
            this.CheckBox109 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 188:
            this.Panel14 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 189:
            this.TextInput9 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput9, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 190:
            this.CheckBox110 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox110, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 191:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 192:
            this.GroupBox25 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 193:
            this.CheckBox111 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox111, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 194:
            this.CheckBox112 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 195:
            this.Panel15 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 196:
            this.TextInput10 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput10, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 197:
            this.CheckBox113 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox113, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 198:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 199:
            this.GroupBox26 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 200:
            this.CheckBox114 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox114, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 201:
            this.CheckBox115 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 202:
            this.Panel16 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 203:
            this.TextInput11 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput11, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 204:
            this.CheckBox116 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox116, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 205:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 206:
            this.GroupBox27 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 207:
            this.CheckBox117 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox117, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 208:
            this.CheckBox118 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 209:
            this.Panel17 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 210:
            this.TextInput12 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput12, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 211:
            this.CheckBox119 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox119, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 212:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 213:
            this.GroupBox28 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 214:
            this.CheckBox120 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox120, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 215:
            this.CheckBox121 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 216:
            this.Panel18 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 217:
            this.TextInput13 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput13, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 218:
            this.CheckBox122 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox122, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 219:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 220:
            this.GroupBox29 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 221:
            this.CheckBox123 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox123, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 222:
            this.CheckBox124 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 223:
            this.Panel19 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 224:
            this.TextInput14 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput14, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 225:
            this.CheckBox125 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox125, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 226:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 227:
            this.GroupBox30 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 228:
            this.CheckBox126 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox126, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 229:
            this.CheckBox127 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 230:
            this.Panel20 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 231:
            this.TextInput15 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput15, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 232:
            this.CheckBox128 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox128, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 233:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 234:
            this.GroupBox31 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 235:
            this.CheckBox129 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox129, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 236:
            this.CheckBox130 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 237:
            this.Panel21 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 238:
            this.TextInput16 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput16, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 239:
            this.CheckBox131 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox131, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 240:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 241:
            this.GroupBox32 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 242:
            this.CheckBox132 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox132, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 243:
            this.CheckBox133 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 244:
            this.Panel22 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 245:
            this.TextInput17 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput17, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 246:
            this.CheckBox134 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox134, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 247:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 248:
            this.GroupBox33 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 249:
            this.CheckBox135 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox135, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 250:
            this.CheckBox136 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 251:
            this.Panel23 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 252:
            this.TextInput18 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput18, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 253:
            this.CheckBox137 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox137, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 254:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 255:
            this.GroupBox34 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 256:
            this.CheckBox138 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox138, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 257:
            this.CheckBox139 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 258:
            this.Panel24 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 259:
            this.TextInput19 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput19, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 260:
            this.CheckBox140 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox140, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 261:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 262:
            this.GroupBox35 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 263:
            this.CheckBox141 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox141, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 264:
            this.CheckBox142 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 265:
            this.Panel25 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 266:
            this.TextInput20 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput20, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 267:
            this.CheckBox143 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox143, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 268:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 269:
            this.GroupBox36 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 270:
            this.CheckBox144 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox144, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 271:
            this.CheckBox145 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 272:
            this.Panel26 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 273:
            this.TextInput21 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput21, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 274:
            this.CheckBox146 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox146, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 275:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 276:
            this.GroupBox37 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 277:
            this.CheckBox147 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox147, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 278:
            this.CheckBox148 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 279:
            this.Panel27 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 280:
            this.FirstNumberTextBox = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.FirstNumberTextBox, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 281:
            this.CheckBox149 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox149, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 282:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 283:
            this.GroupBox38 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 284:
            this.CheckBox150 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox150, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 285:
            this.CheckBox151 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 286:
            this.Panel28 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 287:
            this.SecondNumberTextBox = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.SecondNumberTextBox, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 288:
            this.CheckBox152 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox152, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 289:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 290:
            this.GroupBox39 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 291:
            this.CheckBox153 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox153, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbAttachment_ValueChanged));
            return;
            case 292:
            this.CheckBox154 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 293:
            this.Panel29 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 294:
            this.TextInput24 = Holders.TextBoxCasts.CastToTextBox(target);
            Holders.TextChangedHook.AddTextChangedHandler(this.TextInput24, new System.Windows.Controls.TextChangedEventHandler(this.TbUserAttachment_OnTextChanged));
            return;
            case 295:
            this.CheckBox155 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox155, new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 296:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.CheckFileName_OnPreviewMouseDown));
            return;
            case 297:
            this.CheckBox156 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 298:
            this.CheckBox157 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 299:
            this.TypeSelector5 = Holders.TypeSelectorCast.ToTypeSelector(target);
            return;
            case 300:
            this.CheckBox158 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 301:
            this.CheckBox159 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 302:
            this.FirstOptionPanel = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 303:
            this.CheckBox160 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox160, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.CbPruefungsbericht_OnValueChanged));
            return;
            case 304:
            this.CheckBox161 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox161, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.CbPruefungsbericht_OnValueChanged));
            return;
            case 305:
            this.DetailTextBoxTwo = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 306:
            this.RichText8 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 307:
            this.DetailTextBoxThree = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 308:
            this.GroupBox40 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 309:
            this.CheckBox162 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 310:
            this.CheckBox163 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 311:
            this.Panel31 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 312:
            this.CheckBox164 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 313:
            this.CheckBox165 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 314:
            this.GroupBox41 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 315:
            this.CheckBox166 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 316:
            this.CheckBox167 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 317:
            this.Panel32 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 318:
            this.CheckBox168 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox168, new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 319:
            this.CheckBox169 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox169, new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 320:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 321:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 322:
            this.GroupBox42 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 323:
            this.CheckBox170 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 324:
            this.CheckBox171 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 325:
            this.Panel33 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 326:
            this.CheckBox172 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox172, new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 327:
            this.CheckBox173 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox173, new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 328:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 329:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 330:
            this.GroupBox43 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 331:
            this.CheckBox174 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 332:
            this.CheckBox175 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 333:
            this.GroupBox44 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 334:
            this.CheckBox176 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 335:
            this.CheckBox177 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 336:
            this.Panel34 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 337:
            this.AlternativeCheckBox = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.AlternativeCheckBox, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.CbPruefungsbericht_OnValueChanged));
            return;
            case 338:
            this.CheckBox179 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox179, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.CbPruefungsbericht_OnValueChanged));
            return;
            case 339:
            this.RichText10 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 340:
            this.RichText11 = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 341:
            this.DetailTextBoxFour = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 342:
            this.DetailTextBoxFive = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 343:
            this.GroupBox45 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 344:
            this.CheckBox180 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 345:
            this.CheckBox181 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 346:
            this.Panel35 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 347:
            this.CheckBox182 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(this.CheckBox182, new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 348:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 349:
            Holders.PreviewMouseDownHook.AddPreviewMouseDownHandler(Holders.RadioCheckBoxCastHelper.Cast(target), new System.Windows.Input.MouseButtonEventHandler(this.WatchAttachments_OnValueChanged));
            return;
            case 350:
            this.GroupBox46 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 351:
            this.CheckBox183 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 352:
            this.CheckBox184 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 353:
            this.Panel36 = Holders.StackPanelCaster.CastToStackPanel(target);
            return;
            case 354:
            this.CheckBox185 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 355:
            this.CheckBox186 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 356:
            this.CheckBox187 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 357:
            this.CheckBox188 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 358:
            this.CheckBox189 = Holders.RadioCheckBoxCastHelper.Cast(target);
            Holders.ValueChangedHook.AddValueChangedHandler(this.CheckBox189, new System.Windows.RoutedPropertyChangedEventHandler<bool>(this.cbHGrGJa_ValueChanged));
            return;
            case 359:
            this.CheckBox190 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 360:
            this.DetailTextBoxSix = Holders.RichTextBoxExplicitCast.CastToRichTextBox(target);
            return;
            case 361:
            this.GroupBox47 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 362:
            this.CheckBox191 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 363:
            this.CheckBox192 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 364:
            this.CheckBox193 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 365:
            this.CheckBox194 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 366:
            this.GroupBox48 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 367:
            this.CheckBox195 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 368:
            this.CheckBox196 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 369:
            this.ComboBox1 = Holders.ComboBoxCastHelper.CastToComboBox(target);
            return;
            case 370:
            this.GroupBox49 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 371:
            this.CheckBox197 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 372:
            this.CheckBox198 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 373:
            this.HeadingStyleEditor = Holders.TextStyleEditorCasts.CastToTextStyleEditor(target);
            return;
            case 374:
            this.GroupBox50 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 375:
            this.CheckBox199 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 376:
            this.CheckBox200 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 377:
            this.SubheadingStyleEditor = Holders.TextStyleEditorCasts.CastToTextStyleEditor(target);
            return;
            case 378:
            this.GroupBox51 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 379:
            this.CheckBox201 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 380:
            this.CheckBox202 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 381:
            this.ParagraphStyleEditor = Holders.TextStyleEditorCasts.CastToTextStyleEditor(target);
            return;
            case 382:
            this.GroupBox52 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 383:
            this.CheckBox203 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 384:
            this.CheckBox204 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 385:
            this.QuoteStyleEditor = Holders.TextStyleEditorCasts.CastToTextStyleEditor(target);
            return;
            case 386:
            this.GroupBox53 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 387:
            this.CheckBox205 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 388:
            this.CheckBox206 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 389:
            this.ComboBox2 = Holders.ComboBoxCastHelper.CastToComboBox(target);
            return;
            case 390:
            this.CheckBox207 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 391:
            this.CheckBox208 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 392:
            this.GroupBox54 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 393:
            this.CheckBox209 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 394:
            this.CheckBox210 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 395:
            this.MarginEditor = Holders.PrintMarginEditorCast2.CastToPrintMarginEditor(target);
            return;
            case 396:
            this.GroupBox55 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 397:
            this.CheckBox211 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 398:
            this.CheckBox212 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 399:
            this.PageNumberStartPositionEditor = Holders.PagenumberPositionEditorCastHelper.Cast(target);
            return;
            case 400:
            this.GroupBox56 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 401:
            this.CheckBox213 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 402:
            this.CheckBox214 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 403:
            this.GroupBox57 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 404:
            this.CheckBox215 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 405:
            this.CheckBox216 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 406:
            this.GroupBox58 = Holders.SynGroupBoxCasts.CastToSynGroupBox(target);
            return;
            case 407:
            this.CheckBox217 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 408:
            this.CheckBox218 = Holders.RadioCheckBoxCastHelper.Cast(target);
            return;
            case 409:
            this.PageNumberEndPositionEditor = Holders.PagenumberPositionEditorCastHelper.Cast(target);
            return;
            case 410:
            this.DocumentSignature = Holders.DocumentSignatureCastHelper.Cast(target);
            return;
            default:
            this.initialized = Holders.EmbeddedData.ReadInt32(115148) != 0;
            return;
            }
        }
    }
}

#pragma warning restore 1591
