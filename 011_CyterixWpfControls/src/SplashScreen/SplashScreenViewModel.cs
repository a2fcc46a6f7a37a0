/*
 * Holds the values the splash window binds to: progress against a maximum, an indeterminate flag,
 * a status message and a version string. Each setter goes through SetProperty.
 */
using System.Reflection;
using Cyterix.Wpf.Mvvm;

namespace Cyterix.Wpf.Controls.SplashScreen
{
	public class SplashScreenViewModel : BindableBase
	{
		private double _Progress;
		public double Progress
		{
			get { return _Progress; }
			set { SetProperty(ref _Progress, value); }
		}

		private double _MaxProgress;
		public double MaxProgress
		{
			get { return _MaxProgress; }
			set { SetProperty(ref _MaxProgress, value); }
		}

		private bool _IsIndeterminate;
		public bool IsIndeterminate
		{
			get { return _IsIndeterminate; }
			set { SetProperty(ref _IsIndeterminate, value); }
		}

		private string _Message;
		public string Message
		{
			get { return _Message; }
			set { SetProperty(ref _Message, value); }
		}

		private string _AppVersion;
		public string AppVersion
		{
			get
			{
				if (_AppVersion == null)
					return Assembly.GetExecutingAssembly().GetName().Version.ToString();
				return _AppVersion;
			}
			set
			{
				SetProperty(ref _AppVersion, value);
			}
		}

	}
}
