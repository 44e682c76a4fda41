// Stands in for the Adfurikun reward-video plugin's component (AdfurikunMovieRewardUtility). There is no
// network and no video: once initialised it reports "preparing" (0) then "ready" (2); when played while
// ready it reports "play start" (4) then "play finished" (5), else "play failed" (6). Each report goes,
// one a frame, to the object given to setMovieRewardSrcObject as
// SendMessage("MovieRewardCallback", ArrayList { status, ad name, network key }).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    const string AdName = "MovieReward";
    const string NetworkKey = "6001";

    static AdfurikunMovieRewardUtility current;

    readonly Queue<string> pending = new Queue<string>();
    GameObject srcObject;
    bool ready;

    // The live utility; one is made on its own object when none exists.
    public static AdfurikunMovieRewardUtility instance
    {
        get
        {
            if (current == null) current = new GameObject("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
            return current;
        }
    }

    void Awake()
    {
        current = this;
    }

    public void Init()
    {
        Debug.Log("Adfurikun: init");
        initializeMovieReward();
    }

    public void setMovieRewardSrcObject(GameObject obj)
    {
        srcObject = obj;
    }

    public void initializeMovieReward()
    {
        Debug.Log("Adfurikun: prepare movie reward");
        pending.Enqueue("0");
        pending.Enqueue("2");
    }

    public void reloadMovieReward()
    {
        initializeMovieReward();
    }

    public void disposeResource()
    {
        Debug.Log("Adfurikun: dispose");
        pending.Clear();
        ready = false;
    }

    public void playMovieReward()
    {
        Debug.Log("Adfurikun: play movie reward" + (ready ? string.Empty : " (not ready)"));
        if (ready)
        {
            ready = false;
            pending.Enqueue("4");
            pending.Enqueue("5");
        }
        else
        {
            pending.Enqueue("6");
        }
    }

    void Update()
    {
        if (srcObject == null || pending.Count == 0) return;
        string status = pending.Dequeue();
        if (status == "2") ready = true;
        srcObject.SendMessage("MovieRewardCallback", new ArrayList { status, AdName, NetworkKey });
    }
}
