/*
 * Makes LightSpeed command creation read-only: each command the base interceptor creates is passed
 * through SetReadonly before it goes back to the caller. Whatever SetReadonly returns is what the
 * caller receives.
 */
using log4net;
using log4net.Config;
using Mindscape.LightSpeed.Caching;
using Mindscape.LightSpeed.Identity;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Logging;
using Mindscape.LightSpeed.Profiling;
using Mindscape.LightSpeed.Querying;
using System;
using System.Data;
using System.Linq.Expressions;
using System.Transactions;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using IsolationLevel = System.Data.IsolationLevel;

namespace GarlaLio.Helpers.Readonly
{
    public class LightspeedInterceptor: Interceptor
    {
        /// <summary>
        /// <see cref="Interceptor"/>
        /// </summary>
        public override IDbCommand CreateCommand(Func<IDbCommand> baseCreator)
        {
            var command = base.CreateCommand(baseCreator);
            return command.SetReadonly();
        }
    }
}
