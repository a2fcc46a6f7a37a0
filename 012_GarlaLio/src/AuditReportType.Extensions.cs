/*
 * Answers whether a derived condition holds for a set of AuditReportType flags. IncludesFlag
 * receives the flags describing a report and a second AuditReportType value naming the condition
 * to test. For each value listed in its switch, it computes the answer from several source flags.
 * For any other value, it falls back to a plain bit test. Many cases reuse others by calling
 * IncludesFlag again, above all ShowStatusReportChecked, and the two own-evaluation cases share
 * the private helper ShowOwnEvaluationShort. Nothing is stored between calls, so calls can be made
 * in any order.
 */
using GarlaLio.Constants;

internal static class AuditReportTypeExtensions
{
    /// <summary>
    /// The value argument selects a rule rather than a bit to look up, so the named cases never
    /// test their own bit in source. The recursive calls shown all reach a case that does not
    /// recurse back, so a new delegation that points back into its caller would recurse without
    /// end.
    /// </summary>
    public static bool IncludesFlag(this AuditReportType source, AuditReportType value)
    {
        switch (value)
        {
            case AuditReportType.OwnEvaluationShort:
                return ShowOwnEvaluationShort(source);
            case AuditReportType.OwnEvaluationLong:
                // Defined as the negation of the short form, so exactly one of OwnEvaluationShort
                // and OwnEvaluationLong is true for any source.
                return !ShowOwnEvaluationShort(source);
            // The inner check matches one five-flag combination: Qualified, StatusReport,
            // RestrictionAnnualAndStatus and StatusNotPresenting, plus Compliance or
            // ComplianceFPF. It returns true there, although the fallback below would give false
            // because StatusNotPresenting is set.
            case AuditReportType.HasRestriction:
                if (source.HasFlag(AuditReportType.Qualified) && 
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.StatusNotPresenting))
                {
                    if (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                    {
                        return true;
                    }
                }
                return source.HasFlag(AuditReportType.Qualified) && !source.HasFlag(AuditReportType.StatusNotPresenting);
            // Vetoes the same five-flag combination that HasRestriction accepts. Since
            // HasRestriction otherwise returns Qualified && !StatusNotPresenting, this case always
            // equals that expression.
            case AuditReportType.HasRestriction2:
                if (source.HasFlag(AuditReportType.Qualified) && 
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.StatusNotPresenting))
                {
                    if (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                    {
                        return false;
                    }
                }
                return IncludesFlag(source, AuditReportType.HasRestriction);
            case AuditReportType.HasRestrictionAuditReport:
                // Because && binds tighter than ||, this is true when RestrictionAnnual or
                // RestrictionBalance is set.
                return source.HasFlag(AuditReportType.RestrictionAnnual) ||
                        source.HasFlag(AuditReportType.RestrictionBalance) && !source.HasFlag(AuditReportType.RestrictionAnnual);
            case AuditReportType.HasRestrictionStatus:
                return source.HasFlag(AuditReportType.StatusException);
            case AuditReportType.HasRestrictionShort:
                // First branch: a qualified ComplianceFPF report restricted only on the balance,
                // with neither status-report restriction flag set.
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.ComplianceFPF) &&
                    source.HasFlag(AuditReportType.RestrictionBalance) &&
                    !source.HasFlag(AuditReportType.RestrictionStatusReport) &&
                    !source.HasFlag(AuditReportType.RestrictionAnnualAndStatus))
                {
                    return true;
                }

                // Second branch: the five-flag combination used by HasRestriction, narrowed to
                // ComplianceFPF; plain Compliance does not qualify here.
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.StatusNotPresenting) &&
                    source.HasFlag(AuditReportType.ComplianceFPF))
                {
                    return true;
                }
                return false;
            case AuditReportType.ShowStatusReportChecked:
                // This veto runs first and overrides the fallback below. For example,
                // Qualified|RestrictionBalance|StatusReport would pass the final test but returns
                // false here.
                if (source.HasFlag(AuditReportType.Qualified) && source.HasFlag(AuditReportType.RestrictionBalance) &&
                    !source.HasFlag(AuditReportType.RestrictionAnnual) &&
                    !source.HasFlag(AuditReportType.RestrictionStatusReport) &&
                    !source.HasFlag(AuditReportType.RestrictionAnnualAndStatus))
                {
                    return false;
                }

                // A restricted status report still counts as checked when an exception or a
                // not-presenting flag is set. For example,
                // StatusReport|RestrictionStatusReport|StatusException returns true, while
                // StatusReport|RestrictionStatusReport alone reaches the last line and returns
                // false.
                if (source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionStatusReport))
                {
                    if (source.HasFlag(AuditReportType.StatusException) ||
                        source.HasFlag(AuditReportType.StatusNotPresenting))
                    {
                        return true;
                    }
                }
               
                // The eight cases that delegate to ShowStatusReportChecked inherit any change made
                // to the branches above.
                return source.HasFlag(AuditReportType.StatusReport) &&
                      !source.HasFlag(AuditReportType.RestrictionStatusReport) &&
                      !source.HasFlag(AuditReportType.RestrictionAnnualAndStatus);
            case AuditReportType.ShowStatusReportChecked2:
                return IncludesFlag(source, AuditReportType.ShowStatusReportChecked);
            case AuditReportType.ShowStatusReportCheckedDetails:
                // Details2 below delegates here, so both give the same answer.
                return IncludesFlag(source, AuditReportType.ShowStatusReportChecked) &&
                      !source.HasFlag(AuditReportType.StatusNotPresenting);
            case AuditReportType.ShowStatusReportCheckedDetails2:
                return IncludesFlag(source, AuditReportType.ShowStatusReportCheckedDetails);
            case AuditReportType.ShowRepresentation:
                return (source.HasFlag(AuditReportType.Qualified) &&
                              (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF)));
            case AuditReportType.ShowRepresentationComplianceAndNotStatusNotPresenting:
                return source.HasFlag(AuditReportType.Compliance) && !source.HasFlag(AuditReportType.StatusNotPresenting);
            case AuditReportType.ShowRepresentationComplianceFPFAndNotStatusNotPresenting:
                return source.HasFlag(AuditReportType.ComplianceFPF) && !source.HasFlag(AuditReportType.StatusNotPresenting);
            case AuditReportType.OpinionComplianceAndStatusException:
                return (source.HasFlag(AuditReportType.StatusException) &&
                     (source.HasFlag(AuditReportType.ComplianceFPF) || source.HasFlag(AuditReportType.Compliance)));
            case AuditReportType.OpinionQualifiedWithoutStatusReport:
                // Reduces to Qualified && (!ShowStatusReportChecked || StatusNotPresenting). It
                // can never be true together with OpinionQualifiedWithStatusReport, which requires
                // the opposite of both parts.
                return source.HasFlag(AuditReportType.Qualified) &&
                      (!IncludesFlag(source, AuditReportType.ShowStatusReportChecked) ||
                      (IncludesFlag(source, AuditReportType.ShowStatusReportChecked) && source.HasFlag(AuditReportType.StatusNotPresenting)));
            case AuditReportType.OpinionQualifiedWithStatusReport:
                // Both opinion cases are false when the status report is checked, no
                // not-presenting flag is set, and OpinionComplianceAndStatusException holds.
                return source.HasFlag(AuditReportType.Qualified) &&
                        IncludesFlag(source, AuditReportType.ShowStatusReportChecked) &&
                       !IncludesFlag(source, AuditReportType.OpinionComplianceAndStatusException) &&
                       !source.HasFlag(AuditReportType.StatusNotPresenting);
            case AuditReportType.ShowStatusReportResponsibility:
                return IncludesFlag(source, AuditReportType.ShowStatusReportChecked);
            case AuditReportType.RestrictionStatusReportOnly:
                // True when StatusException is set and neither RestrictionAnnual nor
                // RestrictionBalance is.
                return IncludesFlag(source, AuditReportType.HasRestrictionStatus) && !IncludesFlag(source, AuditReportType.HasRestrictionAuditReport);
            case AuditReportType.ShowStatusReportAdditional:
                // Extra path for annotated, annual-restricted status reports with Compliance or
                // ComplianceFPF and no exception. Otherwise, StatusException alone decides.
                if (source.HasFlag(AuditReportType.Notes) &&
                   source.HasFlag(AuditReportType.StatusReport) &&
                   source.HasFlag(AuditReportType.RestrictionAnnual) &&
                  !source.HasFlag(AuditReportType.StatusException))
                {
                    if(source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                    {
                        return true;
                    }
                }
                return source.HasFlag(AuditReportType.StatusException);
            case AuditReportType.StatusReportOk:
                return IncludesFlag(source, AuditReportType.ShowStatusReportChecked);
            case AuditReportType.StatusReportOk2:
                // The five-flag combination already has StatusNotPresenting set, so the fallback
                // below would give false anyway. The result matches
                // ShowStatusReportCheckedDetails.
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.StatusNotPresenting))
                {
                    if (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                    {
                        return false;
                    }
                }
                return IncludesFlag(source, AuditReportType.ShowStatusReportChecked) &&
                      !IncludesFlag(source, AuditReportType.StatusNotPresenting);
            case AuditReportType.CombineAuditReport:
                // With && binding tighter than ||, this is true either for annual-restricted
                // ComplianceFPF status reports or for a StatusException report carrying neither
                // compliance flag.
                return (source.HasFlag(AuditReportType.RestrictionAnnual) && source.HasFlag(AuditReportType.StatusReport) && source.HasFlag(AuditReportType.ComplianceFPF) ||
                    (source.HasFlag(AuditReportType.StatusException) && !source.HasFlag(AuditReportType.ComplianceFPF) && !source.HasFlag(AuditReportType.Compliance)));
            case AuditReportType.StatusNotPresentingException:
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.StatusNotPresenting))
                {
                    if (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                    {
                        return true;
                    }
                }
                return false;
            case AuditReportType.StatusNotPresentingException2:
                // Three routes give true: annual-only restriction with ComplianceFPF, the combined
                // restriction with ComplianceFPFStatusException, or the
                // StatusNotPresentingException combination.
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnual) &&
                    source.HasFlag(AuditReportType.ComplianceFPF) &&
                    !source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    !source.HasFlag(AuditReportType.RestrictionStatusReport))
                {
                    return true;
                }
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.ComplianceFPFStatusException))
                {
                    return true;
                }
                return IncludesFlag(source, AuditReportType.StatusNotPresentingException);
            // Same veto as HasRestriction2. Otherwise, it mirrors the StatusNotPresenting bit.
            case AuditReportType.StatusNotPresenting2:
                if (source.HasFlag(AuditReportType.Qualified) &&
                    source.HasFlag(AuditReportType.StatusReport) &&
                    source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                    source.HasFlag(AuditReportType.StatusNotPresenting))
                {
                    if (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                    {
                        return false;
                    }
                }
                return source.HasFlag(AuditReportType.StatusNotPresenting);
            case AuditReportType.MultipleReferrer:
                // Requires a qualified status report under the combined restriction, together with
                // either status-exception compliance flag.
                if (source.HasFlag(AuditReportType.Qualified) &&
                 source.HasFlag(AuditReportType.StatusReport) &&
                 source.HasFlag(AuditReportType.RestrictionAnnualAndStatus))
                {
                    if (source.HasFlag(AuditReportType.ComplianceFPFStatusException) ||
                        source.HasFlag(AuditReportType.ComplianceStatusException))
                    {
                        return true;
                    }
                }
                return false;
            case AuditReportType.AuditReportIsConform:
                // Unlike MultipleReferrer, Qualified is not required here.
                if (source.HasFlag(AuditReportType.StatusReport) &&
                 source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) &&
                 source.HasFlag(AuditReportType.ComplianceFPFStatusException))
                {
                    return true;
                }                        
                return false;
            default:
                // Enum.HasFlag is true only when every bit of value is also set in source, so
                // multi-bit members need all their bits present.
                return source.HasFlag(value);
        }
    }

    /// <summary>
    /// Decides the short own-evaluation form. Unqualified and Failed are tested before Qualified,
    /// so if both kinds are set, the first rule wins. A source with none of the three gets false,
    /// and so gets the long form.
    /// </summary>
    private static bool ShowOwnEvaluationShort(AuditReportType source)
    {
        if (source.HasFlag(AuditReportType.Unqualified) || source.HasFlag(AuditReportType.Failed))
        {
            return !source.HasFlag(AuditReportType.StatusReport);
        }

        if (source.HasFlag(AuditReportType.Qualified))
        {
            // Covers annual restriction without a status report, or restriction on both balance
            // and RestrictionPaL with no other restriction flag. Either route needs Compliance or
            // ComplianceFPF; otherwise, control continues to the checks below.
            if ((source.HasFlag(AuditReportType.RestrictionAnnual) && !source.HasFlag(AuditReportType.StatusReport)) ||
                (source.HasFlag(AuditReportType.RestrictionBalance) 
                && source.HasFlag(AuditReportType.RestrictionPaL)
                && !source.HasFlag(AuditReportType.RestrictionAnnual) &&
                !source.HasFlag(AuditReportType.RestrictionStatusReport) &&
                !source.HasFlag(AuditReportType.RestrictionAnnualAndStatus)))
            {
                if (source.HasFlag(AuditReportType.Compliance) || source.HasFlag(AuditReportType.ComplianceFPF))
                {
                    return true;
                }
            }

            // Any status-report restriction combined with StatusNotPresenting selects the short
            // form, whatever compliance flags are present.
            if (source.HasFlag(AuditReportType.RestrictionStatusReport) || source.HasFlag(AuditReportType.RestrictionAnnualAndStatus))
            {
                if (source.HasFlag(AuditReportType.StatusNotPresenting))
                {
                    return true;
                }
            }
            // Every remaining qualified source, with or without StatusException, returns false and
            // so gets the long form.
            if (source.HasFlag(AuditReportType.RestrictionStatusReport) && source.HasFlag(AuditReportType.StatusException) ||
                source.HasFlag(AuditReportType.RestrictionAnnualAndStatus) && source.HasFlag(AuditReportType.StatusException))
            {
                return false;
            }
            return false;
        }
          return false;
    }

}
