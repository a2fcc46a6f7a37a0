/*
 * Holds one finished Task for synchronous methods to return without allocating a new one.
 */
using System.Threading.Tasks;

namespace GarlaLio.Extensions
{
    public static class CompletedTask
    {
        public static readonly Task Instance = Task.FromResult(0);
    }
}
