// Stand-in for the Firebase Unity SDK (namespaces Firebase, Firebase.Analytics, Firebase.RemoteConfig).
// Not Firebase: analytics events are kept in a list and printed; Remote Config fetches key=value lines
// from the file named by REMOTE_CONFIG_FILE, and fails when there is none.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>
        /// This stub always reports Available; the real SDK checks the device's dependencies and
        /// can report other statuses.
        /// </summary>
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string Name;
        public readonly object Value;
        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }
    }

    public static class FirebaseAnalytics
    {
        /// <summary>Every event logged, in order, for the tests to read.</summary>
        public static readonly List<(string Name, Parameter[] Parameters)> Events = new List<(string, Parameter[])>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Events.Add((name, parameters));
            Console.WriteLine(string.Join(" ", new[] { "analytics: " + name }
                .Concat(parameters.Select(p => p.Name + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus { Success, Failure, Pending }

    public enum FetchFailureReason { Invalid, Throttled, Error }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason;
        public DateTime FetchTime;
        public DateTime ThrottledEndTime;
    }

    public struct ConfigValue
    {
        public double DoubleValue { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        static IDictionary<string, object> defaults = new Dictionary<string, object>();
        static Dictionary<string, string> fetched, active = new Dictionary<string, string>();
        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> values) => defaults = values;

        /// <summary>
        /// This stub ignores cacheExpiration and reads the file on every call; the real SDK skips a
        /// server fetch while its cached values are younger than that.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            var file = Environment.GetEnvironmentVariable("REMOTE_CONFIG_FILE");
            fetched = UnityEngine.KeyValueFile.Read(file);
            Info.LastFetchStatus = fetched == null ? LastFetchStatus.Failure : LastFetchStatus.Success;
            Info.LastFetchFailureReason = FetchFailureReason.Error;
            Info.FetchTime = DateTime.Now;
            return fetched == null ? Task.FromException(new IOException("no remote config at '" + file + "'")) : Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            if (fetched == null) return false;
            active = fetched;
            return true;
        }

        /// <summary>The active value, else the default, else 0.</summary>
        public static ConfigValue GetValue(string key) => new ConfigValue
        {
            DoubleValue = active.TryGetValue(key, out var text) ? double.Parse(text, CultureInfo.InvariantCulture)
                : defaults.TryGetValue(key, out var value) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0
        };
    }
}
