/*
 * Stand-in for the wallet app's log class, the Java class com.galvorio.wallet.utils.log.LogC: it
 * prints each line on standard error.
 */
using System;

namespace com.galvorio.wallet.utils.log
{
    public class LogC
    {
        public static void info(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
