/*
 * Implements the event-handler interface by writing events, exceptions and identify calls to the
 * console. Exceptions go through DumpExceptionInfo, which prints the throwing type and method, the
 * message, the stack trace and any entries in the exception's Data. An aggregate exception is
 * printed once for the wrapper and then once for each inner exception. The overload that takes an
 * object stores the object's JSON in Data before delegating, so it appears in that dump.
 */
using System;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using Calnetro.Core.Core;

namespace LanreRo.Droid.Utilities.EventHandler
{
    public class DebugCalnetroEventHandler : ICalnetroEventHandler
    {
        public DebugCalnetroEventHandler()
        {
        }

        public void Track(string message, CalnetroEventType type = CalnetroEventType.Info)
        {
            Console.WriteLine($"{type}: {message}");
        }

        public void Track(Exception ex)
        {
            // Only direct inner exceptions are dumped. A nested AggregateException is printed as
            // one entry and not expanded further.
            if (ex is AggregateException)
            {
                DumpExceptionInfo(ex);

                var iex = (AggregateException)ex;

                foreach (var innerEx in iex.InnerExceptions)
                    DumpExceptionInfo(innerEx);
            }
            else
                DumpExceptionInfo(ex);
        }

        public void Track(Exception ex, object obj)
        {
            // This changes the caller's exception and replaces any existing "object" entry in its
            // Data.
            ex.Data["object"] = JsonConvert.SerializeObject(obj);
            Track(ex);
        }

        void DumpExceptionInfo(Exception ex)
        {
            var dataInfo = "";
            foreach (DictionaryEntry item in ex.Data)
                dataInfo += item.Key + ":" + item.Value + Environment.NewLine;

            // The "Data:" header is added only when at least one entry was appended.
            if(!String.IsNullOrEmpty(dataInfo))
                dataInfo = "Data:" + Environment.NewLine + dataInfo;

            // When TargetSite is null, both names fall back to empty, and the line starts with a
            // lone period.
            Console.WriteLine($"{ex.TargetSite?.DeclaringType?.Name ?? ""}.{ex.TargetSite?.Name ?? ""} - {ex.Message}{Environment.NewLine}{ex.StackTrace}{dataInfo}");
        }

        public void Track(string name, string message, CalnetroEventType type = CalnetroEventType.Info)
        {
            Console.WriteLine($"{type}: {name} - {message}");
        }

        public void Track(string name, Dictionary<string, string> param, CalnetroEventType type = CalnetroEventType.Info)
        {
            var parameters = "";

            foreach (var item in param)
                parameters += $"{item.Key} - {item.Value}{Environment.NewLine}";

            // Uses Write rather than WriteLine because each parameter line already ends in a
            // newline.
            Console.Write($"{type}: {name}{Environment.NewLine}{parameters}");
        }

        public void Identify(string uid, Dictionary<string, string> param)
        {
            var parameters = "";

            foreach (var item in param)
                parameters += $"{item.Key} - {item.Value}{Environment.NewLine}";

            Console.Write($"{"Identify"}: {uid}{Environment.NewLine}{parameters}");
        }
    }
}
