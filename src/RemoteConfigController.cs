/*
 * Checks Firebase dependencies on Start and, if they are available, seeds default values through
 * GameManager and starts a Remote Config fetch. The fetch result arrives in FetchComplete, which
 * logs the task outcome and then reads FirebaseRemoteConfig.Info. Only a successful last fetch
 * activates the fetched values and has GameManager load them.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using Firebase;
using Firebase.RemoteConfig;

public class RemoteConfigController : MonoBehaviour
{
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    void Start()
    {
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        if (dependencyStatus == DependencyStatus.Available)
        {
            // Defaults are set before the fetch so that values exist even when the fetch fails, is
            // throttled or never finishes.
            GameManager.instance.SetDefaultValues();
            FetchData();
            Debug.Log("REMOTE CONFIG DEPENDENCIES AVAILABLE");
        }
        else
        {
            Debug.LogError(System.String.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
        }


    }
    public void FetchData()
    {
        Debug.Log("Fetching data...");
        // TimeSpan.Zero as the cache expiration asks for fresh values instead of cached ones;
        // frequent calls can end in the Throttled failure handled in FetchComplete.
        System.Threading.Tasks.Task fetchTask = FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
        // ContinueWith calls FetchComplete whether the task succeeded, faulted or was canceled.
        fetchTask.ContinueWith(FetchComplete);
    }
    void FetchComplete(Task fetchTask)
    {
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        // The task state above only logs; whether values are activated depends solely on
        // LastFetchStatus.
        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                FirebaseRemoteConfig.ActivateFetched();
                GameManager.instance.InitRemoteConfigValues();
                Debug.Log(String.Format("Remote data loaded and ready (last fetch time {0}).", info.FetchTime));
                break;
            case LastFetchStatus.Failure:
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
}
