using System;
using System.IO;
using Xunit;

// Counters, output mode and the Leonardo caches are static, and every sort writes to Console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProofsAndAlgorithms.Tests
{
    static class Capture
    {
        public static string Run(Action action)
        {
            TextWriter original = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }
            return writer.ToString();
        }
    }
}
