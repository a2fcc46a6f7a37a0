using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using CyvaTec.InteropDLL;
using MiteRio.License.Constant;
using ProxyType = MiteRio.License.ZalveTo.ProxyType;

namespace CyvaTec
{
  /// <summary>
  /// Main Class of the CyvaTec. Provides the client functionality with acces the license and activation items.
  /// </summary>
  /// <remarks>To check wether a specific activation item is activated, you can use
  /// <code><![CDATA[if (LicenseCheck.GetActivationItems().Any(ai=>ai.ActivationItemId == <<moduleID>>)) /* activated */ else /*not activate*/ ;
  /// ]]></code>
  /// </remarks>
  /// <example>The following is an example of how to initialize the client, to receive Messages and to check
  ///  for the activation state
  ///  <code lang="CS"><![CDATA[
  ///  // To be notified about an allright dll load/init.
  ///  LicenseCheck.LogLicense += (message, type, exception) => 
  ///  {  if (type == LogLicenseEventType.Info) Console.Writeline($"Info {message}");
  ///     else Console.WriteLine($"{type} {message},{exception}");
  ///  };
  ///  
  ///  // To include an own config file (no path given and no extension is optional)
  ///  util.LicenseCheck.LicensePath = "Test";
  ///  
  ///  // Fill in User data
  ///  util.LicenseCheck.Company = "Example Company";
  ///  util.LicenseCheck.Email = "user@mail.example";
  ///  
  ///  // Initialize dll, ignore the result because of no internet connection requirement
  ///  util.LicenseCheck.GetLastStatus();
  ///  
  ///  // check whether "vblic" module is activated
  ///  if (LicenseCheck.GetActivationItems().Any(ai=>ai.ActivationItemId == "vblic")) 
  ///        Console.Writeline("Module vblic is activated");
  ///
  ///  // call  GetLastStatus() again if ForceInternetCheck is used or to reactivate the module vblic
  ///  ]]></code>
  /// </example>  
  public class LicenseCheck
  {
  
    #region Member
    /// <summary>
    /// Both wrappers are shared by every call in the process. Each dll call reads inputParams and
    /// refills outputData, so every getter reflects the most recent call.
    /// </summary>
    static InputParamWrapper inputParams = new InputParamWrapper();
    static OutputDataWrapper outputData = new OutputDataWrapper();

    /// <summary>
    /// Limits Init's automatic check to one run per process, even if the status stays Pending
    /// afterwards.
    /// </summary>
    private static int _initCount = 0;
    /// <summary>
    /// -1 means "not read yet". DllVersion retries the native call while the value stays -1.
    /// </summary>
    private static int _dllVersion = -1;

    #endregion Member

    #region Register Product

    static private object _lock = new Object();
    
    // exceptions getting back from last dll call.
    static List<Exception> exceptions = new List<Exception>();
    // handle calls from dllmethod
    private static void CallGeneric(Func<IntPtr, IntPtr> dllMethod)
    {
      // Only marshalling and the native call are serialised. Parameter setup and logging run
      // outside the lock.
      lock (_lock)
      {
        var inputData = IntPtr.Zero;
        var licensedata = IntPtr.Zero;
        try
        {
          // Cleared so that OnLogLicenseDllCallEnd reports only the exceptions of this call.
          exceptions.Clear();

          inputData = Marshalling.CreateInputParams(inputParams);
          licensedata = dllMethod(inputData);

          Marshalling.PopulateOutputData(licensedata, outputData);
        }
        catch (Exception e)
        {
          // Exceptions are collected, not rethrown. Callers only learn of them through Error
          // events on LogLicense, and outputData keeps whatever the last successful call left in
          // it.
          exceptions.Add(e);
        }
        finally
        {
          // Both native buffers are released whether the call succeeded or threw. A handle that
          // was never created is still IntPtr.Zero here. A failing release is collected too.
          try
          {
            Marshalling.InputParams_Dispose(ref inputData);
            Marshalling.LicenseData_Dispose(ref licensedata);
          }
          catch (Exception e)
          {
            exceptions.Add(e);
          }
        }
      }
    }

    #endregion

    #region Logging-Events

    /// <summary>
    /// Event to get information about helpful informations from the license dll and his operations.
    /// </summary>
    /// <example>To get Notified about a license event use following code to subscribe an event:
    /// <code lang="CS"><![CDATA[LicenseCheck.LogLicense += (message, type, exception) => 
    ///  {  if (type == LogLicenseEventType.Info) Console.Writeline($"Info {message}");
    ///     else Console.WriteLine($"{type} {message},{exception}");
    ///  };
    ///  ]]>
    ///  </code</example>
    public static event LogLicenseEvent LogLicense;

    #region Testsupport
    public static string DumpInput()
    {
      return inputParams.DumpToString();
    }

    public static string DumpOutput()
    {
      return outputData.DumpToString();
    }
    #endregion Testsupport

    /// <summary>
    /// Checks if event is not null and Raises <see cref="LogLicense"/>.
    /// </summary>
    internal static void OnLogLicense(string message, LogLicenseEventType eventType, Exception ex)
    {
      try
      {
        if (LogLicense != null)
        {
          LogLicense(message, eventType, ex);
        }
      }
      catch(Exception ) {
      }
    }

    private static string PrintToString(Dictionary<string, string> values)
    {
      var result = new System.Text.StringBuilder();
      foreach (var kv in values)
      {
        result.Append("{key: ");
        result.Append(kv.Key);
        result.Append(", val: ");
        result.Append(kv.Value);
        result.Append("}\n");
      }
      return result.ToString();
    }

    /// <summary>
    /// The proxy values are read through GetInfo and so through Init. On the first dll call,
    /// building this message therefore runs the initial offline Check before the call being logged.
    /// The password is always written as "*".
    /// </summary>
    private static void OnLogLicenseDllCall(string message)
    {
      /// Extend logging info with actual input parameters
      message += string.Format("\nProxy= {0}:{1} user:{2}, pass:{3} type: {4}", ProxyHostOrDefault, ProxyPortOrDefault, ProxyUsernameOrDefault, "*", ProxyType);
      message += string.Format("\nLicensePath= {0}", LicensePath);
      message += string.Format("\nUser Parameters= {{ {0} }}", PrintToString(inputParams.userParameters));
      message += string.Format("\nCommand= {{ {0} }}", PrintToString(inputParams.commandParameters));

      OnLogLicense(message, LogLicenseEventType.Info, null);
    }


    private static void OnLogLicenseDllCallEnd(string message)
    {
      foreach (var e in exceptions)
      {
        OnLogLicense(message, LogLicenseEventType.Error, e);
      }
      exceptions.Clear();

      OnLogLicense(message, LogLicenseEventType.Info, null);
    }


    #endregion Logging-Events

    
    #region Public LicenseReading

    /// <summary>
    /// Enables or disables logging to console or logging file
    /// </summary>
    /// <param name="toConsole">enable (true) or disable (false) logging
    /// to console</param>
    /// <param name="logFile">file name to write logs or null if logging to
    /// file should be disabled.</param>
    public static void SetLogging(Boolean toConsole, string logFile)
    {
      // Every debug entry is dropped first, so a log file path from an earlier call disappears
      // when logFile is null or empty.
      DisableLogging();
      if (!String.IsNullOrEmpty(logFile))
      {
        try
        {
          // A bare file name yields an empty directory name, which CreateDirectory rejects. That
          // error is only logged, and the path is still stored below.
          var path = Path.GetDirectoryName(logFile);
          Directory.CreateDirectory(path);
        } catch (Exception ex)
        {
          OnLogLicense("LicenseCheck.SetLogging Cannot init logging environment", LogLicenseEventType.Error, ex);
        }

        inputParams.debugParameters[LicenseConstants.Key_LogFilePath] = logFile;
      }

      // Set in every case, also when no log file is given.
      inputParams.debugParameters[LicenseConstants.Key_LogFlags] = "0";
    }

    /// <summary>
    /// Disable logging
    /// </summary>
    public static void DisableLogging()
    {
      // Only debug entries are removed; user, command and proxy values stay.
      inputParams.debugParameters.Clear();
    }


    /// <summary>
    /// Sets license information given to the license server
    /// </summary>
    /// <example>In case you wish to provide a date of birth you can do this by:
    /// <code lang="CS">SetParam("ud_dateOfBirth", DateOfBirth.ToString("d", CultureInfo.InvariantCulture));</code>
    /// </example>
    /// <param name="key">Key of license setting which will be set: possible values include any \</br>
    /// key starting with "ud_" - user data that is given to the license server,\</br>
    /// Standard: company, email, userName, programVersion
    /// </param>
    /// <param name="val">Value of the license setting, which will be set</param>
    /// <returns>True, if setting was successful, otherwise false</returns>
    public static bool SetParam(string key, string val)
    {
      // The dictionary indexer throws on a null key, so it is rejected here. A null value is
      // accepted and stored, and a repeated key overwrites the earlier value.
      if (key == null)
        return false;
      inputParams.userParameters[key] = val;
      return true;
    }

    /// <summary>
    /// Get all based moduleInfo elements from license
    /// </summary>
    /// <returns>list of all based moduleinformations</returns>
    public static List<KeyValuePair<string, string>> GetModuleInfosList()
    {
      Init();

      return outputData.moduleInfos;
    }

    /// <summary>
    /// Get all based activation items from license
    /// </summary>
    /// <returns>list of activation items</returns>
    public static List<ActivationItem> GetActivationItems()
    {
      Init();

      return outputData.activationItems;
    }

    /// <summary>
    /// Get all available activation item states from license (activated or not)
    /// </summary>
    /// <returns></returns>
    public static List<KeyValuePair<string, string>> GetAllActivationItemStates()
    {
      Init();

      return outputData.allActivationItemStates;
    }
    
    /// <summary>
    /// Get all others information from the license
    /// </summary>
    /// <returns>list of other information</returns>
    public static List<KeyValuePair<string, string>> GetInfoList()
    {
      Init();

      return outputData.info;
    }

    /// <summary>
    /// Get value of the information from license for given key. 
    /// If no value for key exists, returns null. Please refer to GetInfo(string key, string defaultValue)
    /// </summary>
    /// <param name="key">key of the license information, for instance '_serialKey', 'ud_company', 'ud_email' etc.</param>
    /// <returns>Value of the license information for given key, or null, if there is no such key.</returns>
    public static string GetInfo(string key)
    {
      return GetInfo(key, null);
    }

    /// <summary>
    /// Get value of the information from license for given key
    /// </summary>
    /// <param name="key">key of the license information, for instance '_serialKey', 'ud_company', 'ud_email' etc.</param>
    /// <param name="defaultValue">default value to return, if key doesn't exist.</param>
    /// <returns>Value of the license information for given key, or the given default value, if there is no such key.</returns>
    public static string GetInfo(string key, String defaultValue)
    {
      string ret = defaultValue;

      if (key != null)
      {
        // FirstOrDefault yields a pair with a null Key when nothing matches. Because key is
        // non-null here, comparing Key tells found from not found. With duplicate keys the first
        // entry wins.
        var info = GetInfoList().FirstOrDefault(t => t.Key == key);
        if (info.Key == key)
          ret = info.Value;
      }

      return ret;
    }

    /// <summary>
    /// Gets date-time datastructure for key<br></br>
    /// if the string is not parsable, the return value is null.
    /// </summary>
    /// <param name="infoId">The license info id.</param>
    /// <returns>DateTime value or null, if key is unparsable.</returns>
    protected static DateTime? GetDate(string infoId)
    {
      DateTime val;
      string dval = GetInfo(infoId);
      if (dval != null)
      {
        var cultureInfo = new System.Globalization.CultureInfo("de-de");
        // With AssumeUniversal and without AdjustToUniversal, the text is read as UTC and returned
        // converted to local time.
        if (DateTime.TryParseExact(dval,
                                "yyyyMMddTHHmmss",
                                cultureInfo,
                                System.Globalization.DateTimeStyles.AssumeUniversal, out val))
        {
          return val;
        }
      }

      return null;
    }

    /// <summary>
    /// Gets a number for key, it returns -1, if the key contains no number.
    /// </summary>
    /// <param name="infoId">The id.</param>
    /// <returns>number or -1 if the key is unparsable.</returns>
    protected static int GetNumber(string infoId)
    {
      // -1 stands for both "missing" and "unparsable", so a stored -1 cannot be told apart from
      // either.
      return GetNumber(infoId, -1);
    }

    /// <summary>
    /// Gets a number for key, it returns default, if the key contains no number.
    /// </summary>
    /// <param name="infoId">The id.</param>
    /// <param name="defaultValue">default number to return, if key doesn't exits or it's unparsable.</param>
    /// <returns>number of default value if unparsable.</returns>
    protected static int GetNumber(string infoId, int defaultValue)
    {
      var res = defaultValue;
      string val = GetInfo(infoId);
      if (val != null)
      {
        // TryParse sets res to 0 on failure, so the default is restored explicitly.
        if (!int.TryParse(val, out res))
          res = defaultValue;
      }
      return res;
    }

    /// <summary>
    /// Returns last status from proudct check
    /// </summary>
    /// <remarks>When GetLastStatus() is called the first time, an initial product check be also carried out.</remarks>
    /// <returns>Returns last status from product check</returns>
    public static LicenseStatus GetLastStatus()
    {
      Init();
      OnLogLicense($"LicenseCheck.GetLastStatus = {outputData.status}", LogLicenseEventType.Info, null);
      return outputData.status;
    }

    /// <summary>
    /// Returns last error from proudct check
    /// </summary>
    /// <remarks>When GetLastStatus() is called the first time, an initial product check be also carried out.</remarks>
    /// <returns>Returns last error from product check</returns>
    public static LicenseStatus GetLastError()
    {
      Init();
      OnLogLicense($"LicenseCheck.GetLastError = {outputData.lastError}", LogLicenseEventType.Info, null);
      return outputData.lastError;
    }

    /// <summary>
    /// The first read of any license value runs an offline check, Check(false, true). It runs only
    /// while the status is still Pending and no earlier attempt was made.
    /// </summary>
    private static LicenseStatus Init()
    {
      //always init at first time, only once, if there is no other status than "Pending"
      if (outputData.status == LicenseStatus.Pending && _initCount < 1)
      {
        // The counter is raised before Check runs on purpose. Check's start log reads proxy values
        // through GetInfo, which calls Init again; with the counter already at 1, that nested call
        // returns instead of recursing.
        _initCount++;
        OnLogLicense("LicenseCheck.Init() started", LogLicenseEventType.Info, null);
        Check(false, true);
        OnLogLicense("LicenseCheck.Init() ended", LogLicenseEventType.Info, null);
      }

      return outputData.status;
    }

    #endregion Public LicenseReading

    #region Not public function, only for client side

    internal static LicenseStatus ReturnActivationItems(List<string> activationItems)
    {
      LicenseStatus ret = LicenseStatus.LicenseStatus_ErrorInternal;
      if (activationItems == null)
      {
        OnLogLicense("LicenseCheck.ReturnActivationItems(null)", LogLicenseEventType.Error, null);
      }
      else
      {
        inputParams.Clear();
        if (activationItems.Count > 0)
        {
          var i = 0;
          foreach (var module in activationItems)
          {
            // A null or empty item is only logged and still sent under its index, so the indices
            // stay consecutive. For example, ["a", "b"] gives returnActivationItem0=a,
            // returnActivationItem1=b and cmd=deactivate.
            if (string.IsNullOrEmpty(module))
            {
              OnLogLicense("LicenseCheck.ReturnActivationItems null or empty activationItem index:" + i, LogLicenseEventType.Error, null);
            }
            inputParams.commandParameters["returnActivationItem" + i] = module;
            ++i;
          }

          inputParams.commandParameters["cmd"] = "deactivate";
          // Returning items needs the server, so the check is forced online.
          ret = Check(true, false);
        }
        else
        {
          OnLogLicense("LicenseCheck.ReturnActivationItems(empty activation item list)", LogLicenseEventType.Info, null);
          // With an empty list no command is sent; only an offline check refreshes the status.
          ret = Check(false, true);
        }
      }

      return ret;
    }

    internal static LicenseStatus ReturnAllActivationItems()
    {
      // Several activation items can share an id, so duplicates are removed before building the
      // return command.
      var activationItems = GetActivationItems()
          .Select(ai => ai.ActivationItemId)
          .Distinct()
          .ToList();

      return ReturnActivationItems(activationItems);
    }

    internal static LicenseStatus TakeActivationItems(List<string> modules)
    {
      return TakeActivationItems(modules, null);
    }

    internal static LicenseStatus TakeActivationItems(List<string> modules, string licenseKey)
    {
      LicenseStatus ret = LicenseStatus.LicenseStatus_ErrorInternal;

      if (modules != null && modules.Count > 0)
      {
        inputParams.Clear();
        {
          var i = 0;
          // Indices count distinct modules only. For example, ["a", "a", "b"] gives
          // takeActivationItem0=a and takeActivationItem1=b.
          foreach (var m in modules.Distinct())
          {
            inputParams.commandParameters["takeActivationItem" + i] = m;
            ++i;
          }

          inputParams.commandParameters["cmd"] = "activate";

          // IsTerminalServer reads the last license output, not the value just set. On a terminal
          // server activation always goes through Register, and the key already in the license is
          // preferred over the argument.
          if (IsTerminalServer)
          {
            if (!string.IsNullOrEmpty(LicenseKey))
            {
              ret = Register(LicenseKey);
            }
            else
            {
              ret = Register(licenseKey);
            }
          }
          else
            if (licenseKey == null)
          {
            // With no key given, the activate command is carried by a forced online check.
            ret = Check(true, false, true);
          }
          else
          {
            ret = Register(licenseKey);
          }
        }
      }
      else
      {
        OnLogLicense("LicenseCheck.TakeActivationItems modules=null", LogLicenseEventType.Error, null);
      }

      return ret;
    }

    /// <summary>
    /// When setParametersAtFirst is true, the flags are written before the start log. On the very
    /// first dll call that log can trigger Init, whose Check(false, true) overwrites them. Passing
    /// false writes them after the log, so the caller's values are the ones sent.
    /// </summary>
    internal static LicenseStatus Check(bool forceInternetCheck, bool preventInternetCheck, bool setParametersAtFirst = true)
    {
      ///Set bools always. 
      ///To log this, we must set it before
      /// As ToInt() for 0 returns always true, have to test first
      /// Because of a Bug in ProductCheck ( Online checks are force if forceInternetCheck==false here!!!),
      /// we have to change the function test oder

      if (setParametersAtFirst)
      {
        inputParams.ForceInternetCheck = forceInternetCheck;
        inputParams.PreventInternetCheck = preventInternetCheck;
      }


      // cmd is read only for the log text; "<default>" means no command was set.
      string cmd = inputParams.commandParameters.ContainsKey("cmd") ? inputParams.commandParameters["cmd"] : "<default>";
      OnLogLicenseDllCall("LicenseCheck.DLL.Check started (forceInternetCheck=" + forceInternetCheck + ", cmd=" + cmd + ")");

      //this part is here to prevent bug: ProductCheck is making online checks always, if ForceInternetCheck==0
      if (!setParametersAtFirst)
      {
        inputParams.ForceInternetCheck = forceInternetCheck;
        inputParams.PreventInternetCheck = preventInternetCheck;
      }

      CallGeneric(Marshalling.ProductCheck);

      OnLogLicenseDllCallEnd("LicenseCheck.DLL.Check ended");
      // If the native call threw, this is still the status from the previous call.
      return outputData.status;
    }

    internal static LicenseStatus Register(string serial)
    {
      inputParams.Serial = serial;

      string cmd = inputParams.commandParameters.ContainsKey("cmd") ? inputParams.commandParameters["cmd"] : "<default>";
      OnLogLicenseDllCall("LicenseCheck.DLL.Register started (cmd=" + cmd + ")");

      CallGeneric(Marshalling.ProductRegister);

      OnLogLicenseDllCallEnd("LicenseCheck.DLL.Register ended");
      return outputData.status;
    }

    internal static void UpdateLicenseModules()
    {
      // Uses the key from the last license output, which is null if there is none.
      UpdateLicenseModules(LicenseKey);
    }

    internal static void UpdateLicenseModules(string serial)
    {
      inputParams.Serial = serial;

      string cmd = inputParams.commandParameters.ContainsKey("cmd") ? inputParams.commandParameters["cmd"] : "<default>";
      OnLogLicenseDllCall("LicenseCheck.DLL.GetModules started (cmd=" + cmd + ")");

      CallGeneric(Marshalling.ProductGetModules);

      OnLogLicenseDllCallEnd("LicenseCheck.DLL.GetModules ended");
    }

    internal static void ProductGetActivationItemStates()
    {
      OnLogLicenseDllCall("LicenseCheck.DLL.ProductGetActivationItemStates started");

      CallGeneric(Marshalling.ProductGetActivationItemStates);

      OnLogLicenseDllCallEnd("LicenseCheck.DLL.ProductGetActivationItemStates ended");
    }

    internal static void SetDefaultConfig(Dictionary<string, string> configuration)
    {
      if (configuration != null)
      {
        inputParams.Clear();

        string cmd = inputParams.commandParameters.ContainsKey("cmd") ? inputParams.commandParameters["cmd"] : "<default>";
        OnLogLicenseDllCall("LicenseCheck.DLL.SetDefaultConfig started (cmd=" + cmd + ")");

        foreach (var kv in configuration)
        {
          // Entries with an empty key or a null value are skipped; an empty value is kept.
          if (!string.IsNullOrEmpty(kv.Key) && kv.Value != null)
          {
            inputParams.userParameters[kv.Key] = kv.Value;
          }
        }

        CallGeneric(Marshalling.ProductSetDefaults);
        
        OnLogLicenseDllCallEnd("LicenseCheck.DLL.SetDefaultConfig ended");
      }
      else
      {
        // With a null configuration no dll call is made; only the end log is raised.
        OnLogLicenseDllCallEnd("LicenseCheck.DLL.SetDefaultConfig - invalid param");
      }
    }

    #endregion Not public LicenseReading

    #region Public Proxy handling

    /// <summary>
    /// Get the proxy host 
    /// </summary>
    /// <returns>proxy hostname</returns>
    public static string ProxyHost 
    { 
      get 
      {
        // The plain getters return "" when the license has no value. The OrDefault variants fall
        // back to what SetProxy stored.
        return GetInfo("_proxyHost", string.Empty);
      }
    }

    /// <summary>
    /// Get the proxy host (either from license or the overriden value that is set from client itself)
    /// </summary>
    /// <returns>proxy hostname</returns>
    public static string ProxyHostOrDefault
    {
      get
      {
        return GetInfo("_proxyHost", inputParams.ProxyHost);
      }
    }

    /// <summary>
    /// Get the proxy username
    /// </summary>
    /// <returns>proxy username</returns>
    public static string ProxyUsername
    {
      get
      {
        return GetInfo("_proxyUsername", string.Empty);
      }
    }

    /// <summary>
    /// Get the proxy username (either from license or the overriden value that is set from client itself)
    /// </summary>
    /// <returns>proxy username</returns>
    public static string ProxyUsernameOrDefault
    {
      get
      {
        return GetInfo("_proxyUsername", inputParams.ProxyUser);
      }
    }

    /// <summary>
    /// Get the proxy password
    /// </summary>
    /// <returns>proxy password</returns>
    public static string ProxyPassword
    {
      get
      {
        return GetInfo("_proxyPassword", string.Empty);
      }
    }

    /// <summary>
    /// Get the proxy password
    /// </summary>
    /// <returns>proxy password</returns>
    public static string ProxyPasswordOrDefault
    {
      get
      {
        return GetInfo("_proxyPassword", inputParams.ProxyPass);
      }
    }

    /// <summary>
    ///  Get the proxy port
    /// </summary>
    /// <returns>proxy-port</returns>
    public static int ProxyPort
    {
      get
      {
        // 0 when the port is missing or unparsable.
        return GetNumber("_proxyPort", 0);
      }
    }

    /// <summary>
    /// Get the proxy port (either from license or the overriden value that is set from client itself)
    /// </summary>
    /// <returns>proxy-port</returns>
    public static int ProxyPortOrDefault
    {
      get
      {
        return GetNumber("_proxyPort", inputParams.ProxyPort);
      }
    }

    /// <summary>
    /// Gets the type of proxy.
    /// </summary>
    /// <value>The type of proxy.</value>
    public static ProxyType ProxyType
    {
      get
      {
        // The type comes only from the client input, never from the license.
        return inputParams.ProxyType;
      }
    }

    /// <summary>
    /// sets proxy information
    /// </summary>
    /// <param name="proxyHost">Proxy Host</param>
    /// <param name="proxyPort">Proxy Port Number</param>
    /// <param name="proxyUsername">Proxy Username</param>
    /// <param name="proxyPassword">Proxy Password</param>
    /// <param name="proxyType">Proxy Type</param>
    public static void SetProxy(string proxyHost, Int32 proxyPort,
      string proxyUsername, string proxyPassword, ProxyType proxyType)
    {
      //automatic option detection if no detection param is given
      if (proxyType == ProxyType.PT_Detect)
      {
        // For detection, all other arguments are ignored and the stored proxy values are left to
        // DetectProxy.
        inputParams.DetectProxy();
        return;
      }

      /// The initialisation of the Input data or anything else is not done here
      /// beacause of a dll handles this information given per user input
      /// Try to not set params if there is a possible license information
      inputParams.ProxyHost = proxyHost;
      inputParams.ProxyUser = proxyUsername;
      inputParams.ProxyPass = proxyPassword;
      inputParams.ProxyPort = proxyPort;
      inputParams.ProxyType = proxyType;

      // fallback if data is null and not empty
      if (inputParams.ProxyHost == null)
        inputParams.ProxyHost = "";

      if (inputParams.ProxyUser == null)
        inputParams.ProxyUser = "";

      if (inputParams.ProxyPass == null)
        inputParams.ProxyPass = "";
    }

    #endregion Public Proxy Handling
    #region Public Licenserver handling

    /// <summary>
    /// Gets or sets the license path. Please refer to LicensePath in InputParamWrapper.
    /// </summary>
    /// <remarks>Set license path to forse the path where license files are searched for
    /// </remarks>
    /// <example>
    ///  <code> LicenseCheck.LicensePath</code>
    /// </example>  
    public static string LicensePath
    {
      get
      {
        return inputParams.LicenseFilePath;
      }
      set
      {
        inputParams.LicenseFilePath = value;
      }
    }

    /// <summary>
    /// Overrides (not adds) license servers for the check.
    /// </summary>
    /// <param name="licenseServers">The license servers.</param>
    public static void SetLicenseServers(List<string> licenseServers)
    {
      inputParams.aditionalLicenseServers.Clear();
      // licenseServers must not be null: Distinct throws, and by then the previous entries have
      // already been removed.
      inputParams.aditionalLicenseServers.AddRange(licenseServers.Distinct());
    }

    /// <summary>
    /// Gets License servers from the license check.
    /// </summary>
    /// <returns>License servers, which were rechable, taken from the license or updated by SetLicenseServers function.</returns>
    public static List<string> GetLicenseServers()
    {
      // Reflects the servers from the last license output, one info entry per server, which may
      // differ from what SetLicenseServers passed.
      return GetInfoList()
        .Where(kv => kv.Key == LicenseConstants.Key_LicenseServer)
        .Select(kv => kv.Value).ToList();
    }

    /// <summary>
    /// Overrides (not adds) ping servers for the check.
    /// </summary>
    /// <param name="pingServers">The ping servers.</param>
    public static void SetPingServers(List<string> pingServers)
    {
      inputParams.aditionalPingServers.Clear();
      inputParams.aditionalPingServers.AddRange(pingServers.Distinct());
    }

    public static List<string> GetPingServers()
    {
      return GetInfoList()
        .Where(kv => kv.Key == LicenseConstants.Key_PingServer)
        .Select(kv => kv.Value).ToList();
    }

    #endregion Public Licenserver handling

    #region Public License-Information

    /// <summary>
    /// Version of the dll
    /// </summary>
    public static int DllVersion
    {
      get
      {
        if(_dllVersion == -1)
        {
          try
          {
            _dllVersion = Marshalling.ProductVersion();
          }
          catch (Exception e)
          {
            OnLogLicense("LicenseCheck.DllVersion", LogLicenseEventType.Error, e);
          }
        }
        return _dllVersion;
      }
    }

    /// <summary>
    /// Returns the date of the last successful license check with the license server.<br></br>
    /// Which is emmitted to the Server
    /// </summary>
    /// <returns>date of the last successful license check.</returns>
    public static DateTime? LastOnlineCheck
    {
      get
      {
        return GetDate("_lastOnlineActivation");
      }
    }

    /// <summary>
    /// Returns the defined date of the next licensestatus check with the license server<br></br>
    /// that is the next mandatory check date after a positive (or negative after grace days)
    /// license checkout.
    /// </summary>
    /// <returns>the next online check date or null, if not informed from server.</returns>
    public static DateTime? NextOnlineCheck
    {
      get
      {
        return GetDate("_nextOnlineActivation");
      }
    }

    /// <summary>
    /// Returns the mandatory date for the next licensestatus check with the license server<br></br>
    /// if the date returned out (after grace days), each check (ie by ForceInternetCheck) fails
    /// and the licensing disabled. 
    /// </summary>
    /// <returns>the mandatory online check date or null</returns>
     public static DateTime? MandatoryNextOnlineCheck
    {
      get
      {
        // NextOnlineCheck plus GraceDays; for example, 7 grace days move the date one week later.
        // Missing grace days count as 0.
        var dt = NextOnlineCheck;
        if (dt != null)
          dt = dt.Value.AddDays(GraceDays);
        return dt;
      }
    }

    /// <summary>
    /// Returns true, if the license key was deactivated (downgrade)
    /// after a succesfull license key deactivation attempt.
    /// key remains active until time expires, but has no quantity.
    /// </summary>
    /// <returns>true, if the license key was deactivated.</returns>
    public static bool IsLicenseKeyDeactivated
    {
      get
      {
        // String.Compare sorts null below any string, so a missing entry gives false. The
        // comparison ignores case, so "FALSE" also counts.
        return (String.Compare(GetInfo("active"), "false", true) == 0);
      }
    }


    /// <summary>
    /// Returns the license key used in the client
    /// </summary>
    /// <returns>the license key used in the client</returns>
    public static string LicenseKey
    {
      get
      {
        return GetInfo("_serialKey");
      }
    }

    /// <summary>
    /// Returns the company the license belongs to
    /// </summary>
    /// <returns>company of the license</returns>
    public static string Company
    {
      get 
      {
        return GetInfo("ud_company");
      }
      set
      {
        SetParam("ud_company", value);
      }
    }

    /// <summary>
    /// Returns email the license belongs to
    /// </summary>
    /// <returns>email of the license</returns>
    public static string Email
    {
      get
      {
        return GetInfo("ud_email");
      }
      set
      {
        SetParam("ud_email", value);
      }
    }

    /// <summary>
    /// Username of the license
    /// </summary>
    /// <returns>username of the license</returns>
    public static string UserName
    {
      get
      {
        return GetInfo("ud_userName");
      }
      set
      {
        SetParam("ud_userName", value);
      }
    }
    
    /// <summary>
    /// Gets or sets the program version.
    /// </summary>
    /// <value>
    /// The program version.
    /// </value>
    public static string ProgramVersion
    {
      get
      {
        return GetInfo("ud_programVersion");
      }
      set
      {
        SetParam("ud_programVersion", value);
      }
    }

    /// <summary>
    /// The licence settings the program sets (the hardware changes allowed)
    /// </summary>
    public static MiteRio.License.ZalveTo Settings { get; } = new MiteRio.License.ZalveTo(string.Empty, string.Empty, string.Empty);

    /// <summary>
    /// Returns the project key of the license
    /// </summary>
    /// <returns>project key of the license</returns>
    public static string ProjectKey
    {
      get
      {
        // The getter reads the license output while the setter writes the client input, so a set
        // value appears only after the next dll call.
        return GetInfo("clientProjectKey");
      }
      set
      {
        inputParams.ProjectKey = value;
      }
    }

    /// <summary>
    /// Returns the project name of the license
    /// </summary>
    /// <returns>project name of the license</returns>
    public static string ProjectName
    {
      get
      {
        return GetInfo("clientProject");
      }
      set
      {
        inputParams.ProjectName = value;
      }
    }

    /// <summary>
    /// Tag1 of the license
    /// </summary>
    /// <returns>Tag1 of the license</returns>
    public static string Tag1
    {
      get
      {
        return GetInfo("tag1");
      }
    }

    /// <summary>
    /// Tag2 of the license
    /// </summary>
    /// <returns>Tag2 of the license</returns>
    public static string Tag2
    {
      get
      {
        return GetInfo("tag2");
      }
    }

    /// <summary>
    /// Tag3 of the license
    /// </summary>
    /// <returns>Tag3 of the license</returns>
    public static string Tag3
    {
      get
      {
        return GetInfo("tag3");
      }
    }

    /// <summary>
    /// project Tag1 of the license
    /// </summary>
    /// <returns>project Tag1 of the license</returns>
    public static string ProjectTag1
    {
      get
      {
        return GetInfo("projectTag1");
      }
    }

    /// <summary>
    /// Get, whether this licnese is installed on a terminal server or not
    /// </summary>
    public static bool IsTerminalServer
    {
      get
      {
        return string.Compare(GetInfo("ud_terminalServer"), "true", ignoreCase:true) == 0;
      }
      set
      {
        // bool.ToString gives "True" or "False"; the getter compares without case, so either
        // matches.
        SetParam("ud_terminalServer", value.ToString());
      }
    }

    /// <summary>
    /// Returns true, if there is any activation item activated in the license
    /// </summary>
    /// <returns>true, if there is any activation item</returns>
    public static bool HasActivationItem
    {
      get
      {
        return GetActivationItems().Any();
      }
    }

    /// <summary>
    /// Number of floating licenses available with this license
    /// </summary>
    public static int TotalLicenses
    {
      get
      {
        // -1 marks an unknown count, which keeps it apart from zero seats.
        return GetNumber("_nrTotalLicenses", -1);
      }
    }

    /// <summary>
    /// Number of floating licenses that are currently used with this license
    /// </summary>
    public static int TotalUsedLicenses
    {
      get
      {
        // -1 marks an unknown count, as with TotalLicenses.
        return GetNumber("_nrUsedLicenses", -1);
      }
    }

    /// <summary>
    /// Number of grace days allowed after connection has not been possible to license server
    /// </summary>
    /// <returns></returns>
    public static int GraceDays
    {
      get
      {
        return GetNumber("_graceDays", 0);
      } 
    }
      

    /// <summary>
    /// true if the license is active
    /// </summary>
    public static bool IsActivated
    {
      get
      {
        return (0==String.Compare(GetInfo("_isActive"), "true", true));
      }
    }

    /// <summary>
    /// true if the license is a demo license
    /// </summary>
    public static bool IsDemo
    {
      get
      {
        return String.Compare(GetInfo("demo"), "true", true) == 0;
      }
    }

    #endregion Public License-Information
  }

 



}
