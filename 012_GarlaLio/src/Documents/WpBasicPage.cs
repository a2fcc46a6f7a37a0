namespace GarlaLio.Documents
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Security.Policy;
	using System.Timers;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Xml.Linq;
	using log4net;
	using Microsoft.Practices.Prism.Events;
	using CommonServiceLocator;
	using Unity;
	using MinoTia;
	using GarlaLio.Converters;
	using GarlaLio.Documents.Helpers;
	using GarlaLio.Documents.Helpers.WpDocumentSignature;
	using GarlaLio.Helpers;
	using GarlaLio.Helpers.Menus;
	using GarlaLio.Models.Entities;
	using GarlaLio.Presentation.Converters;
	using WpSoft.Properties;
	using GarlaLio.Reports;
	using GarlaLio.Services.Attachments;
	using GarlaLio.Services.Attachments.Actions;
	using GarlaLio.Services.Attachments.Printing;
	using GarlaLio.Services.Attachments.Updating;
	using GarlaLio.Windows;
	using GarlaLio.Windows.ChangesWindow;

	public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator, IWpDataObject
	{
		#region fields

		static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// All four events bubble, so a containing page or window can handle them for every nested
		/// page.
		/// </summary>
		public static readonly RoutedEvent PageSaveQuietEvent = EventManager.RegisterRoutedEvent
		(
			"PageSaveQuiet",                 //name
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),      //type of the routedEventHandlers that will (eventually) be enlisted to this event
			typeof(WpBasicPage)               //the owner of the event
		);
		public static readonly RoutedEvent ResultChangedEvent = EventManager.RegisterRoutedEvent
		(
			"ResultChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),
			typeof(WpBasicPage)
		);
		public static readonly RoutedEvent PageSavedEvent = EventManager.RegisterRoutedEvent
		(
			"PageSaved",
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),
			typeof(WpBasicPage)
		);
		public static readonly RoutedEvent PageInitializedEvent = EventManager.RegisterRoutedEvent
		(
			"PageInitialized",
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),
			typeof(WpBasicPage)
		);

		/// <summary>
		/// Created once per page and never replaced, so references to it stay valid for the page's
		/// lifetime.
		/// </summary>
		public readonly WpBasicPageChanges PageChanges = new WpBasicPageChanges();

		/// <summary>
		/// Two minutes.
		/// </summary>
		readonly TimeSpan autoSaveInterval = new TimeSpan(0, 0, 2, 0);

		readonly WpPercentConverter percentConverter = new WpPercentConverter();

		protected readonly AttachmentActionManager attachmentActionManager;
		protected readonly IAttachmentUpdatingService attachmentUpdatingService;
		readonly IAttachmentPrintingService attachmentPrintingService;

		protected bool isPageDirty;
		Button firstButton;
		int printOrder;
		bool hasSeparateLayouts;
		MenuPath pathToPage;
		WpBasicPage parentPage;
		WpDocument wpDocument;
		WpDefaultDocument wpDefaultDocument;
		WpFormalfeld wpFormalfeld;
		string folderName;
		DocumentDataManager documentDataManager;
		string contextId;
		bool forcePageControlsAreEditable;
		bool canPageBeSaved;
		bool canPageBeLoaded;
		bool isFormalfeldNecessary;
		bool isPageInitialized;
		bool isCheckBoxModified;
		bool hasDependentSubtabs;
		bool loadPageThreaded;
		bool doNotBlock;
		BeforeClosingAnswer beforeClosingAnswer;
		bool isClosingConfirmed;

		public ObservableCollection<WpBasicPage> Pages;

		public bool ShowProgressbar { get; set; }
		public bool PageSaveAutomatically { get; set; }
		public bool ForceSubTabHeadersAreVisible { get; set; }

		/// <summary>
		/// Kind of the page; nothing sets it, so every page is Remote (printing keeps an Auftragsplanung page's sub-pages).
		/// </summary>
		public WpBasicPageType PageType { get; set; }

		/// <summary>
		/// The attachment printed in place of the page; nothing links one, so its AttachmentId stays Guid.Empty.
		/// </summary>
		public AttachmentLink AttachmentLink { get; } = new AttachmentLink();

		/// <summary>
		/// Whether the page is relevant in its group of pages (set and read by the Konzern main pages).
		/// </summary>
		public bool IsRelevanz { get; set; }

		public bool IsBusy { get; set; }

		/// <summary>
		/// This is static, so a single note window is shared by all page instances.
		/// </summary>
		static EditNoteWindow _editNoteWindow;
		protected bool _dmsRichtextBoxFileDropInitialized = false;
		List<string> percentageAssetList;

		protected TabControl subPagesContainer;
		double? printScale = null;

		/// <summary>
		/// volatile applies only to the dictionary reference. Reads and writes of its entries are
		/// not synchronized by it.
		/// </summary>
		volatile Dictionary<string, DateTime?> printTimestamps = new Dictionary<string, DateTime?>();

		PropertyChangedEventHandler propertyChangedHandler;
		WpDocumentSignature documentSignature;
		WpPrintOptions printOptions = new WpPrintOptions();
		SynXMLDocumentParams exportOptions = new SynXMLDocumentParams ();

		IEventAggregator eventAggregator;
		#endregion

		public WpBasicPage()
		{
			// Kann man nicht im WindowsLoaded des Pages machen
			Pages = new ObservableCollection<WpBasicPage>();
			// In the designer the service locator is not available, so these three services stay
			// null there. Code that can run at design time must allow for that.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				attachmentActionManager = ServiceLocator.Current.GetInstance<AttachmentActionManager>();
				attachmentUpdatingService = ServiceLocator.Current.GetInstance<IAttachmentUpdatingService>();
				attachmentPrintingService = ServiceLocator.Current.GetInstance<IAttachmentPrintingService>();
            }

			if (Logger.IsDebugEnabled)
			{
				Logger.Debug(LoggingHelper.ConstructorCalled(typeof(WpBasicPage), this));
			}

			// This subscribes before any sub-page can be added, so pages_CollectionChanged sees
			// every addition.
			Pages.CollectionChanged += pages_CollectionChanged;

			// Pages use a shared layout by default; derived pages can switch this through the
			// protected setter.
			HasSeparateLayouts = false;
			// Initialisieren muss hier aufgerufen werden, da z.B. im PatientPage hier noch nicht alle Objekte
			// initialisiert sind. Ohne folgenden Statement wäre im Unterpage z.B. this.Patient nicht angelegt.
			DocumentDataManager = new DocumentDataManager(this);

			// These bindings live on the page itself, so they only handle commands routed from
			// elements inside this page or raised on it. SavePage and PrintPosition are disabled
			// whenever their CanExecute handlers return false.
			CommandBindings.Add(new CommandBinding(WpPageCommands.LoadPage, LoadPage_Executed));
			CommandBindings.Add(new CommandBinding(WpPageCommands.SavePage, SavePage_Executed, SavePage_CanExecute));
			CommandBindings.Add(new CommandBinding(WpPageCommands.NextPage, NextPage_Executed));
			CommandBindings.Add(new CommandBinding(WpPageCommands.PrintPage, PrintPage_Executed));
			CommandBindings.Add(new CommandBinding(WpPageCommands.PrintPosition, PrintPosition_Executed, PrintPosition_CanExecute));
			CommandBindings.Add(new CommandBinding(WpPageCommands.ConfirmAny, ConfirmAny_Executed, ConfirmAny_CanExecute));

			ShowProgressbar = (Properties.Settings.Default.ShowProgressbar == true);
			PageSaveAutomatically = false;
			ForceSubTabHeadersAreVisible = false;

			// WpDocument is still unassigned while the constructor runs, so this always yields
			// true here. A derived page that needs the pending-state check must set CanPageBeSaved
			// again once it assigns the document.
			CanPageBeSaved = this.WpDocument == null || !this.WpDocument.HasPendingState;

			ForcePageControlsAreEditable = true;
			// -1 is the default until a page sets its own order.
			PrintOrder = -1;

			// Unity injects into this instance only after the defaults above are set, so injected
			// values overwrite them. This runs inside the base constructor, before any derived
			// constructor body, so derived fields are not yet initialized at this point.
			WpSingleton.Container.BuildUp(GetType(), this);
			Logger.Debug("Dependencies built up for " + this);

			// Work that needs the visual tree is deferred to Loaded, because the page's children
			// are not yet available in the constructor.
			this.Loaded += WpBasicPage_Loaded;
		}

		/// <summary>
		/// Gets the print order if positions should be printed in a defined order.
		/// </summary>
		/// <value>The print order.</value>
		public virtual int PrintOrder
		{
			get => this.printOrder;
			set => this.printOrder = value;
		}

		/// <summary>
		/// Gets the page is fixed attachment size. If true it is possible to measure the size of attachment used
		/// to calculate the page size. If false measuring can not calculate the page size
		/// </summary>
		/// <value>The page is fixed attachment size.</value>
		protected virtual bool HasAttachmentBox => false;

		/// <summary>
		/// Returns whether the page can collapse content when showing attachment box
		/// </summary>
		/// <value>The has collapsible attachments.</value>
		public virtual bool HasCollapsibleAttachments => false;

		/// <summary>
		/// Returns whether the page contains richtextboxes with a TextDocument and the autogrowtofit attribute set to true
		/// </summary>
		/// <value><c>true</c> if this instance has richtextbox attachments; otherwise, <c>false</c>.</value>
		public virtual bool HasRichtextboxAttachments => false;

		/// <summary>
		/// Gets the attachment window page description.
		/// </summary>
		/// <value>The attachment window page description.</value>
		protected virtual string AttachmentWindowPageDescriptionText => Properties.Resources.WpBasicPage_AttachmentWindowPageDescription;

		/// <summary>
		/// Gets the attachment window question description.
		/// </summary>
		/// <value>The attachment window question description.</value>
		protected virtual string AttachmentWindowQuestionDescriptionText => Properties.Resources.WpBasicPage_AttachmentWindowQuestionDescription;

		public bool HasSeparateLayouts
		{
			get => this.hasSeparateLayouts;
			protected set => this.hasSeparateLayouts = value;
		}

		public WpDocumentSignature GetDocumentSignature()
		{
			// The lookup result is cached only when a match is found.
			return this.documentSignature ?? (this.documentSignature = FindNamedOrOnly<WpDocumentSignature>("documentSignature"));
		}

		// The pages name their controls in many ways: the one of the given name counts, else the
		// page's only one of that type; null when there is none or several.
		private T FindNamedOrOnly<T>(string name) where T : FrameworkElement
		{
			var found = UIHelper.FindLogicalChildren<T>(this).ToList();
			return found.FirstOrDefault(item => item.Name == name) ?? (found.Count == 1 ? found[0] : null);
		}

		#region Properties

		public MenuPath PathToPage
		{
			get => this.pathToPage;
			set => this.pathToPage = value;
		}

		public WpBasicPage ParentPage
		{
			get => this.parentPage;
			set => this.parentPage = value;
		}

		public WpDocument WpDocument
		{
			get => this.wpDocument;
			set => this.wpDocument = value;
		}

		public WpDefaultDocument WpDefaultDocument
		{
			get => this.wpDefaultDocument;
			set => this.wpDefaultDocument = value;
		}

		public WpFormalfeld WpFormalfeld
		{
			get => this.wpFormalfeld;
			set => this.wpFormalfeld = value;
		}

		/// <summary>
		/// Gets or sets the FolderName. If a page can be viewed in more than one folder it can be switched.
		/// </summary>
		/// <value>The folder.</value>
		public string FolderName
		{
			get => this.folderName;
			set => this.folderName = value;
		}

		/// <summary>
		/// Der DataContextManager, er wird bei jedem Aufruf eines Patienten neu angelegt. Somit werden bei einem
		/// neuen Aufruf alle Daten neu initialisiert und vom ViewModel wieder geholt.
		/// </summary>
		public DocumentDataManager DocumentDataManager
		{
			get => this.documentDataManager;
			protected set => this.documentDataManager = value;
		}

		/// <summary>
		/// Bezeichnet den Context in dem eine Seite verwendet wird. Es wird hier z.B. zwischen den verschiedenen
		/// Vorgängen in der Fallsteuerung unterschieden. Wird dieser Wert gesetzt, z.B. im XAML-File, so wird
		/// der Seitenname zusammen mit dem Contextnamen ausgegeben. Somit ist eine eindeutige Identifizierung möglich.
		/// </summary>
		public string ContextId
		{
			get => this.contextId;
			set => this.contextId = value;
		}

		/// <summary>
		/// The page controls are editable even if the page is loaded in an unloaded case. This means, that the user
		/// can change the content of the page, even if she does not have a case assigned. As soon as a case becomes
		/// loaded - when the user selects a case in the search dialog - the page controls will become read-only.
		/// </summary>
		public bool ForcePageControlsAreEditable
		{
			get => this.forcePageControlsAreEditable;
			set => this.forcePageControlsAreEditable = value;
		}

		/// <summary>
		/// Die Seite kann auch z.B. für die Ansicht verwendet werden oder für Seiten der Fallsteuierung, die nicht
		/// gespeichert werden sollen. In dem Fall wird in der Methode DoSave einfach nur zurückgesprungen.
		/// </summary>
		public bool CanPageBeSaved
		{
			get => this.canPageBeSaved;
			set => this.canPageBeSaved = value;
		}

		public bool CanPageBeLoaded
		{
			get => this.canPageBeLoaded;
			set => this.canPageBeLoaded = value;
		}

		public bool IsFormalfeldNecessary
		{
			get => this.isFormalfeldNecessary;
			set => this.isFormalfeldNecessary = value;
		}

		public bool IsPageInitialized
		{
			get => this.isPageInitialized;
			set => this.isPageInitialized = value;
		}

		public bool IsCheckBoxModified
		{
			get => this.isCheckBoxModified;
			protected set => this.isCheckBoxModified = value;
		}

		public bool HasDependentSubtabs
		{
			get => this.hasDependentSubtabs;
			protected set => this.hasDependentSubtabs = value;
		}

		public bool LoadPageThreaded
		{
			get => this.loadPageThreaded;
			set => this.loadPageThreaded = value;
		}

		public bool DoNotBlock
		{
			get => this.doNotBlock;
			set => this.doNotBlock = value;
		}


		#endregion
	}
}
