/*
 * Runs license commands against the shared settings and keeps the last result. Activate,
 * Deactivate, Check and GetModules each build a LicenseCommand from Settings and run it, and the
 * run's out parameter replaces the cached license. The License property runs a Check the first
 * time it is read. The async variants have no await, so they run the synchronous call on the
 * calling thread and return an already finished task.
 */
using MiteRio.License;
using MiteRio.License.Constant;
using MiteRio.LicenseCmd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MiteRio {
    public class MiteRio {
        #region members and properties
        /// <summary>
        /// settings for License behavior
        /// </summary>
        public ZalveTo Settings;

        private LicenseData _currentLicense;
        /// <summary>
        /// last result on Activation or Checking License
        /// </summary>
        public LicenseData License {
            get {
                if (_currentLicense == null) {
                    // Runs without forcing an online check, and stores its result in
                    // _currentLicense through the out parameter.
                    this.Check();
                }
                return _currentLicense;
            }
        }

        #endregion

        public MiteRio(ZalveTo settings) {
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));

        }

        #region sync
        #region activation
        public LicenseStatus Activate(string serialKey, List<string> parameterList) {
            // Settings is shared, so this serial stays in place for later Check and GetModules
            // runs, which do not set one.
            Settings.SerialKey = serialKey;
            var lCmd = new LicenseCommand(LicenseCommands.Activate, Settings);
            // Activation and deactivation pass true for the flag that Check passes as
            // forceInternetCheck.
            var status = lCmd.Run(true, out _currentLicense, parameterList);
            if (status == LicenseStatus.LicenseStatus_InvalidProject) {
                // Hands back every serial activated by this run. Deactivate overwrites
                // _currentLicense, but the caller still gets the InvalidProject status.
                this.Deactivate(serialKey, _currentLicense.Activations.Select(x => x.Serial).ToList());
            }
            return status;
        }

        public async Task<LicenseStatus> ActivateAsync(string serialKey, List<string> parameterList) {
            return Activate(serialKey, parameterList);
        }

        #endregion

        #region deactivation

        public LicenseStatus Deactivate(string serialKey, List<string> parameterList) {

            Settings.SerialKey = serialKey;
            var lCmd = new LicenseCommand(LicenseCommands.Deactivate, Settings);
            return lCmd.Run(true, out _currentLicense, parameterList);

        }

        public async Task<LicenseStatus> DeactivateSync(string serialKey, List<string> parameterList) {
            return Deactivate(serialKey, parameterList);
        }
        #endregion

        #region checking
        public LicenseStatus Check(bool forceInternetCheck = false) {
            var lCmd = new LicenseCommand(LicenseCommands.Check, Settings);

            var parameterList = new List<string>();
            // The first Check has no cached license, so it sends an empty serial list. Later
            // checks resend the serials of the cached activations.
            if (_currentLicense != null) {
                parameterList = _currentLicense.Activations.Select(x => x.Serial).ToList();
            }
            return lCmd.Run(forceInternetCheck, out _currentLicense, parameterList);
        }

        public async Task<LicenseStatus> CheckASync(bool forceInternetCheck = false) {
            return Check(forceInternetCheck);
        }

        #endregion

        #region GetModules
        /// <summary>
        /// check Server if customerinfo has changed
        /// </summary>
        /// <param name="forceInternetcheck">forces an online check</param>
        /// <returns>the license status</returns>
        public LicenseStatus GetModules(bool forceInternetcheck = false) {
            var lCmd = new LicenseCommand(LicenseCommands.GetModules, Settings);
            var emptyparam = new List<string>();
            // Asks for modules without sending any activation serials.
            return lCmd.Run(forceInternetcheck, out _currentLicense, emptyparam);
        }

        public async Task<LicenseStatus> GetModulesAsync(bool forceInternetcheck = false) {
            return GetModules(forceInternetcheck);
        }
        #endregion

        #endregion
    }
}
