/*
 * Wraps the native license library: P/Invoke declarations, helpers that fill a native
 * input-parameter object from an InputParamWrapper, and helpers that copy a native license-data
 * object into an OutputDataWrapper. CreateInputParams fills the input handle in a fixed order of
 * calls, and the Product* entry points take such a handle and return a native pointer.
 * PopulateOutputData reads the status from a license-data pointer, then reads each native
 * container through GetContainerList or GetContainerDict. Those helpers copy key/value strings
 * into StringBuilder buffers sized by library constants and re-encode the values. ObjectDumper
 * turns the filled wrapper into indented text for debugging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using MiteRio.License.Constant;

namespace CyvaTec.InteropDLL
{
    /// <summary>
    /// Inter-op layer for LicenseCheck.dll
    /// </summary>
    internal static class Marshalling
    {
        public const string DLL_PATH = "LicenseCheck.dll";  // expected to be in exe folder
        public const string DLL_NAME = "LicenseCheck";      // used when string literal is unavailable

        #region Marshalling for DLL functions

        /// <summary>
        /// Every import uses stdcall with Unicode strings, so each managed string reaches the
        /// library as a wide-character pointer.
        /// </summary>
        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr ProductRegister(IntPtr inputParams);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr ProductCheck(IntPtr inputParams);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr ProductGetModules(IntPtr inputParams);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr ProductGetActivationItemStates(IntPtr inputParams);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern IntPtr ProductSetDefaults(IntPtr inputParams);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int ProductVersion();

        /// <summary>
        /// The c# side InputParams wrapper object contains the list of property values which will be used
        /// to create the native LicenseClient::InputParams object, using the InputParameter functions below
        /// </summary>
        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_Create(out IntPtr inputParams);

        /// <summary>
        /// The handle is passed by ref, so the native side can write back to the caller's variable.
        /// </summary>
        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_Dispose(ref IntPtr inputParams);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_SetCmd(IntPtr inputParams, [MarshalAs(UnmanagedType.LPWStr)]string cmd, int internetCheckMode);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_AddKeyValue(IntPtr inputParams, [MarshalAs(UnmanagedType.LPWStr)]string key, [MarshalAs(UnmanagedType.LPWStr)]string val);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_SetSerial(IntPtr inputParams, [MarshalAs(UnmanagedType.LPWStr)]string serial);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_SetLicensePath(IntPtr inputParams, [MarshalAs(UnmanagedType.LPWStr)]string licenseFilePath);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_SetProject(IntPtr inputParams, [MarshalAs(UnmanagedType.LPWStr)]string projectKey, [MarshalAs(UnmanagedType.LPWStr)]string projectName);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int InputParams_SetProxy(IntPtr inputParams, [MarshalAs(UnmanagedType.LPWStr)]string proxy, int proxyPort, [MarshalAs(UnmanagedType.LPWStr)]string proxyUser, [MarshalAs(UnmanagedType.LPWStr)]string proxyPass, int proxyType);

        /// <summary>
        /// The returned LicenseData object should be inspected via the API below,
        /// then be released with LicenseData_Dispose
        /// </summary>
        /// <param name="licenseData"></param>
        /// <returns></returns>
        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_Dispose(ref IntPtr licenseData);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern LicenseStatus LicenseData_GetLastStatus(IntPtr licenseData);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_IsActive(IntPtr licenseData);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_GetInfo(IntPtr licenseData, out IntPtr container);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_GetModules(IntPtr licenseData, out IntPtr container);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_GetAllActivationItemStates(IntPtr licenseData, out IntPtr container);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_GetActivationItemCount(IntPtr licenseData);

        /// <summary>
        /// The id is copied into outUniqueId; inOutUniqueIdSize goes in as that buffer's capacity
        /// and, being by ref, may come back changed.
        /// </summary>
        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int LicenseData_GetActivationItem(IntPtr licenseData, int index, StringBuilder outUniqueId, ref int inOutUniqueIdSize, out IntPtr container);

        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int Container_GetCount(IntPtr container);

        /// <summary>
        /// Each of the key and value buffers gets its capacity through the matching by-ref size,
        /// which the call may overwrite.
        /// </summary>
        [DllImport(DLL_PATH, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        public static extern int Container_GetKeyValue(IntPtr container, int index, StringBuilder outKey, ref int inOutKeySize, StringBuilder outVal, ref int inOutValSize);

        #endregion

        #region Container functions

        /// <summary>
        /// Uses the container interface to retrieve all the key value pairs as a list
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public static List<KeyValuePair<string,string>> GetContainerList(IntPtr container)
        {
            // Entries are kept in native index order, and duplicate keys stay as separate pairs.
            List<KeyValuePair<string, string>> kvps = new List<KeyValuePair<string,string>>();
            int size = Marshalling.Container_GetCount(container);
            for (int i = 0; i < size; i++)
            {

                // The sizes are reset to the maximums on every pass because the call receives them
                // by ref and may change them; the StringBuilder capacities match these sizes.
                int inKeySize = LicenseConstants.LIC_MAX_STR_KEY_LEN;
                StringBuilder outKey = new StringBuilder(inKeySize);
                int inValSize = LicenseConstants.LIC_MAX_STR_VAL_LEN;
                StringBuilder outVal = new StringBuilder(inValSize);
                int status = Marshalling.Container_GetKeyValue(container, i, outKey, ref inKeySize, outVal, ref inValSize);
                // An entry whose read fails is dropped without error, so the list can be shorter
                // than Container_GetCount.
                if (status != 0)
                {
                    continue;
                }
                // Only the value is re-encoded; the key is used as returned.
                string value = StringEncode(outVal.ToString());
                kvps.Add(new KeyValuePair<string, string>(outKey.ToString(), value));
            }
   
            return kvps;
        }

        /// <summary>
        /// StringEncode
        /// As far as I can tell, the library is giving us strings in Default encoding, but we need UTF8.
        /// If the conversion produces replacement characters, the input is returned unchanged.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string StringEncode(string input)
        {
            string converted = String.Empty;
            try
            {
                // The characters are turned back into bytes with Encoding.Default, and those bytes
                // are then read as UTF-8. For example, text whose UTF-8 bytes were widened one
                // byte per character comes back as the intended characters.
                byte[] bytes = Encoding.Default.GetBytes(input);
                converted = Encoding.UTF8.GetString(bytes);
                // Bytes that are not valid UTF-8 decode to U+FFFD, so any such character means the
                // text was not UTF-8 and the original string is kept. An input that already holds
                // U+FFFD is kept as well.
                if (converted.Contains("\uFFFD"))
                {
                    converted = input;
                }
            }
            catch
            {

            }

            // If any step throws, the method returns the empty string it started with.
            return converted;
        }

        public static string StringEncode(string input, Encoding from, Encoding to, bool convert = true)
        {
            // Null or empty input returns at once, before the encodings are checked, so null
            // encodings are not rejected in that case.
            if (String.IsNullOrEmpty(input))
            {
                return String.Empty;
            }

            if (from == null || to == null)
            {
                throw new ArgumentException("Encoding of 'from' or 'to' is null");
            }

            string returnString = String.Empty;

            byte[] inputb = from.GetBytes(input);
            // With convert set, the bytes are transcoded from one encoding to the other, so
            // characters are kept where the target can represent them. Otherwise the source bytes
            // are simply decoded as the target encoding, which reinterprets them.
            if (convert) // convert between
            {
                var inputbc = Encoding.Convert(from, to, inputb);
                returnString = to.GetString(inputbc);
            }
            else // just write out to the new encoding format
            {
                returnString = to.GetString(inputb);
            }

            return returnString;

        }

        /// <summary>
        /// Uses the container interface to retrieve all the key value pairs as a dictionary
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetContainerDict(IntPtr container)
        {
            List<KeyValuePair<string, string>> kvps = GetContainerList(container);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> kvp in kvps)
            {
                // The indexer overwrites, so when a key repeats the last value wins. For example,
                // pairs (a,1) then (a,2) give a → 2.
                dict[kvp.Key] = kvp.Value;
            }

            return dict;
        }

        #endregion

        #region InputParams High Level

        /// <summary>
        /// This function calls into the underlying inputparams API above to create, populate, and return an inputparams object
        /// </summary>
        /// <param name="inputParamWrapper"></param>
        /// <returns></returns>
        public static IntPtr CreateInputParams(InputParamWrapper inputParamWrapper)
        {
            IntPtr input = IntPtr.Zero;
            InputParams_Create(out input);

            // Maps the two flags to the tri-state mode the library takes: 0 by default, 1 to force
            // a check, -1 to prevent one. The prevent flag is tested last, so it wins if both
            // flags are set.
            int forceInternetCheck = 0;
            if (inputParamWrapper.ForceInternetCheck)
                forceInternetCheck = 1;
            if (inputParamWrapper.PreventInternetCheck)
                forceInternetCheck = -1;
            InputParams_SetCmd(input, inputParamWrapper.Cmd, forceInternetCheck);

            // default
            if (string.IsNullOrEmpty(inputParamWrapper.Cmd))
            {
                // The default is also written to commandParameters, so it still reaches the native
                // object as a key/value pair in the loop below, even though SetCmd has already
                // received the empty command.
                inputParamWrapper.Cmd = "check";
                inputParamWrapper.commandParameters["cmd"] = "check";
            }

            // all custom params
            foreach (KeyValuePair<string, string> kvp in inputParamWrapper.userParameters)
            {
                InputParams_AddKeyValue(input, kvp.Key, kvp.Value);
            }

            // Each extra license server is added under the same key, one pair per server.
            foreach (string server in inputParamWrapper.aditionalLicenseServers)
            {
                InputParams_AddKeyValue(input, LicenseConstants.Key_LicenseServer, server);
            }

            // Ping servers get the index appended to the key, so three servers are sent with
            // suffixes 0, 1 and 2 in list order.
            for (int i = 0; i < inputParamWrapper.aditionalPingServers.Count; i++)
            {
                string server = inputParamWrapper.aditionalPingServers[i];
                InputParams_AddKeyValue(input, LicenseConstants.Key_PingServer + i, server);
            }

            // command parameters and debug parameters must have been flagged as special by adding them
            // in their respective collections
            foreach (KeyValuePair<string, string> kvp in inputParamWrapper.commandParameters.Union(inputParamWrapper.debugParameters))
            {
                // Union removes only pairs that are equal in both key and value. A key found in
                // both collections with different values is sent twice, first with the command
                // value.
                InputParams_AddKeyValue(input, kvp.Key, kvp.Value);
            }

            // The proxy type enum is passed as its integer value.
            InputParams_SetProxy(input, inputParamWrapper.ProxyHost, inputParamWrapper.ProxyPort, inputParamWrapper.ProxyUser, inputParamWrapper.ProxyPass, (int)inputParamWrapper.ProxyType);

            // The serial is only set when one is given; the license path and project are always
            // passed, even when empty.
            if (!String.IsNullOrEmpty(inputParamWrapper.Serial))
            {
                InputParams_SetSerial(input, inputParamWrapper.Serial);
            }
            InputParams_SetLicensePath(input, inputParamWrapper.LicenseFilePath);
            InputParams_SetProject(input, inputParamWrapper.ProjectKey, inputParamWrapper.ProjectName);

            return input;
        }

        public static void PopulateOutputData(IntPtr publicLicenseData, OutputDataWrapper outputData)
        {
            // first check the status
            outputData.status = Marshalling.LicenseData_GetLastStatus(publicLicenseData);
            // lastError is given the same status just read, so the two fields agree after
            // population.
            outputData.lastError = outputData.status;

            // next pull out the data that doesn't change over the application lifetime
            IntPtr licInfo = IntPtr.Zero;
            // Info and modules are copied as lists, which keeps any duplicate keys in native
            // order.
            Marshalling.LicenseData_GetInfo(publicLicenseData, out licInfo);
            outputData.info = Marshalling.GetContainerList(licInfo);
            
            IntPtr licInfoModules = IntPtr.Zero;
            Marshalling.LicenseData_GetModules(publicLicenseData, out licInfoModules);
            outputData.moduleInfos = Marshalling.GetContainerList(licInfoModules);

            // populate valid activation items (will be empty for invalid licenses)
            List<ActivationItem> items = new List<ActivationItem>();

            // Items whose read fails are skipped, so activationItems can hold fewer entries than
            // itemCount.
            int itemCount = Marshalling.LicenseData_GetActivationItemCount(publicLicenseData);
            for (int i = 0; i < itemCount; i++)
            {     
                // The buffer size is reset on each pass because the call receives it by ref and
                // may change it.
                int idLength = LicenseConstants.LIC_MAX_STR_VAL_LEN; // not all array elements in inOutUniqueId may be used
                StringBuilder outId = new StringBuilder(idLength);
                IntPtr itemContainer = IntPtr.Zero;

                int status = Marshalling.LicenseData_GetActivationItem(publicLicenseData, i, outId, ref idLength, out itemContainer);
                if (status != 0)
                {
                    continue;
                }

                // Each item's container becomes a dictionary, so a repeated key within one item
                // keeps only its last value.
                Dictionary<string, string> container = Marshalling.GetContainerDict(itemContainer);
                items.Add(new ActivationItem(outId.ToString(), container));
            }

            outputData.activationItems = items;

            // populate all items states (including non-valid both deactivated and non-activated)
            IntPtr ai = IntPtr.Zero;
            // Unlike activationItems, this list of states also includes items that are not valid.
            Marshalling.LicenseData_GetAllActivationItemStates(publicLicenseData, out ai);
            outputData.allActivationItemStates = Marshalling.GetContainerList(ai);
        }
    }

    #endregion

    #region Object Dumper

    /// <summary>
    /// From the c# 3 in nutshell book, http://www.amazon.com/C-3-0-Nutshell-Third-Joseph/dp/0596527578, borrowed for our purposes
    /// </summary>
    public class ObjectDumper
    {
        /// <summary>
        /// level is the current nesting while writing; depth is the limit past which nested objects
        /// print as "...".
        /// </summary>
        private int level;
        private int depth;
        private TextWriter writer;

        public static void Write(object element)
        {
            // A depth of 0 still prints a scalar but turns any object or collection at the top
            // into "...".
            Write(element, 0);
        }

        public static void Write(object element, int depth)
        {
            Write(element, depth, Console.Out);
        }

        public static void Write(object element, int depth, TextWriter log)
        {
            ObjectDumper dumper = new ObjectDumper(depth);
            dumper.writer = log;
            // The first call indents at level 0, which writes no spaces.
            dumper.WriteObject(element, true);
        }

        private ObjectDumper(int depth)
        {
            this.depth = depth;
        }

        private void Write(string s)
        {
            if (s != null)
            {
                writer.Write(s);
            }
        }

        private void WriteLine()
        {
            writer.WriteLine();
        }

        private void WriteLine(string s)
        {
            writer.WriteLine(s);
        }

        private void WriteIndent()
        {
            // Each nesting level adds two spaces.
            for (int i = 0; i < level; i++)
            {
                writer.Write("  ");
            }
        }

        private List<KeyValuePair<string,object>> GetObjectPropAndVals(object element)
        {
            List<KeyValuePair<string, object>> propAndVals = new List<KeyValuePair<string,object>>();
            // Reads every public instance member, but only fields and properties are kept; for
            // each, the name is paired with its current value.
            MemberInfo[] mis = (element.GetType()).GetMembers(BindingFlags.Instance | BindingFlags.Public);

            // dump fields
            foreach (var mi in mis)
            {
                FieldInfo fi = mi as FieldInfo;
                PropertyInfo pi = mi as PropertyInfo;
                if (fi != null || pi != null)
                {
                    var name = mi.Name;
                    // A property getter is run here, so any side effects or exceptions from it
                    // happen during the dump.
                    var val = fi != null ? fi.GetValue(element) : pi.GetValue(element, null);
                    propAndVals.Add(new KeyValuePair<string, object>(name, val));
                }
            }

            return propAndVals;
        }

        private void WriteObject(object obj, bool indent)
        {
            // Member values are written with indent off because their indent and name are already
            // on the line.
            if (indent)
                WriteIndent();

            if (obj == null)
            {
                Write("null");
            }
            else if (obj is DateTime)
            {
                // DateTime is tested before ValueType because it is a value type too; this branch
                // prints it as a short date instead of its full ToString form.
                Write(((DateTime)obj).ToShortDateString());
            }
            else if (obj is ValueType || obj is string)
            {
                // Strings are caught here before the IEnumerable branch, since a string is also
                // enumerable and would otherwise be written one character at a time.
                Write(obj.ToString());
            }
            else if (level < depth)
            {
                // Collections and objects are only expanded while level is below depth. For
                // example, with depth 1 a top-level object lists its members, but a nested object
                // among them prints as "...".
                if (obj is System.Collections.IEnumerable)
                {
                    WriteLine("[");
                    foreach (object o in obj as System.Collections.IEnumerable)
                    {
                        // level is raised around each child so its lines are indented one step
                        // deeper, then lowered again so the closing bracket lines up with the
                        // opening one.
                        level++;
                        WriteObject(o, true);
                        WriteLine(", ");
                        level--;
                    }
                    WriteIndent();
                    Write("]");
                }
                else
                {
                    WriteLine("{");
                    var proppairs = GetObjectPropAndVals(obj);
                    foreach (var pair in proppairs)
                    {
                        level++;
                        WriteIndent();
                        Write(pair.Key);
                        Write("=");
                        // The value is written right after "name=", and it is expanded under the
                        // same depth rule.
                        WriteObject(pair.Value, false);
                        WriteLine();
                        level--;
                    }
                    WriteIndent();
                    Write("}");
                }
            }
            else
            {
                // Marks an object or collection cut off by the depth limit.
                Write("...");
            }
        }
    }

    #endregion

    #region Output data

    /// <summary>
    /// Holds the data read back from a native LicenseData object
    /// </summary>
    internal class OutputDataWrapper
    {
        public LicenseStatus status;

        public bool IsActive { get; set; }

        public string DumpToString()
        {
            StringWriter stringWriter = new StringWriter();
            // Depth 10 lets the wrapper, its lists, their pairs and the activation items'
            // containers be expanded fully.
            ObjectDumper.Write(this, 10, stringWriter);
            return stringWriter.ToString();
        }

        /// <summary>
        /// The lists start empty, so the wrapper can be dumped or read before it is populated
        /// without meeting null lists.
        /// </summary>
        public LicenseStatus lastError = LicenseStatus.LicenseStatus_Ok;
        public List<KeyValuePair<string, string>> info = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> moduleInfos = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> allActivationItemStates = new List<KeyValuePair<string, string>>();
        public List<ActivationItem> activationItems = new List<ActivationItem>();
    }

    #endregion
}
