// Stand-in for the phone's composers and alerts (Prime31.EtceteraAndroid), not the real plug-in: it prints what the phone would show.
using System;
using Headless;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		// The buttons of the alert showing, null when none.
		static string[] alertButtons;

		static EtceteraAndroid()
		{
			Engine.Resetting += () => alertButtons = null;
		}

		public static bool isSMSComposerAvailable() => true;

		public static void showSMSComposer(string body) => Engine.Print("sms " + body);

		public static void showEmailComposer(string toAddress, string subject, string body, bool isHTML)
		{
			Engine.Print("email " + toAddress + " | " + subject + " | " + body);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			alertButtons = new[] { positiveButton, negativeButton };
			Engine.Print("alert " + title + " | " + message + " | " + positiveButton + ", " + negativeButton);
		}

		/// <summary>The host presses a button of the alert showing; the game hears it at once.</summary>
		public static void PressAlertButton(string button)
		{
			if (alertButtons == null || Array.IndexOf(alertButtons, button) < 0)
			{
				Engine.Print("no alert button " + button);
				return;
			}
			alertButtons = null;
			EtceteraAndroidManager.RaiseAlertButton(button);
		}
	}

	public static class EtceteraAndroidManager
	{
		/// <summary>The text of the pressed alert button.</summary>
		public static event Action<string> alertButtonClickedEvent;

		static EtceteraAndroidManager()
		{
			Engine.Resetting += () => alertButtonClickedEvent = null;
		}

		internal static void RaiseAlertButton(string button) => alertButtonClickedEvent?.Invoke(button);
	}
}
