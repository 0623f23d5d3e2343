/*
 * Runs three coroutines for the life of the object: one chooses the child's current need, one
 * marks the child thirsty at intervals, and one shows or hides the child's UI according to growth
 * stage, season, where the player is and the child's state. NeedsGen waits until the child reaches
 * a stage above zero, then chooses a random need whenever none is set or the cooldown runs out.
 * ReportProgress is called when an action is done; if it matches the current need it scales the
 * reward, plays a sound, sends a quest event and clears the need so NeedsGen chooses again. The
 * isChildThirst flag is shared: ChildThirst sets it, ReportProgress clears it on DRINK, and
 * IsSatisfied only allows DRINK while it is set.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChildNeedsScript : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 7 serve as indices into childNeedChance and progressForNeeds and match the
    /// result of Random.Range(0, 8); NONE (-1) means no active need, so adding a value means
    /// widening that range and both arrays.
    /// </summary>
    public enum ChildNeed
    {
        NONE = -1,
        EAT_ACORN = 0,
        EAT_BERRY = 1,
        EAT_MUSHROOM = 2,
        ATTACK_MOUSE = 3,
        ATTACK_SNAKE = 4,
        ATTACK_BADGER = 5,
        SLEEP = 6,
        DRINK = 7
    }

    /// <summary>
    /// Acceptance probability per need, indexed by (int)ChildNeed; it needs at least eight entries
    /// or the selection loop indexes past its end, and an entry of 1 or more passes the roll every
    /// time.
    /// </summary>
    public float[] childNeedChance;
    public ChildNeed curNeed = ChildNeed.NONE;
    /// <summary>
    /// Grows by 0.1 on each 0.1-second tick of NeedsGen, so it roughly counts seconds since the
    /// last choice; it does not grow while the stage is 0 or during the pause after a choice.
    /// </summary>
    public float childNeedUpdateCooldown = 0f;
    /// <summary>
    /// Seconds NeedsGen waits after choosing a need before that need can be shown.
    /// </summary>
    public float childNeedPause = 2f;
    public float childNeedUpdateInterval = 300f;
    public bool isChildThirst = false;
    /// <summary>
    /// Seconds after thirst is cleared before ChildThirst sets it again.
    /// </summary>
    public float childThirstInterval = 10f;
    
    private void Start()
    {
        StartCoroutine(NeedsGen());
        StartCoroutine(ChildThirst());
        StartCoroutine(BarsActivity());
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Reports whether a need may be chosen at the current stage: foods at any stage above 0,
    /// attacks and drinking only while childStage is strictly between 1 and 3. For example, stage 1
    /// allows only the three foods, and stage 3 again allows only foods.
    /// </summary>
    private bool IsSatisfied(ChildNeed need)
    {
        switch (need)
        {
            case ChildNeed.EAT_ACORN:
                if (Managers.childManager.childStage > 0) { return true; }
                break;
            case ChildNeed.EAT_BERRY:
                if (Managers.childManager.childStage > 0) { return true; }
                break;
            case ChildNeed.EAT_MUSHROOM:
                if (Managers.childManager.childStage > 0) { return true; }
                break;
            case ChildNeed.ATTACK_MOUSE:
                if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3) { return true; }
                break;
            case ChildNeed.ATTACK_BADGER:
                if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3) { return true; }
                break;
            case ChildNeed.ATTACK_SNAKE:
                if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3) { return true; }
                break;
            // SLEEP always falls through to false, so NeedsGen never chooses it.
            case ChildNeed.SLEEP:
                break;
            case ChildNeed.DRINK:
                // Drinking needs both the thirst flag from ChildThirst and the same stage range as
                // the attacks.
                if (isChildThirst)
                {
                    if (Managers.childManager.childStage > 1 && Managers.childManager.childStage < 3) { return true; }
                }
                break;
        }

        return false;
    }

    private IEnumerator NeedsGen()
    {
        // Keeps the last chosen need even after ReportProgress resets curNeed to NONE, so the same
        // need is never chosen twice in a row.
        ChildNeed tempNeed = ChildNeed.NONE;

        while (true)
        {
            while (Managers.childManager.childStage == 0)
            {
                yield return new WaitForSeconds(1f);
            }

            // A new need is chosen when the current one has been met (curNeed reset) or has been
            // on show for a full interval.
            if (childNeedUpdateCooldown >= childNeedUpdateInterval || curNeed == ChildNeed.NONE)
            {
                // Choosing waits until the icon exists; until then the cooldown is not reset and
                // the check runs again on the next tick.
                if (Managers.windowManager.windowGame.childIconImage != null)
                {
                    childNeedUpdateCooldown = 0f;
                    
                    if (Managers.windowManager.windowGame.childIconImage != null)
                    {
                        Managers.windowManager.windowGame.childIconImage.enabled = false;
                    }

                    int temp;
                    // Rejection sampling: pick a uniform index, then accept it only if it passes
                    // its chance roll, is allowed at this stage and differs from the last choice.
                    // One try per frame keeps a long search from freezing the game. Example: at
                    // stage 1 with EAT_ACORN chosen last, only EAT_BERRY or EAT_MUSHROOM can be
                    // accepted.
                    while (true)
                    {
                        temp = UnityEngine.Random.Range(0, 8);
                        yield return null;

                        if (UnityEngine.Random.Range(0f, 1f) <= childNeedChance[temp] && IsSatisfied((ChildNeed)temp) && temp != (int)tempNeed) { break; }
                    }

                    curNeed = (ChildNeed)temp;
                    tempNeed = curNeed;

                    yield return new WaitForSeconds(childNeedPause);
                }
            }

            // The need display is refreshed only when a need is set, the icon exists, the inside
            // bar is hidden, and the child is not on the back, disappearing, disabled or being
            // summoned.
            if (curNeed != ChildNeed.NONE 
                && Managers.windowManager.windowGame.childIconImage != null
                && !Managers.windowManager.windowGame.childBarInside.IsEnable 
                && Managers.childManager.state != ChildScript.ChildState.BACK_SITTING
                && Managers.childManager.state != ChildScript.ChildState.DISAPPEARING
                && Managers.childManager.state != ChildScript.ChildState.DISABLED
                && Managers.childManager.state != ChildScript.ChildState.SUMMON)
            {
                Managers.windowManager.windowGame.ChildNeedUpdate();
            }

            // Capping at the interval stops the cooldown from growing without bound while a need
            // stays unmet.
            if (childNeedUpdateCooldown < childNeedUpdateInterval)
            {
                childNeedUpdateCooldown += 0.1f;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private IEnumerator BarsActivity()
    {
        while (true)
        {
            // At stage 0 or in winter every child control is hidden; winter then skips the rest of
            // the tick, while at stage 0 none of the stage checks below match, so the controls
            // stay hidden.
            if (Managers.childManager.childStage == 0 
                || Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
            {
                Managers.windowManager.windowGame.childBarInside.IsEnable = false;
                Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);

                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childIconBillboard.SetActive(false);

                if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
                {
                    yield return new WaitForSeconds(0.1f);
                    continue;
                }
            }

            // At stage 1 only the icon billboard is used, shown while the child sits in the nest.
            if (Managers.childManager.childStage == 1)
            {
                if (Managers.childManager.state == ChildScript.ChildState.NEST_SITTING)
                {
                    Managers.windowManager.windowGame.childIconBillboard.SetActive(true);
                }
                else
                {
                    Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
                }
            }

            if (Managers.childManager.childStage == 2)
            {
                // Inside the house, only the inside bar can show, and only while the child is in
                // the nest; the outside controls and billboard are turned off.
                if (Managers.playerManager.insideHouse)
                {
                    if (Managers.childManager.state == ChildScript.ChildState.NEST_SITTING)
                    {
                        Managers.windowManager.windowGame.childBarInside.IsEnable = true;
                    }
                    else
                    {
                        Managers.windowManager.windowGame.childBarInside.IsEnable = false;
                    }

                    Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                    Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                    Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);

                    if (Managers.windowManager.windowGame.childIconBillboard.activeSelf)
                    {
                        Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
                    }
                }
                else
                {
                    Managers.windowManager.windowGame.childBarInside.IsEnable = false;

                    // Outside the house, the child controls appear only when the player script
                    // allows them; otherwise the call and uncall buttons are hidden.
                    if (Managers.playerManager.playerScript.childButtonsEnable)
                    {
                        if (Managers.childManager.state != ChildScript.ChildState.BACK_SITTING
                        && Managers.childManager.state != ChildScript.ChildState.DISAPPEARING
                        && Managers.childManager.state != ChildScript.ChildState.DISABLED
                        && Managers.childManager.state != ChildScript.ChildState.SUMMON)
                        {
                            if (!Managers.windowManager.windowGame.childIconBillboard.activeSelf)
                            {
                                Managers.windowManager.windowGame.childIconBillboard.SetActive(true);
                            }
                        }
                        else
                        {
                            Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
                        }

                        // An active child away from the nest gets the uncall button and outside
                        // bar. A disabled child gets the call button instead, with the outside bar
                        // off.
                        if (Managers.childManager.state != ChildScript.ChildState.DISABLED)
                        {
                            if (Managers.childManager.state != ChildScript.ChildState.NEST_SITTING)
                            {
                                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(true);
                                Managers.windowManager.windowGame.childBarOutside.IsEnable = true;
                            }
                            else
                            {
                                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
                                Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                            }
                        }
                        else
                        {
                            if (Managers.childManager.state != ChildScript.ChildState.NEST_SITTING)
                            {
                                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(true);
                                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
                            }
                            else
                            {
                                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
                            }

                            Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                        }
                    }
                    else
                    {
                        Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                        Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);
                    }
                }
            }

            // Past stage 2 every control is hidden, as in winter.
            if (Managers.childManager.childStage > 2)
            {
                Managers.windowManager.windowGame.childBarInside.IsEnable = false;
                Managers.windowManager.windowGame.childBarOutside.IsEnable = false;
                Managers.windowManager.windowGame.childCallButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childUncallButton.gameObject.SetActive(false);

                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
                Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Turns a finished action into stage progress. Example: if progressForNeeds[need] is 10 and
    /// childNeedMultiplier is 1.25, a matching need gives (int)12.5 = 12 as critical progress, and
    /// any other need gives 10 as normal progress. need must be one of the eight action values,
    /// since it indexes the progress array.
    /// </summary>
    public void ReportProgress(ChildNeed need)
    {
        // Drinking clears thirst whether or not DRINK is the current need.
        if (need == ChildNeed.DRINK)
        {
            isChildThirst = false;
        }

        float needMultiplier = 1f;
        bool criticalProgress = false;

        if (need == curNeed)
        {
            criticalProgress = true;
            Managers.soundManager.PlayAudioClip(SoundIndex.CHILD_NEED);

            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.CHILD_GROW_ACTION, 0, 0);
            needMultiplier = Managers.childManager.childNeedMultiplier;
        }

        int tempProgress = (int)(Managers.childManager.progressForNeeds[(int)need] * needMultiplier);

        // Clearing curNeed after the progress is computed makes NeedsGen choose a new need on its
        // next tick.
        if (need == curNeed)
        {
            curNeed = ChildNeed.NONE;
        }

        Managers.childManager.AddStageProgress(tempProgress, criticalProgress);
    }

    /// <summary>
    /// While not thirsty, waits childThirstInterval and then sets thirst; while thirsty, checks
    /// every half second. A drink therefore brings thirst back after between childThirstInterval
    /// and childThirstInterval plus 0.5 seconds.
    /// </summary>
    private IEnumerator ChildThirst()
    {
        while (true)
        {
            if (!isChildThirst)
            {
                yield return new WaitForSeconds(childThirstInterval);

                isChildThirst = true;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }
}
