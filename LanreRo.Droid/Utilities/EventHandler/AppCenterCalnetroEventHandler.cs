/*
 * Implements the event-handler interface by sending exceptions to App Center Crashes. The overload
 * that takes an extra object serializes that object to JSON with Newtonsoft and attaches it as a
 * property of the reported error.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Calnetro.Core.Core;

namespace LanreRo.Droid.Utilities.EventHandler
{
    public class AppCenterCalnetroEventHandler : ICalnetroEventHandler
    {
        public AppCenterCalnetroEventHandler()
        {
        }

        public void Track(string message, CalnetroEventType type = CalnetroEventType.Info)
        {
        }

        public void Track(Exception ex)
        {
            Crashes.TrackError(ex);
        }

        public void Track(Exception ex, object obj)
        {
            // The whole object becomes one JSON string under the key "object", because error
            // properties are a string-to-string map.
            var properties = new Dictionary<string, string> {
                { "object", Newtonsoft.Json.JsonConvert.SerializeObject(obj) }
            };

            Crashes.TrackError(ex, properties);
        }

        public void Track(string name, string message, CalnetroEventType type = CalnetroEventType.Info)
        {
        }

        public void Track(string name, Dictionary<string, string> param, CalnetroEventType type = CalnetroEventType.Info)
        {
        }

        public void Identify(string uid, Dictionary<string, string> param)
        {
            
        }
    }
}
