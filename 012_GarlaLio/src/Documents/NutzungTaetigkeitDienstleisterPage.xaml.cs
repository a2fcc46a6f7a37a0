using System;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents
{
	public class NutzungTaetigkeitDienstleisterPage : WpBasicPage, System.Windows.Markup.IComponentConnector
	{
		internal DockPanel MainDockPanel;

		internal Grid ContentGrid;

		internal TextBlock HeaderTextBlock;

		internal RichTextBox NotesRichTextBox;

		internal SynGroupBox ActivityGroupBox;

		internal TextBlock ActivityLabel;

		internal TextBlock ServiceLabel;

		internal TextBlock ResultLabel;

		internal SynRadioCheckBox ActivityOptionOne;

		internal SynRadioCheckBox ActivityOptionTwo;

		internal DummyErgebnis FallbackResultPanel;

		internal SynGroupBox ServiceGroupBox;

		internal SynRadioCheckBox ServiceOptionOne;

		internal SynRadioCheckBox ServiceOptionTwo;

		internal SynRichTextBox ResultRichTextBox;

		internal UsedHoursInput HoursInput;

		internal Helpers.WpDocumentSignature.WpDocumentSignature Signature;

		private bool _contentLoaded;

		public NutzungTaetigkeitDienstleisterPage()
		{
			InitializeComponent();
			Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), Holders.EmbeddedData.ReadInt32(62984) != 0);
		}

		public override void InitPage()
		{
			base.InitPage();
			System.Collections.Generic.IEnumerator<SynRadioCheckBox> enumerator = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					SynRadioCheckBox current = enumerator.Current;
					current.ValueChanged += Cb_ValueChanged;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			UpdateVisibility();
		}

		private void Cb_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<bool> e)
		{
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			if (Holders.RadioCheckBoxScan.AnyChecked(this))
			{
				ServiceGroupBox.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(62948);
				FallbackResultPanel.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(62952);
			}
			else
			{
				ServiceGroupBox.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(62956);
				FallbackResultPanel.Visibility = (Visibility)Holders.EmbeddedData.ReadInt32(62960);
			}
			Holders.SignatureFinishSetter.SetCanBeFinished(Signature, Holders.PageFinishCheck.CheckCanBeFinished(this));
		}

		public override bool CheckCanBeFinished()
		{
			Holders.OpenTaskClearer.ClearOpenTasks(Signature);
			if (!Holders.RadioCheckBoxScan.AnyChecked(this))
			{
				Holders.OpenTaskAdder.AddOpenTask(Signature, Holders.NotSelectedMessage.GetText());
			}
			if (Holders.CheckStateReader.IsChecked(ActivityOptionTwo) && Holders.ProgramContext.GetCurrentContext().CurrentJahresabschluss == null)
			{
				Holders.OpenTaskAdder.AddOpenTask(Signature, Holders.StringPool.ReadPackedString(277842));
			}
			if (ServiceGroupBox.Visibility == System.Windows.Visibility.Visible)
			{
				if (!Holders.CheckStateReader.IsChecked(ServiceOptionOne) && !Holders.CheckStateReader.IsChecked(ServiceOptionTwo))
				{
					Holders.OpenTaskAdder.AddOpenTask(Signature, Holders.SelectExactlyOneMessage.GetText());
				}
				if (Holders.CheckStateReader.IsChecked(ServiceOptionTwo) && Holders.RichTextEmptyCheck.IsEmpty(ResultRichTextBox))
				{
					Holders.OpenTaskAdder.AddOpenTask(Signature, Holders.StringPool.ReadPackedString(171093));
				}
			}
			return Holders.OpenTasksCheck.HasNoOpenTasks(this, Signature, Holders.EmbeddedData.ReadInt32(62964) != 0);
		}

		private void ResultStatement_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			Holders.PageFinishCheck.CheckCanBeFinished(this);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri(Holders.StringPool.ReadPackedString(277955), System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
		internal System.Delegate CreateDelegate(System.Type delegateType, string handler)
		{
			return System.Delegate.CreateDelegate(delegateType, this, handler);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
		[System.Diagnostics.DebuggerNonUserCode]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				MainDockPanel = (DockPanel)target;
				break;
			case 2:
				ContentGrid = (Grid)target;
				break;
			case 3:
				HeaderTextBlock = (TextBlock)target;
				break;
			case 4:
				NotesRichTextBox = (RichTextBox)target;
				break;
			case 5:
				ActivityGroupBox = (SynGroupBox)target;
				break;
			case 6:
				ActivityLabel = (TextBlock)target;
				break;
			case 7:
				ServiceLabel = (TextBlock)target;
				break;
			case 8:
				ResultLabel = (TextBlock)target;
				break;
			case 9:
				ActivityOptionOne = (SynRadioCheckBox)target;
				break;
			case 10:
				ActivityOptionTwo = (SynRadioCheckBox)target;
				break;
			case 11:
				FallbackResultPanel = (DummyErgebnis)target;
				break;
			case 12:
				ServiceGroupBox = (SynGroupBox)target;
				break;
			case 13:
				ServiceOptionOne = (SynRadioCheckBox)target;
				break;
			case 14:
				ServiceOptionTwo = (SynRadioCheckBox)target;
				break;
			case 15:
				ResultRichTextBox = (SynRichTextBox)target;
				ResultRichTextBox.KeyUp += ResultStatement_KeyUp;
				break;
			case 16:
				HoursInput = (UsedHoursInput)target;
				break;
			case 17:
				Signature = (Helpers.WpDocumentSignature.WpDocumentSignature)target;
				break;
			default:
				_contentLoaded = true;
				break;
			}
		}
	}
}
