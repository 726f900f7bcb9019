/*
 * Fetches text from a URL and defines classes whose property names mirror the keys of two JSON
 * shapes: one of routes made of legs and steps, and one of address results with geometry.
 * GetStringFromUrl wraps a callback-based REST request in a Task. The success callback reads the
 * whole response body as the Task's result, and the error callback faults the Task. The nested
 * classes hold no logic. Each class matches one JSON object level, so deserialized data can be
 * reached from GoogleRoot or GoogleGeocode down to coordinates.
 */
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using MvvmCross.Plugins.Network.Rest;

namespace LanreRo.Droid.Utilities
{
    public class GeoHelper
    {
        /// <summary>
        /// Returns a Task that completes only when one of the request callbacks fires, not when the
        /// Task.Run body returns. Task.Run unwraps the inner tcs.Task, so callers await the
        /// response text directly, and a request error surfaces as the awaited exception.
        /// </summary>
        public static Task<string> GetStringFromUrl(string url)
        {
            return Task.Run(() =>
            {
                var client = new MvxJsonRestClient();
                // The completion source turns the callback API into a Task. TrySetResult and
                // TrySetException ignore any second completion, so a duplicate callback cannot
                // throw.
                var tcs = new TaskCompletionSource<string>();
                client.MakeRequest(
                new MvxRestRequest(
                    url, // <= URL here
                    "GET",
                    "application/json",
                    null),
                    rr =>
                    {
                        // Disposing the reader also closes the response stream once the body has
                        // been read.
                        using (var reader = new StreamReader(rr.Stream))
                        {
                            // The whole body is read into memory as one string; it is not parsed
                            // here.
                            var contents = reader.ReadToEnd();
                            tcs.TrySetResult(contents);
                        }
                    },
                    error =>
                    {
                        tcs.TrySetException(error);
                    });
                return tcs.Task;
            });
        }
        /// <summary>
        /// Every property name here and below is lower case or snake_case so that it matches its
        /// JSON key by name.
        /// </summary>
        public class Northeast
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Southwest
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Bounds
        {
            public Northeast northeast { get; set; }
            public Southwest southwest { get; set; }
        }

        public class Distance
        {
            public string text { get; set; }
            /// <summary>
            /// An integer amount that sits beside the human-readable text; the same pair appears in
            /// Duration and in the per-step classes.
            /// </summary>
            public int value { get; set; }
        }

        public class Duration
        {
            public string text { get; set; }
            public int value { get; set; }
        }

        public class EndLocation
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class StartLocation
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        /// <summary>
        /// Steps use their own Distance2, Duration2, StartLocation2 and EndLocation2 classes, which
        /// have the same shape as the leg-level ones.
        /// </summary>
        public class Distance2
        {
            public string text { get; set; }
            public int value { get; set; }
        }

        public class Duration2
        {
            public string text { get; set; }
            public int value { get; set; }
        }

        public class EndLocation2
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Polyline
        {
            /// <summary>
            /// The points value is kept as the raw encoded string and is not decoded in this file.
            /// </summary>
            public string points { get; set; }
        }

        public class StartLocation2
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class Step
        {
            public Distance2 distance { get; set; }
            public Duration2 duration { get; set; }
            public EndLocation2 end_location { get; set; }
            public string html_instructions { get; set; }
            public Polyline polyline { get; set; }
            public StartLocation2 start_location { get; set; }
            public string travel_mode { get; set; }
            public string maneuver { get; set; }
        }

        public class Leg
        {
            public Distance distance { get; set; }
            public Duration duration { get; set; }
            public string end_address { get; set; }
            public EndLocation end_location { get; set; }
            public string start_address { get; set; }
            public StartLocation start_location { get; set; }
            public List<Step> steps { get; set; }
            /// <summary>
            /// The waypoint and warning lists are typed as object, so their items stay untyped
            /// after deserialization.
            /// </summary>
            public List<object> via_waypoint { get; set; }
        }

        public class OverviewPolyline
        {
            public string points { get; set; }
        }

        public class Route
        {
            public Bounds bounds { get; set; }
            public string copyrights { get; set; }
            public List<Leg> legs { get; set; }
            public OverviewPolyline overview_polyline { get; set; }
            public string summary { get; set; }
            public List<object> warnings { get; set; }
            public List<int> waypoint_order { get; set; }
        }

        public class GoogleRoot
        {
            public List<Route> routes { get; set; }
            public string status { get; set; }
        }


        public class Location
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }

        public class AddressComponent
        {
            public string long_name { get; set; }
            public string short_name { get; set; }
            public List<string> types { get; set; }
        }

        public class Viewport
        {
            public Northeast northeast { get; set; }
            public Southwest southwest { get; set; }
        }

        public class Geometry
        {
            public Location location { get; set; }
            public string location_type { get; set; }
            public Viewport viewport { get; set; }
        }

        public class Result
        {
            public List<AddressComponent> address_components { get; set; }
            public string formatted_address { get; set; }
            public Geometry geometry { get; set; }
            public List<string> types { get; set; }
        }

        public class GoogleGeocode
        {
            public List<Result> results { get; set; }
            public string status { get; set; }
        }
    }

}
