/*
 * Shows a modal or modeless WPF message box and returns which button closed it, from any thread.
 * Each public Show or ShowTimed overload fills in defaults and calls ShowEx. ShowEx packs the
 * arguments into a SynMessageBoxInfo and runs Create and Display on the application dispatcher,
 * waiting if called from another thread. Create builds the window: text, owner, icon, buttons and
 * default focus. Display plays a sound, starts an optional auto-close timer and shows the window.
 * A click, the Escape key or CloseWithResult records the result, and Display then returns it,
 * falling back to the escape button when none was recorded.
 */
namespace MinoTia
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.IO;

	public partial class SynMessageBox : Window
	{
		#region Fields and Properties

		private const string OptionCheckDefaultMessage = "Don't show this message again";

		/// <summary>
		/// Optional custom sounds shared by every box; when one is null, PlaySound falls back to a
		/// system sound.
		/// </summary>
		public static UnmanagedMemoryStream InformationSound { get; set; }
		public static UnmanagedMemoryStream QuestionSound { get; set; }
		public static UnmanagedMemoryStream WarningSound { get; set; }
		public static UnmanagedMemoryStream ErrorSound { get; set; }

		public static System.Windows.Media.ImageSource WindowIcon { get; set; }

		private readonly SynMessageBoxInfo info;

		/// <summary>
		/// Null until CloseWithResult runs; Display reads it after the window closes to tell a
		/// button choice from a plain close.
		/// </summary>
		private SynMessageBoxResult? result;

		/// <summary>
		/// Saved in Display and put back in CloseWithResult, so the arrow cursor forced while the
		/// box is open does not remain afterwards.
		/// </summary>
		private Cursor oldGlobalCursor;

		public string Text
		{
			get { return this.message.Text; }
			set { this.message.Text = value; }
		}

		public IEnumerable<Inline> TextInlines
		{
			get { return this.message.Inlines; }
			// Replaces all content, including anything set through Text.
			set
			{
				this.message.Inlines.Clear();
				this.message.Inlines.AddRange(value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Any exception from parsing the URI or creating the bitmap is swallowed and turns into
		/// null.
		/// </summary>
		public static System.Windows.Media.ImageSource GetImageSource(string iconPackUri)
		{
			try
			{
				return new System.Windows.Media.Imaging.BitmapImage(new Uri(iconPackUri));
			}
			catch
			{
				return null;
			}
		}

		public static SynMessageBoxResult Show(string text)
		{
			return SynMessageBox.Show(null, text, string.Empty, null, SynMessageBoxIcons.None, null);
		}

		public static SynMessageBoxResult Show(string text, string title)
		{
			return SynMessageBox.Show(null, text, title, null, SynMessageBoxIcons.None, null);
		}

		public static SynMessageBoxResult Show(string text, string title, IEnumerable<SynMessageBoxButton> buttons)
		{
			return SynMessageBox.Show(null, text, title, buttons, SynMessageBoxIcons.None, null);
		}

		public static SynMessageBoxResult Show(string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
		{
			return SynMessageBox.Show(null, text, title, buttons, icon, null);
		}

		/// <summary>
		/// The WPF button sets shown as the matching SynMessageBox buttons.
		/// </summary>
		public static SynMessageBoxResult Show(string text, string title, MessageBoxButton buttons, SynMessageBoxIcons icon)
		{
			IEnumerable<SynMessageBoxButton> synButtons;
			switch (buttons)
			{
				case MessageBoxButton.OKCancel: synButtons = SynMessageBoxButtons.OKCancel; break;
				case MessageBoxButton.YesNo: synButtons = SynMessageBoxButtons.YesNo; break;
				case MessageBoxButton.YesNoCancel: synButtons = SynMessageBoxButtons.YesNoCancel; break;
				default: synButtons = SynMessageBoxButtons.OK; break;
			}
			return SynMessageBox.Show(null, text, title, synButtons, icon, null);
		}

		public static SynMessageBoxResult Show(string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon, SynMessageBoxResult defaultResult)
		{
			return SynMessageBox.Show(null, text, title, buttons, icon, defaultResult);
		}

		/// <summary>
		/// The text in three parts: the part before the list of changed items, the list, and the part after it.
		/// </summary>
		public static SynMessageBoxResult Show(string textBefore, string changes, string textAfter, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
		{
			return SynMessageBox.Show(null, string.Concat(textBefore, changes, textAfter), title, buttons, icon, null);
		}

		public static SynMessageBoxResult Show(Window owner, string text, string title)
		{
			return SynMessageBox.Show(owner, text, title, null, SynMessageBoxIcons.None, null);
		}

		public static SynMessageBoxResult Show(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons)
		{
			return SynMessageBox.Show(owner, text, title, buttons, SynMessageBoxIcons.None, null);
		}

		public static SynMessageBoxResult Show(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon)
		{
			return SynMessageBox.Show(owner, text, title, buttons, icon, null);
		}

		private static SynMessageBoxResult Show(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon, SynMessageBoxResult? defaultResult)
		{
			return ShowEx(owner, text, null, title, buttons, icon, defaultResult);
		}

		public static void ShowTimed(Window owner, string text, string title, SynMessageBoxIcons icon, int autoCloseMillisecondsInterval)
		{
			ShowEx(owner, text, null, title, null, icon, null, autoCloseMillisecondsInterval, true);
		}

		public static SynMessageBoxResult ShowTimed(Window owner, string text, string title, IEnumerable<SynMessageBoxButton> buttons, SynMessageBoxIcons icon, SynMessageBoxResult? defaultResult, int autoCloseMillisecondsInterval)
		{
			return ShowEx(owner, text, null, title, buttons, icon, defaultResult, autoCloseMillisecondsInterval, true);
		}

		internal static SynMessageBoxResult ShowEx(
			Window owner,
			string text,
			Action<SynMessageBox> populateAction,
			string title,
			IEnumerable<SynMessageBoxButton> buttons,
			SynMessageBoxIcons icon,
			SynMessageBoxResult? defaultResult)
		{
			// Without an interval no timer is started, and waitForWindowClose true makes the call
			// block until the window closes.
			return ShowEx(owner, text, populateAction, title, buttons, icon, defaultResult, null, true);
		}

		internal static SynMessageBoxResult ShowEx(
			Window owner,
			string text,
			Action<SynMessageBox> populateAction,
			string title,
			IEnumerable<SynMessageBoxButton> buttons,
			SynMessageBoxIcons icon,
			SynMessageBoxResult? defaultResult,
			int? autoCloseInterval,
			bool waitForWindowClose)
		{
			SynMessageBoxResult result;
			// Taken from Application.Current, so an application object must exist before any box
			// is shown.
			System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;

			var info = new SynMessageBoxInfo
			{
				Owner = owner,
				Title = title,
				Text = text,
				TextSetter = populateAction,
				Icon = icon,
				Buttons = buttons,
				DefaultResult = defaultResult,
				AutoCloseAfterInterval = autoCloseInterval,
				WaitForWindowClose = waitForWindowClose,
			};

			var funcShow = new Func<SynMessageBoxInfo, SynMessageBoxResult>(_info => SynMessageBox.Create(_info).Display());

			// The window must be created on the UI thread; from another thread Dispatcher.Invoke
			// runs funcShow there synchronously and hands back its boxed result.
			if (System.Windows.Threading.Dispatcher.CurrentDispatcher == dispatcher)
			{
				result = funcShow(info);
			}
			else
			{
				result = (SynMessageBoxResult)(dispatcher.Invoke(funcShow, System.Windows.Threading.DispatcherPriority.Normal, new object[] { info }));
			}
			return result;
		}

		private SynMessageBox(SynMessageBoxInfo info)
		{
			this.InitializeComponent();

			this.info = info;

			this.Initialize();
		}

		protected override void OnSourceInitialized(EventArgs i_e)
		{
			base.OnSourceInitialized(i_e);
			WpfExtensions.RemoveIcon(this);
		}

		private static SynMessageBox Create(SynMessageBoxInfo info)
		{
			return new SynMessageBox(info);
		}

		private void Initialize()
        {
            this.Title = info.Title;
            // Text is applied first so that a TextSetter can override or extend it, for example by
            // setting TextInlines.
            if (info.Text != null)
            {
				this.Text = info.Text;
            }
            if (info.TextSetter != null)
            {
                info.TextSetter(this);
            }

			if (WindowIcon != null)
			{
				this.Icon = WindowIcon;
			}

			// A given owner is used only while visible; otherwise the application's active window
			// becomes the owner, unless that is this box itself.
			if (info.Owner != null && info.Owner.IsVisible)
			{
				this.Owner = info.Owner;
			}
			else if (Application.Current != null && WpfExtensions.GetActiveWindow(Application.Current) != null)
			{
				var parent = WpfExtensions.GetActiveWindow(Application.Current);
				if (parent != this)
				{
					this.Owner = parent;
				}
			}

			// Inheriting Topmost keeps the box from opening behind an always-on-top owner.
			if (this.Owner != null && this.Owner.Topmost)
			{
				this.Topmost = true;
			}

			this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

			// SetIconImage must run before ShowHideWarningHeader, which checks the image source it
			// sets.
			this.SetIconImage(info.Icon);
			this.ShowHideWarningHeader();
			this.CreateButtons(info.Buttons);

			if (info.DefaultResult != null)
			{
				// The default result must match the Result of some created button; otherwise First
				// throws and the box is never shown.
				UIElement[] items = new UIElement[buttonsPanel.Children.Count];
				buttonsPanel.Children.CopyTo(items, 0);
				var button =
					items.Where(c => c is Button)
						.Select(c => new KeyValuePair<SynMessageBoxButton, Button>((SynMessageBoxButton)((c as Button).Tag), (c as Button)))
						.Where(b => b.Key.Result == info.DefaultResult.Value)
						.First().Value;
				button.Focus();
			}

			if (info.UseOptionCheck)
			{
				SetOptionCheck(info.OptionCheckValue, info.OptionCheckText);
			}
        }

        private void CreateButtons(IEnumerable<SynMessageBoxButton> buttons)
        {
			// Null or empty buttons fall back to a single OK set, so the panel is never empty and
			// GetEscapeButton can find a button.
			if (buttons == null || !buttons.Any())
			{
				buttons = SynMessageBoxButtons.OK;
			}
			foreach (var i in buttons)
            {
                var BtnCRound = new System.Windows.Controls.Button()
                {
                    MinWidth = 80,
                    Height = 32,
                    Margin = new Thickness(5, 5, 5, 5),
                    Padding = new Thickness(1.0),
                    Content = new Label
                    {
                        Margin = new Thickness(2, 2, 1, 2),
                        Padding = new Thickness(2),
                        VerticalContentAlignment = VerticalAlignment.Top,
                        HorizontalContentAlignment = HorizontalAlignment.Center,
                        Content = i.Caption,
						FontSize = SystemFonts.MessageFontSize,
						FontWeight = i.Strong ? FontWeights.Bold : FontWeights.Regular
                    },
                    IsDefault = i.Default == true,
                    IsCancel = i.Default == false,
                    Visibility = i.Visible ? Visibility.Visible : Visibility.Hidden
                };
                var index = buttonsPanel.Children.Add(BtnCRound);
                BtnCRound.Click += this.onButtonClick;
                // onButtonClick, GetEscapeButton and GetTextToCopy read this Tag back to map a WPF
                // button to its definition.
                BtnCRound.Tag = i; // For detection later
            }
        }

		private SynMessageBoxResult Display()
		{
			this.oldGlobalCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Arrow;

			this.PlaySound();

			if (this.info.AutoCloseAfterInterval != null)
			{
				// Timed boxes are kept narrow.
				MaxWidth = 450;

				var timer = new System.Windows.Threading.DispatcherTimer()
					{
						Interval = TimeSpan.FromMilliseconds(info.AutoCloseAfterInterval.Value),
					};
				// When the timer fires it stops itself and closes the window without a result, so
				// Display falls back to the escape button's result.
				timer.Tick += (s, e) =>
					{
						timer.Stop();
						this.Close();
					};
				// Stops the timer when the window closes first, so Tick cannot call Close on a
				// closed window.
				this.Closed += (s, e) => timer.Stop();

				// Only when the caller passed null, not an empty list; CreateButtons has still
				// added an OK button.
				if (info.Buttons == null)
				{
					if (gridLayout.RowDefinitions.Count > 0)
					{
						gridLayout.RowDefinitions.Last().Height = new GridLength(0);
					}
				}

				timer.Start();
			}

			if (this.info.WaitForWindowClose)
			{
				var result = base.ShowDialog(); // wait for button click
			}
			else
			{
				// Show returns at once, so the code below runs while the window is still open;
				// result is then usually null and the escape button's result is returned.
				this.Show();
			}

			// Copies the checkbox state back into info after the window closes.
			this.info.OptionCheckValue = this.optionCheck.IsChecked;

			if (this.result == null)
			{
				// in case user closed the window using task bar or
				// system menu close command - which is like pressing
				// escape key.
				this.result = this.GetEscapeButton().Result;
			}

			return this.result.Value;
		}

		private SynMessageBoxButton GetEscapeButton()
		{
			UIElement[] source = new UIElement[buttonsPanel.Children.Count];
			buttonsPanel.Children.CopyTo(source, 0);

			// Selects lazily, so each FirstOrDefault below walks the panel's buttons again in the
			// order they were created.
			var synMessageBoxButton = source.Where(c => c is Button).Select(uiElement => (SynMessageBoxButton)((Button)uiElement).Tag);

			// First priority is the cancel button
			var button = synMessageBoxButton.FirstOrDefault(i_button => i_button.Default == false) ??

				// Second priority is a button that is neither default nor cancel
				synMessageBoxButton.FirstOrDefault(i_button => i_button.Default == null);

			// Last comes the default button
			if (button == null)
			{
				button = synMessageBoxButton.FirstOrDefault(i_button => i_button.Default == true);
			}

			// Null only if the panel holds no buttons, which CreateButtons prevents.
			return button;
		}

		protected override void OnKeyDown(System.Windows.Input.KeyEventArgs i_e)
		{
			if (!i_e.Handled)
			{
				// Escape with no modifier closes with the same result that closing through the
				// title bar gives.
				if (Keyboard.Modifiers == ModifierKeys.None && i_e.Key == Key.Escape)
				{
					this.CloseWithResult(GetEscapeButton().Result);
					i_e.Handled = true;
				}

				// Ctrl+C copies the title, text and button captions to the clipboard.
				if (Keyboard.Modifiers == ModifierKeys.Control)
				{
					if (i_e.Key == Key.C)
					{
						Clipboard.SetText(GetTextToCopy());
						i_e.Handled = true;
					}
				}
			}
			base.OnKeyDown(i_e);
		}

		private string GetTextToCopy()
		{
			var sb = new StringBuilder();
			sb.AppendLine("---------------------------");
			sb.AppendLine(this.Title);
			sb.AppendLine("---------------------------");
			sb.AppendLine(this.Text);
			sb.AppendLine("---------------------------");
			foreach (Button button in buttonsPanel.Children)
			{
				var btn = (SynMessageBoxButton)button.Tag;

				if (btn.Visible)
				{
					switch (btn.Result)
					{
						case SynMessageBoxResult.None:
						default:
							// Underscores, the WPF access-key markers, are dropped: a caption
							// "_Yes" is written as "[Yes]   ".
							sb.AppendFormat("[{0}]   ", btn.Caption.Replace("_", string.Empty));
							break;
					}
				}
			}
			sb.AppendLine();
			sb.AppendLine("---------------------------");

			return sb.ToString();
		}

		private void SetOptionCheck(bool? value, string text)
		{
			this.optionCheck.IsChecked = value;
			this.optionCheck.Visibility = Visibility.Visible;
			// With no text given, the default "Don't show this message again" caption is used.
			this.optionText.Content = text ?? OptionCheckDefaultMessage;
		}

		public void CloseWithResult(SynMessageBoxResult result)
		{
			// Set before Close so Display, which resumes after ShowDialog returns, sees this
			// result instead of falling back to the escape button.
			this.result = result;

			Mouse.OverrideCursor = this.oldGlobalCursor;

			this.Close();

			// Focus goes back to the owner after the box closes.
			if (this.Owner != null)
			{
				this.Owner.Focus();
			}
		}

		private void onButtonClick(object i_sender, RoutedEventArgs i_e)
		{
			var button = (SynMessageBoxButton)(((Button)i_sender).Tag);

			// A button with a Callback runs it and leaves the window open; only buttons without
			// one close the box with their Result.
			if (button.Callback != null)
			{
				button.Callback();
			}
			else
			{
				this.CloseWithResult(button.Result);
			}
		}

		private void PlaySound()
		{


			System.Media.SystemSound sound = null;
			// Each icon group first tries its custom stream; the system sound is chosen only when
			// that stream is null, and icons matched by no branch stay silent.
			if ((this.info.Icon == SynMessageBoxIcons.Asterisk) || (this.info.Icon == SynMessageBoxIcons.Information))
			{
				if (InformationSound != null) { PlayWav(InformationSound); }
				else
				{
					sound = System.Media.SystemSounds.Asterisk;
				}
			}

			if ((this.info.Icon == SynMessageBoxIcons.Error) || (this.info.Icon == SynMessageBoxIcons.Stop))
			{
				if (ErrorSound != null) { PlayWav(ErrorSound); }
				else
				{
					sound = System.Media.SystemSounds.Hand;
				}
			}

			if ((this.info.Icon == SynMessageBoxIcons.Exclamation) || (this.info.Icon == SynMessageBoxIcons.Warning))
			{
				if (WarningSound != null) { PlayWav(WarningSound); }
				else
				{
					sound = System.Media.SystemSounds.Exclamation;
				}
			}

			if (this.info.Icon == SynMessageBoxIcons.Question)
			{
				if (QuestionSound != null) { PlayWav(QuestionSound); }
				else
				{
					sound = System.Media.SystemSounds.Asterisk;
				}
			}

			// These icons always use the system beep and have no custom stream.
			if ((this.info.Icon == SynMessageBoxIcons.None) ||
				 (this.info.Icon == SynMessageBoxIcons.QuestionStrongWarning) ||
				 (this.info.Icon == SynMessageBoxIcons.ThreeStates))
			{
				sound = System.Media.SystemSounds.Beep;
			}

			if (sound != null)
			{
				sound.Play();
			}
		}


		private void PlayWav(System.IO.UnmanagedMemoryStream sound)
		{
			if (sound != null)
			{
				// The streams are static and shared, so each play starts by rewinding to the
				// beginning.
				long currentPosition = sound.Seek(0, SeekOrigin.Begin);
				var player = new System.Media.SoundPlayer(sound);
				player.Play();
				long endposposition = sound.Seek(0, SeekOrigin.End);
			}
		}

		private void SetIconImage(SynMessageBoxIcons icon)
		{
			if (icon == SynMessageBoxIcons.None)
			{
				image.Visibility = Visibility.Collapsed;
			}
			else
			{
				image.Visibility = Visibility.Visible;
				image.Source = SynMessageBoxIconsFactory.CreateImageSource(icon);
			}
		}

		private void ShowHideWarningHeader()
		{
			// Only shows the header and never hides it: it needs an image source and the Error or
			// QuestionStrongWarning icon, so None, with no image, never shows it.
			if (this.image != null)
			{
				if (this.image.Source != null)
				{
					if ((this.info.Icon == SynMessageBoxIcons.Error) ||
						(this.info.Icon == SynMessageBoxIcons.QuestionStrongWarning))
					{
						this.headerwarning.Visibility = Visibility.Visible;
					}
				}
			}
		}

		#endregion
	}
}
