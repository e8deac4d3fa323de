// Stand-in for Fabric's Answers analytics: a custom event is printed.
using System;
using System.Collections.Generic;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes)
        {
            Console.WriteLine("Answers: " + eventName + " " + string.Join(", ", customAttributes));
        }
    }
}
