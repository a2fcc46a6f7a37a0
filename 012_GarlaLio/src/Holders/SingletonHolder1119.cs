/*
 * Holds one process-wide Activation in a static field, which stays null until assigned.
 */
using MiteRio.License.Data;

namespace Holders {
    internal sealed class SingletonHolder1119 {
        internal static Activation CurrentActivation;
    }
}
