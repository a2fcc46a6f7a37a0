using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using CyvaTec.InteropDLL;

namespace CyvaTec
{
    public class ActivationItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="activationItemId"></param>
        /// <param name="container"></param>
        public ActivationItem(string activationItemId, Dictionary<string, string> container)
        {
            ActivationItemId = activationItemId;
            Container = container;
        }

        /// <summary>
        /// The full un-encoded key value pairs from the activation server
        /// </summary>
        public Dictionary<string, string> Container { get; private set; }

        /// <summary>
        /// The encoded activation item id string, intended to be human readable and used
        /// to override the message
        /// </summary>
        public string ActivationItemId { get; private set; }

        /// <summary>
        /// The module that is being activated by this item
        /// </summary>
        public string Module 
        {
            // Throws KeyNotFoundException when the container has no "module" entry.
            get
            {
                return Container["module"];
            }
        }

        /// <summary>
        /// If null, the activation item does not have an expiration date (perpetual license)
        /// </summary>
        public DateTime? Expiration
        {
            get
            {
                string expDateEncoded;
                // A missing "expiration" key means a perpetual license, so the result is null; a
                // present key is parsed by LicenseParsers.GetDate.
                if (Container.TryGetValue("expiration", out expDateEncoded))
                {
                    return LicenseParsers.GetDate(expDateEncoded);
                }

                return null;
            }
        }
    }
}
