namespace MinoTia
{
	/// <summary>
	/// Represents the various icons used by SynMessageBox.
	/// </summary>
	public enum SynMessageBoxIcons
	{
		/// <summary>Indicates no icon is shown.</summary>
		NoIcon,

		/// <summary>Indicates an application icon is shown.</summary>
		Application,

		/// <summary>Indicates an asterisk icon is shown.</summary>
		Asterisk,

		/// <summary>Indicates an error icon is shown.</summary>
		Error,

		/// <summary>Indicates a stop sign icon is shown.</summary>
		Stop,

		/// <summary>Indicates an exclamation point icon is shown.</summary>
		Exclamation,

		/// <summary>Indicates a hand icon is shown.</summary>
		Hand,

		/// <summary>Indicates an information (lowercase "i") icon is shown.</summary>
		Information,

		/// <summary>Indicates a question mark icon is shown.</summary>
		Question,

		/// <summary>Indicates a shield icon is shown.</summary>
		Shield,

		/// <summary>Indicates a warning icon is shown.</summary>
		Warning,

		/// <summary>Indicates a Windows logo icon is shown.</summary>
		WinLogo,

		/// <summary>Indicates a strong warning on a question is shown.</summary>
		QuestionStrongWarning,

		/// <summary>Indicates a question with three answers is shown.</summary>
		ThreeStates,

		/// <summary>Indicates an image embedded by the caller is shown.</summary>
		EmbeddedImage,

		/// <summary>Same as NoIcon.</summary>
		None = NoIcon,

		/// <summary>Same as Information.</summary>
		Info = Information,

		/// <summary>Same as Information.</summary>
		Infos = Information,

		/// <summary>Same as Information.</summary>
		OK = Information,

		/// <summary>Same as Warning.</summary>
		Vorsicht = Warning,

		/// <summary>Same as Error.</summary>
		DevelopmentErrorMessage = Error
	}
}
