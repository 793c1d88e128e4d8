/*
 * Reads one remote flag that decides whether ads are shown: Start checks Firebase dependencies,
 * InitializeFirebase sets a false default and starts a fetch, FetchComplete activates fetched
 * values only on success, and DisplayData then starts LoadAdmobAd when the flag is true.
 */
using System.Collections.Generic;
using Firebase;
using Firebase.RemoteConfig;
using System.Threading.Tasks;
using UnityEngine;

public class RemoteConfig : MonoBehaviour
{
    private bool adDisplay;
    /// <summary>
    /// Holds UnavailableOther until the dependency check reports a result.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    public static RemoteConfig Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }
    private void Start()
    {
        // Both callbacks run on Unity's main thread through its synchronization context, so the ad
        // setup they reach starts there.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
    {
        dependencyStatus = task.Result;
        if (dependencyStatus == DependencyStatus.Available)
        {
            InitializeFirebase();
        }
        else
        {
            Debug.LogError(
            "Could not resolve all Firebase dependencies: " + dependencyStatus);
        }
    }, TaskScheduler.FromCurrentSynchronizationContext());
    }
    void InitializeFirebase()
    {
        System.Collections.Generic.Dictionary<string, object> defaults =
    new System.Collections.Generic.Dictionary<string, object>();

        // The false default is what GetValue returns when the fetched data has no value for this
        // key, so ads then stay off.
        defaults.Add("config_adDisplayAmazon", false);

        FirebaseRemoteConfig.SetDefaults(defaults);

        Debug.Log("RemoteConfig configured and ready!");

        FetchData();
    }

    public void FetchData()
    {
        Debug.Log("Fetching data...");
        System.Threading.Tasks.Task fetchTask =
        FirebaseRemoteConfig.FetchAsync();
        // FetchData is public, so a later call repeats the fetch and, on success, re-reads the
        // flag.
        fetchTask.ContinueWith(FetchComplete, TaskScheduler.FromCurrentSynchronizationContext());
    }

    void FetchComplete(Task fetchTask)
    {
        // The task state is only logged; the branch taken below comes from LastFetchStatus, not
        // from the task.
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch cancelled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        ConfigInfo info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            // Only a successful fetch activates the values and reads the flag, so ads are never
            // initialized after a failed or pending fetch.
            case LastFetchStatus.Success:
                FirebaseRemoteConfig.ActivateFetched();
                Debug.Log(string.Format("Remote data loaded and ready (last fetch time {0}).",
               info.FetchTime));
                DisplayData();
                break;
            case LastFetchStatus.Failure:
                // Reasons other than Error and Throttled fall through with no log.
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                Debug.Log("Latest Fetch call still pending.");
                break;
        }
    }

    public void DisplayData()
    {
        // This adDisplay is separate from LoadAdmobAd's own flag, which InitializeAds sets.
        adDisplay = FirebaseRemoteConfig.GetValue("config_adDisplayAmazon").BooleanValue;
        Debug.Log("adDisplay:" + adDisplay);
        if (adDisplay)
        {
            LoadAdmobAd.Instance.InitializeAds();
        }
    }
}
