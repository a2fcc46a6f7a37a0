/*
 * Returns a policy object for a requested Type, typed as object.
 */
using System;
using Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Generator.Model
{
    public interface IPolicyProvider
    {
        object GetPolicy(Type policyType);
    }
}
