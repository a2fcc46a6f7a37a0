/*
 * Declares the application's routed WPF commands as static properties. Each command is built once,
 * when the class is first used, with WpCommands as its owner type. Menu items, buttons and key
 * bindings refer to these shared instances. CommandBinding handlers on elements higher in the
 * visual tree decide what each command runs and whether it is enabled, so the class itself holds
 * no logic or state. None of the commands gets a keyboard gesture here.
 */
using System.Windows;
using System.Windows.Input;

namespace GarlaLio.Commands
{
/// <summary>
/// Holds only static members, so an instance of this class carries nothing that callers could use.
/// </summary>
public class WpCommands
{
	#region global commands
	/// <summary>
	/// The first constructor argument is the Text that a bound menu item shows when it sets no
	/// header of its own, and the second is the command's Name. The private setter stops code
	/// outside the class from replacing an instance that bindings already hold.
	/// </summary>
	public static RoutedUICommand BackupDatabase { get; private set; } =
		new RoutedUICommand("Back-up...", "Back-up...", typeof(WpCommands));
	#endregion

	#region Document commands
	public static RoutedUICommand OpenWpPage { get; private set; } =
		new RoutedUICommand("Musterablage öffnen", "Musterablage öffnen", typeof(WpCommands));

	public static RoutedUICommand OpenWpDocument { get; private set; } =
		new RoutedUICommand("Dokument öffnen", "Dokument öffnen", typeof(WpCommands));

	/// <summary>
	/// The Text shown for this command is the string given here, whatever the property is called.
	/// </summary>
	public static RoutedUICommand CloseWpDocument { get; private set; } =
		new RoutedUICommand("Schreibtag zum Merken", "Schreibtag zum Merken", typeof(WpCommands));

	public static RoutedUICommand CloseAllWpDocumentsButThis { get; private set; } =
		new RoutedUICommand("Alle Dokumente - außer hier, schließen", "Alle Dokumente - außer hier, schließen", typeof(WpCommands));

	public static RoutedUICommand CloseAllWpDocuments { get; private set; } =
		new RoutedUICommand("Alle Dokumente schließen", "Alle Dokumente schließen", typeof(WpCommands));

	public static RoutedUICommand PrintWpDocument { get; private set; } =
		new RoutedUICommand("Dokument drucken", "Dokument drucken", typeof(WpCommands));

	public static RoutedUICommand CloseProgramm { get; private set; } =
			new RoutedUICommand("Programmende", "Programmende", typeof(WpCommands));

	#endregion

	#region Prüfungsstrategieclient related
	public static RoutedUICommand CreateMandant { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient anlegen", "Prüfungsstrategieclient anlegen", typeof(WpCommands));
	public static RoutedUICommand RemoveMandant { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient absetzen", "Prüfungsstrategieclient absetzen", typeof(WpCommands));
	public static RoutedUICommand OpenMandant { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient öffnen", "Prüfungsstrategieclient öffnen", typeof(WpCommands));
	public static RoutedUICommand CloseMandant { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient schließen", "Prüfungsstrategieclient schließen", typeof(WpCommands));
	public static RoutedUICommand SaveMandantAsPdf { get; private set; } =
		new RoutedUICommand("Dateien des Prüfungsstrategieclients dokumentieren...", "Dateien des Prüfungsstrategieclients dokumentieren...", typeof(WpCommands));
	public static RoutedUICommand SaveMandantAndAttachmentsAsPdf { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient und Unterlagen exportieren...", "Prüfungsstrategieclient und Unterlagen exportieren...", typeof(WpCommands));
	public static RoutedUICommand SaveMandantAsLocalDB { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient auf Server (er-Netz) sichern", "Prüfungsstrategieclient auf Server (er-Netz) sichern", typeof(WpCommands));
	public static RoutedUICommand LoadMandantFromLocalDB { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient vom Server (er-Netz) laden", "Prüfungsstrategieclient vom Server (er-Netz) laden", typeof(WpCommands));
	/// <summary>
	/// Freezing and unfreezing are two separate commands, so a separate CanExecute handler decides
	/// whether each one is enabled.
	/// </summary>
	public static RoutedUICommand FreezeJahresabschluss { get; private set; } =
	   new RoutedUICommand("Prüfungsstrategieclient einfrieren", "Prüfungsstrategieclient einfrieren", typeof(WpCommands));
	public static RoutedUICommand UnFreezeJahresabschluss { get; private set; } =
	   new RoutedUICommand("Prüfungsstrategieclient auftauen", "Prüfungsstrategieclient auftauen", typeof(WpCommands));
	/// <summary>
	/// This command has the same text as CreateMandant, and the commands below repeat the texts of
	/// OpenMandant and RemoveMandant. WPF matches a CommandBinding to its command by instance, not
	/// by text, so a handler bound to one of these commands never runs for its twin.
	/// </summary>
	public static RoutedUICommand CreateJahresabschluss { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient anlegen", "Prüfungsstrategieclient anlegen", typeof(WpCommands));
	public static RoutedUICommand OpenJahresabschluss { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient öffnen", "Prüfungsstrategieclient öffnen", typeof(WpCommands));
	public static RoutedUICommand RemoveJahresabschluss { get; private set; } =
		new RoutedUICommand("Prüfungsstrategieclient absetzen", "Prüfungsstrategieclient absetzen", typeof(WpCommands));
	#endregion

	#region Bericht related
	/// <summary>
	/// The report commands are built with empty Text and Name, so a control bound to one gets no
	/// label from the command and has to supply its own header or content.
	/// </summary>
	public static RoutedUICommand CreateManagementLetter { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	public static RoutedUICommand CreateHinweiseFolgepruefungen { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	public static RoutedUICommand GenerateReportCommand { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	#endregion

	#region Export related
	/// <summary>
	/// The export commands follow the same pattern as the report commands, with no text, no name
	/// and no gesture, so all labelling happens where they are bound.
	/// </summary>
	public static RoutedUICommand OpenPreset { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	public static RoutedUICommand OpenGlobal { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	public static RoutedUICommand OpenAccountingDataCommand { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	public static RoutedUICommand EditAccountingDataCommand { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	public static RoutedUICommand OpenAccountingReportCommand { get; private set; }
		= new RoutedUICommand("", "", typeof(WpCommands));
	#endregion
}
}
