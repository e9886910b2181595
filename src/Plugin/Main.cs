/*
 * Run and Stop have empty bodies, so calling either does nothing.
 */
using System;
using System.Collections.Generic;

namespace Plugin
{
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
        }

        public static void Stop()
        {
        }
    }
}
