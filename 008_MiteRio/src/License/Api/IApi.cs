/*
 * Contract for one license web-service call: Execute returns an int and fills response pairs, with
 * URL and timeouts configurable.
 */
using MiteRio.License.WebServiceStubs;
using System;

namespace MiteRio.License.Api
{
    public interface IApi
    {
        int Execute(out nameValuePair[] response);
        String Name();
        String Url(bool enforceHttps = true);
        String Format();
        executeRequest License();
        void Timeouts(TimeSpan open, TimeSpan close, TimeSpan send, TimeSpan receive);
    }
}
