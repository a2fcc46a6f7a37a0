/*
 * Runs one-time window setup, passing a relative URI to StaticHolder1403.Load.
 */
using System;
using System.Windows;

using Holders;

namespace GarlaLio
{
    internal partial class MainWindow : Window
    {
        /// <summary>
        /// Later calls return early because the flag is set before loading.
        /// </summary>
        public void InitializeComponent()
        {
            if (isInitialized)
            {
                return;
            }
            isInitialized = true;
            var resourceLocator = new System.Uri(StringPool.GetString2(41865), System.UriKind.Relative);
            StaticHolder1403.Load(this, resourceLocator);
        }
    }

}
