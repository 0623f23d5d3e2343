/*
 * Guides a player who has no house toward existing houses and completes when one is entered. Init
 * shows a 0/1 target and starts the Home coroutine. Home waits for the game window, takes the
 * images under the HomeImages object, and then every frame places one marker per house on screen.
 * On HOUSE_ENTER the quest pays 60 experience, hides all markers, stops the coroutine and tells
 * the quest spawner. Cancel hides the markers the same way before releasing the spawner slot.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FindHome : MonoBehaviour, IQuest
{
    public bool completed { get; private set; }
    public int helpImageId { get; private set; }
    public int curQuestProgress { get; set; }
    public int neededQuestProgress { get; set; }
    /// <summary>
    /// One marker per entry in playerManager.houses, matched by index, so there must be at least as
    /// many images as houses.
    /// </summary>
    private Image[] homeImages;
    private GameObject homeImagesPanel;


    public void Init()
    {
        helpImageId = 0;
        completed = false;
        curQuestProgress = 0;
        neededQuestProgress = 1;
        Managers.windowManager.windowGame.questProgress.text = curQuestProgress + "/" + neededQuestProgress;
        Managers.windowManager.windowGame.questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, helpImageId];
        StartCoroutine(Home());
    }
    public bool IsSatisfies()
    {
        // Offered only while the player owns no house.
        if (Managers.playerManager.house == null) { return true; }
        return false;
    }
    public void EventAction(QuestEvent e, int value1, int value2)
    {
        if (e == QuestEvent.HOUSE_ENTER)
        {
            curQuestProgress = neededQuestProgress;
            Managers.windowManager.windowGame.questProgress.text = String.Empty;
            Managers.playerManager.ExpGain(60);
            completed = true;
            homeImagesPanel.SetActive(true);
            // Markers are disabled but the panel stays active. The coroutine is stopped so it
            // cannot re-enable them on the next frame.
            for (int a = 0; a < homeImages.Length; a++) { homeImages[a].enabled = false; }
            StopAllCoroutines();
            Managers.questManager.questSpawner.QuestCompleted(60,true);
        }
    }
    public void Cancel()
    {
        homeImagesPanel.SetActive(true);
        for (int a = 0; a < homeImages.Length; a++){homeImages[a].enabled = false;}
        Managers.questManager.questSpawner.curQuest = null;
        Destroy(gameObject);
    }

    private IEnumerator Home()
    {
        // Polls each frame until the game window is active before looking up HomeImages, which
        // GameObject.Find can only locate while it is active.
        while (Managers.windowManager.windowGame.gameObject.activeSelf == false)
        {
            yield return null;
        }
        homeImagesPanel = GameObject.Find("HomeImages");
        homeImages = homeImagesPanel.GetComponentsInChildren<Image>();
        for (int a = 0; a < homeImages.Length; a++) { homeImages[a].enabled = true; }
        homeImagesPanel.SetActive(true);

        while (true)
        {
            if (Managers.windowManager.windowGameObject.gameObject.activeSelf && !Managers.playerManager.insideHouse)
            {
                for (int a = 0; a < Managers.playerManager.houses.Length; a++)
                {
                    House house = Managers.playerManager.houses[a];
                    // An angle below 90 degrees from the player's forward means the house lies
                    // ahead. Houses behind the player, or null entries, have their marker hidden.
                    if (house != null && Vector3.Angle(Managers.playerManager.playerScript.gameObject.transform.forward, house.gameObject.transform.position - Managers.playerManager.playerScript.gameObject.transform.position) < 90f)
                    {
                        homeImages[a].enabled = true;
                        Managers.helpVector2 = Camera.main.WorldToScreenPoint(house.gameObject.transform.position);
                        // Clamping keeps the marker on screen, within the game's window.
                        Managers.helpVector3.Set
                            (Mathf.Clamp(Managers.helpVector2.x, 0, Screen.width),
                            Mathf.Clamp(Managers.helpVector2.y, 0, Screen.height),
                            0);
                        homeImages[a].rectTransform.position = Managers.helpVector3;
                    }
                    else
                    { homeImages[a].enabled = false; }
                }
            }
            yield return null;
        }
    }
}
