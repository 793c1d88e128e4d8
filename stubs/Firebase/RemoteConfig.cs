// Small working replacement for Firebase Remote Config (not the real SDK): the "server" is a file of
// key=value lines named by the environment variable FIREBASE_REMOTE_CONFIG.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
	public enum LastFetchStatus
	{
		Success,
		Failure,
		Pending
	}

	public enum FetchFailureReason
	{
		Error,
		Throttled
	}

	public class ConfigInfo
	{
		public LastFetchStatus LastFetchStatus = LastFetchStatus.Pending;
		public FetchFailureReason LastFetchFailureReason;
		public DateTime FetchTime, ThrottledEndTime;
	}

	public class ConfigValue
	{
		readonly string value;

		internal ConfigValue(string value)
		{
			this.value = value;
		}

		public bool BooleanValue
		{
			get { return value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1"; }
		}
	}

	public static class FirebaseRemoteConfig
	{
		static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
		static Dictionary<string, string> fetched = new Dictionary<string, string>(), active = new Dictionary<string, string>();

		public static ConfigInfo Info { get; private set; } = new ConfigInfo();

		public static void SetDefaults(IDictionary<string, object> values)
		{
			foreach (KeyValuePair<string, object> pair in values)
			{
				defaults[pair.Key] = Convert.ToString(pair.Value);
			}
		}

		// Reads the "server" values; an unset or unreadable file faults the task.
		public static Task FetchAsync()
		{
			// The fetch ends before the method returns and reads a local file, unlike the real
			// SDK, which fetches from the Firebase servers in the background.
			try
			{
				Dictionary<string, string> values = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(Environment.GetEnvironmentVariable("FIREBASE_REMOTE_CONFIG")))
				{
					int split = line.IndexOf('=');
					if (split > 0)
					{
						values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
					}
				}
				fetched = values;
				Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success, FetchTime = DateTime.Now };
				return Task.CompletedTask;
			}
			catch (Exception e)
			{
				Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Failure, LastFetchFailureReason = FetchFailureReason.Error, FetchTime = Info.FetchTime };
				return Task.FromException(e);
			}
		}

		/// <summary>
		/// This returns true and swaps in the fetched values even when they are already active,
		/// unlike the real SDK, which returns false when there is nothing new to activate.
		/// </summary>
		public static bool ActivateFetched()
		{
			active = fetched;
			return true;
		}

		// The active value, else the default, else empty.
		public static ConfigValue GetValue(string key)
		{
			string value;
			if (!active.TryGetValue(key, out value) && !defaults.TryGetValue(key, out value))
			{
				value = "";
			}
			return new ConfigValue(value);
		}
	}
}
