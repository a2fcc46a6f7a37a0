/*
 * Sends one ping to a host and reports whether the reply status was Success.
 */
using System.Net.NetworkInformation;

namespace MiteRio.Helper
{
    public static class NetworkHelper
    {
        public static bool PingHost(string nameOrAddress)
        {
            bool pingable = false;
            Ping pinger = null;
            try
            {
                pinger = new Ping();
                // Send blocks until a reply or a timeout arrives. A PingException, e.g. for a name
                // that cannot be resolved, yields false. The finally block disposes the Ping on
                // every path.
                pingable = pinger.Send(nameOrAddress).Status == IPStatus.Success;
            }
            catch (PingException)
            {
                return false;
            }
            finally
            {
                if (pinger != null)
                {
                    pinger.Dispose();
                }
            }

            return pingable;
        }
    }
}
