/*
 * Answers whether an AuditReportType value is compatible with another, using integer constants
 * read from EmbeddedData by numeric key rather than literals in the code. IsCompatibleWith turns
 * the target type into a case number by subtracting a stored base value, then tests flags of the
 * input value along a fixed decision path for that case. The four private helpers each read one
 * key. IsCompatibleAt and MatchesGroup let one case's result depend on another case's answer.
 */
using GarlaLio.Constants;

namespace Holders
{
    internal static class AuditReportTypeExtensions
    {
        /// <summary>
        /// Reads the flag to test from the key, casts it to AuditReportType, and leaves the bit
        /// test itself to EnumFlagCheck.HasFlag.
        /// </summary>
        private static bool Has(AuditReportType value, int key)
        {
            return EnumFlagCheck.HasFlag(value, (AuditReportType)EmbeddedData.ReadInt32(key));
        }

        /// <summary>
        /// Treats any nonzero stored int as true, so a stored 0 yields false and any other value,
        /// including negatives, yields true.
        /// </summary>
        private static bool Flag(int key)
        {
            return EmbeddedData.ReadInt32(key) != 0;
        }

        /// <summary>
        /// Converts the condition to 1 or 0 and compares it with the stored int. A stored 1 passes
        /// the condition through, a stored 0 inverts it, and any other stored value makes the
        /// result false whichever way the condition goes.
        /// </summary>
        private static bool Matches(bool condition, int key)
        {
            return (condition ? 1 : 0) == EmbeddedData.ReadInt32(key);
        }

        /// <summary>
        /// Re-enters IsCompatibleWith with a target type read from the key. A chain of these calls
        /// only ends when it reaches a case or default branch that does not call back in.
        /// </summary>
        private static bool IsCompatibleAt(AuditReportType value, int key)
        {
            return IsCompatibleWith(value, (AuditReportType)EmbeddedData.ReadInt32(key));
        }

        /// <summary>
        /// Public entry point, called as an extension method on the value being tested. The other
        /// argument only picks which rule applies; value is the one whose flags are checked.
        /// </summary>
        public static bool IsCompatibleWith(this AuditReportType value, AuditReportType other)
        {
            // The case number is the target's integer value minus the base stored at key 608. For
            // example, with a stored base B, a target of B+19 goes to case 19 and B+27 to case 27.
            // Differences outside the listed cases fall to default.
            switch ((int)other - EmbeddedData.ReadInt32(608))
            {
            case 19:
                return MatchesGroup(value);
            case 20:
                // Same group test as case 19, passed through or inverted depending on the int
                // stored at key 612.
                return Matches(MatchesGroup(value), 612);
            case 2:
                // Each && chain stops at the first missing flag, so later keys in the chain are
                // read only when every earlier test passed.
                if (Has(value, 616) && Has(value, 620) && Has(value, 624) && Has(value, 628) && (Has(value, 632) || Has(value, 636)))
                {
                    return Flag(640);
                }
                if (Has(value, 644))
                {
                    return Matches(Has(value, 648), 652);
                }
                return Flag(656);
            case 3:
                if (Has(value, 660) && Has(value, 664) && Has(value, 668) && Has(value, 672) && (Has(value, 676) || Has(value, 680)))
                {
                    return Flag(684);
                }
                // If the flag test fails, this case defers to whichever case the type stored at
                // key 688 selects.
                return IsCompatibleAt(value, 688);
            case 4:
                if (!Has(value, 692))
                {
                    if (Has(value, 696))
                    {
                        return Matches(Has(value, 700), 704);
                    }
                    return Flag(708);
                }
                return Flag(712);
            case 5:
                return Has(value, 716);
            case 6:
                if (Has(value, 720) && Has(value, 724) && Has(value, 728) && !Has(value, 732) && !Has(value, 736))
                {
                    return Flag(740);
                }
                if (Has(value, 744) && Has(value, 748) && Has(value, 752) && Has(value, 756) && Has(value, 760))
                {
                    return Flag(764);
                }
                return Flag(768);
            case 14:
                if (Has(value, 772) && Has(value, 776) && !Has(value, 780) && !Has(value, 784) && !Has(value, 788))
                {
                    return Flag(792);
                }
                if (Has(value, 796) && Has(value, 800) && (Has(value, 804) || Has(value, 808)))
                {
                    return Flag(812);
                }
                if (Has(value, 816) && !Has(value, 820))
                {
                    return Matches(Has(value, 824), 828);
                }
                return Flag(832);
            case 15:
                return IsCompatibleAt(value, 836);
            case 16:
                if (IsCompatibleAt(value, 840))
                {
                    return Matches(Has(value, 844), 848);
                }
                return Flag(852);
            case 17:
                return IsCompatibleAt(value, 856);
            case 8:
                // A nested test that returns the flag at key 868 directly only when the flag at
                // 860 is present and the flag at 864 is absent. Every other path ends in a stored
                // boolean.
                if (Has(value, 860))
                {
                    if (!Has(value, 864))
                    {
                        return Has(value, 868);
                    }
                    return Flag(872);
                }
                return Flag(876);
            case 10:
                if (Has(value, 880))
                {
                    return Matches(Has(value, 884), 888);
                }
                return Flag(892);
            case 9:
                if (Has(value, 896))
                {
                    return Matches(Has(value, 900), 904);
                }
                return Flag(908);
            case 11:
                if (Has(value, 912))
                {
                    if (!Has(value, 916))
                    {
                        return Has(value, 920);
                    }
                    return Flag(924);
                }
                return Flag(928);
            case 13:
                if (Has(value, 932))
                {
                    // Three checks made in turn: a flag on value, then two compatibility lookups
                    // against stored target types. Each failure returns its own stored boolean.
                    if (IsCompatibleAt(value, 936))
                    {
                        if (IsCompatibleAt(value, 940))
                        {
                            return Has(value, 944);
                        }
                        return Flag(948);
                    }
                    return Flag(952);
                }
                return Flag(956);
            case 12:
                // The second and third conditions recurse into IsCompatibleWith. The third is
                // negated, so the inner test runs only when value is compatible with the type at
                // key 964 and not with the type at key 968.
                if (Has(value, 960) && IsCompatibleAt(value, 964) && !IsCompatibleAt(value, 968))
                {
                    return Matches(Has(value, 972), 976);
                }
                return Flag(980);
            case 18:
                return IsCompatibleAt(value, 984);
            case 21:
                if (IsCompatibleAt(value, 988))
                {
                    return Matches(IsCompatibleAt(value, 992), 996);
                }
                return Flag(1000);
            case 22:
                if (Has(value, 1004) && Has(value, 1008) && Has(value, 1012) && !Has(value, 1016) && (Has(value, 1020) || Has(value, 1024)))
                {
                    return Flag(1028);
                }
                return Has(value, 1032);
            case 0:
                return IsCompatibleAt(value, 1036);
            case 1:
                if (Has(value, 1040) && Has(value, 1044) && Has(value, 1048) && Has(value, 1052) && (Has(value, 1056) || Has(value, 1060)))
                {
                    return Flag(1064);
                }
                if (IsCompatibleAt(value, 1068))
                {
                    return Matches(IsCompatibleAt(value, 1072), 1076);
                }
                return Flag(1080);
            case 7:
                // The outer branch is taken when any one of the three flags at keys 1084 to 1092
                // is missing. Only when all three are present does the result come from key 1116.
                if (!Has(value, 1084) || !Has(value, 1088) || !Has(value, 1092))
                {
                    if (Has(value, 1096) && !Has(value, 1100))
                    {
                        return Matches(Has(value, 1104), 1108);
                    }
                    return Flag(1112);
                }
                return Flag(1116);
            case 23:
                if (Has(value, 1120) && Has(value, 1124) && Has(value, 1128) && Has(value, 1132) && (Has(value, 1136) || Has(value, 1140)))
                {
                    return Flag(1144);
                }
                return Flag(1148);
            case 24:
                if (Has(value, 1152) && Has(value, 1156) && Has(value, 1160) && Has(value, 1164) && !Has(value, 1168) && !Has(value, 1172))
                {
                    return Flag(1176);
                }
                if (Has(value, 1180) && Has(value, 1184) && Has(value, 1188) && Has(value, 1192))
                {
                    return Flag(1196);
                }
                return IsCompatibleAt(value, 1200);
            case 25:
                if (Has(value, 1204) && Has(value, 1208) && Has(value, 1212) && Has(value, 1216) && (Has(value, 1220) || Has(value, 1224)))
                {
                    return Flag(1228);
                }
                return Has(value, 1232);
            case 26:
                if (Has(value, 1236) && Has(value, 1240) && Has(value, 1244) && (Has(value, 1248) || Has(value, 1252)))
                {
                    return Flag(1256);
                }
                return Flag(1260);
            case 27:
                if (Has(value, 1264) && Has(value, 1268) && Has(value, 1272))
                {
                    return Flag(1276);
                }
                return Flag(1280);
            // Target types that map to no listed case get a plain flag test of value against the
            // target itself, without any stored constants.
            default:
                return EnumFlagCheck.HasFlag(value, other);
            }
        }

        /// <summary>
        /// Shared by cases 19 and 20. Works through ordered groups of flag tests and returns at the
        /// first group that matches, so the order of the if blocks decides the result whenever
        /// several groups could match.
        /// </summary>
        private static bool MatchesGroup(AuditReportType value)
        {
            if (Has(value, 1284) || Has(value, 1288))
            {
                return Matches(Has(value, 1292), 1296);
            }
            if (Has(value, 1300))
            {
                // When this combined condition holds but neither flag at key 1332 nor key 1336 is
                // set, nothing is returned here, and control moves on to the next check.
                if ((Has(value, 1304) && !Has(value, 1308)) || (Has(value, 1312) && Has(value, 1316) && !Has(value, 1320) && !Has(value, 1324) && !Has(value, 1328)))
                {
                    if (Has(value, 1332) || Has(value, 1336))
                    {
                        return Flag(1340);
                    }
                }
                if ((Has(value, 1344) || Has(value, 1348)) && Has(value, 1352))
                {
                    return Flag(1356);
                }
                // Reached only when the flag at key 1300 is set. Whichever way this test goes, the
                // result is the stored boolean at key 1380 or key 1376.
                if ((!Has(value, 1360) || !Has(value, 1364)) && !Has(value, 1368))
                {
                    return Flag(1380);
                }
                return Flag(1376);
            }
            // Without the flag at key 1300, the result comes from a single stored boolean,
            // whatever other flags value carries.
            return Flag(1384);
        }
    }
}
