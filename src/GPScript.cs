/*
 * Activates the Google Play Games platform and signs the local user in. The callback stores the
 * result. On success it initializes achievements and, in the "Main" level, numbers each golden
 * corn and shows or hides it.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPScript : MonoBehaviour
{

    public bool authenticated;
    /// <summary>
    /// Becomes true once the sign-in callback has run, whether or not it succeeded.
    /// </summary>
    public bool authEnd;


    public void Awake()
    {
    }
    
    public void Authenticate()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) => {
            authenticated = success;
            if (authenticated == true)
            {
                Managers.playerManager.achieveScript.Init();
                if(Managers.windowManager != null && Managers.windowManager.levelName == "Main")
                    for (int i = 0; i < Managers.playerManager.goldCorns.Length; i++)
                {
                    // Each corn's id is its index in goldCorns, so the ids follow the array order.
                    Managers.playerManager.goldCorns[i].cornId = i;
                    // A corn is hidden if it is already picked or once curGoldCorns reaches 30,
                    // the same count the golden acorn texts name.
                    if (!Managers.playerManager.gpScript.authenticated || 
                        Managers.playerManager.goldCorns[i].isPiked
                        || Managers.playerManager.curGoldCorns >= 30) Managers.playerManager.goldCorns[i].gameObject.SetActive(false);
                    else Managers.playerManager.goldCorns[i].gameObject.SetActive(true);
                }
            }
            Managers.playerManager.gpScript.authEnd = true;
        });
    }

}
