using System.Collections;
using Telranex;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Keeps the child's growth and state across scenes, binds the scene's child and its UI on each
/// load and answers the child buttons of the game window. Stages: 0 no child, 1 baby in the nest,
/// 2 follows the player, 3 grown up.
/// </summary>
public class ChildManager : MonoBehaviour
{
    [System.Serializable]
    public class SaveDataClass
    {
        public int childStage;
        public float curStageProgressValue;
        public float curScale;

        public SaveDataClass()
        {

        }
    }

    public int childStage;
    public ChildScript.ChildState state = ChildScript.ChildState.DISABLED;
    [HideInInspector] public ChildScript child;
    [HideInInspector] public ChildNeedsScript needsScript;
    [HideInInspector] public GameObject slotToPick;

    public float curScale;
    /// <summary>
    /// Scale the child grows to in each stage, indexed by childStage (0..3).
    /// </summary>
    public float[] startStageScale = new float[] { 0.3f, 0.4f, 0.7f, 1f };
    public float curStageProgressValue;
    /// <summary>
    /// Progress that completes each stage, indexed by childStage. Stage 0 completes with 1, the
    /// birth; completing the last entry means the child has grown up.
    /// </summary>
    public float[] neededStageProgressValue = new float[] { 1f, 100f, 200f };
    /// <summary>
    /// Progress for a met need, indexed by ChildNeedsScript.ChildNeed (0..7).
    /// </summary>
    public float[] progressForNeeds = new float[] { 10f, 10f, 10f, 20f, 25f, 30f, 10f, 10f };
    public float childNeedMultiplier = 2f;
    public float childAttackPower = 10f;
    public float childBackSittingScale = 0.3f;
    public float childPickScale = 0.3f;
    public float releaseScreenTime = 5f;

    public void Init()
    {
        curScale = startStageScale[childStage];
        Messenger.AddListener(GameEvent.CHILD_CALL_BUTTON, CallButton);
        Messenger.AddListener(GameEvent.CHILD_UNCALL_BUTTON, UncallButton);
        Messenger.AddListener(GameEvent.CHILD_EAT_BUTTON, EatButton);
        Messenger.AddListener(GameEvent.CHILD_SPECIAL_BUTTON, SpecialButton);
        SceneManager.sceneLoaded += Load;
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener(GameEvent.CHILD_CALL_BUTTON, CallButton);
        Messenger.RemoveListener(GameEvent.CHILD_UNCALL_BUTTON, UncallButton);
        Messenger.RemoveListener(GameEvent.CHILD_EAT_BUTTON, EatButton);
        Messenger.RemoveListener(GameEvent.CHILD_SPECIAL_BUTTON, SpecialButton);
        SceneManager.sceneLoaded -= Load;
    }

    /// <summary>
    /// Binds the scene's "Child" (ChildScript and ChildNeedsScript), its mouth slot and the child
    /// UI of the game window. Scenes without a child leave them null.
    /// </summary>
    public void Load(Scene scene, LoadSceneMode m)
    {
        GameObject childObj = GameObject.Find("Child");
        child = childObj != null ? childObj.GetComponent<ChildScript>() : null;
        needsScript = childObj != null ? childObj.GetComponent<ChildNeedsScript>() : null;
        slotToPick = GameObject.Find("ChildSlotToPick");

        GameObject barObj = GameObject.Find("ChildBarInside");
        Managers.windowManager.windowGame.childBarInside = barObj != null ? barObj.GetComponent<UI_Bar>() : null;
        GameObject iconObj = GameObject.Find("ChildIconBillboard");
        Managers.windowManager.windowGame.childIconBillboard = iconObj;
        Managers.windowManager.windowGame.childIconImage = iconObj != null ? iconObj.GetComponentInChildren<Image>() : null;

        // The outside bar shows the loaded progress of stage 2, the only stage it is for.
        if (childStage == 2)
            Managers.windowManager.windowGame.childBarOutside.SetValueInstant(curStageProgressValue / neededStageProgressValue[childStage]);

        // The new child starts not called. Its own DISABLED entry is run so it starts hidden; a
        // request equal to the stored state would be ignored.
        state = ChildScript.ChildState.DISABLED;
        if (child != null)
        {
            child.transform.localScale = Vector3.one * curScale;
            state = ChildScript.ChildState.IDLE;
            child.ChangeState(ChildScript.ChildState.DISABLED);
        }
    }

    public void ChangeState(ChildScript.ChildState newState)
    {
        if (child != null)
            child.ChangeState(newState);
        else
            state = newState;
    }

    public void PlayerAttack(AIScript target)
    {
        if (child != null)
            child.PlayerAttack(target);
    }

    /// <summary>
    /// Adds growth progress. When the stage's need is reached the child moves to the next stage,
    /// the progress starts again from 0 and the child grows to the new stage's scale. The last
    /// stage shows the grown-up screen.
    /// </summary>
    public void AddStageProgress(float value, bool critical = false)
    {
        if (childStage >= neededStageProgressValue.Length)
            return;
        curStageProgressValue += value;
        if (curStageProgressValue >= neededStageProgressValue[childStage])
        {
            curStageProgressValue = 0f;
            childStage++;
            curScale = startStageScale[childStage];
            if (child != null)
                child.StartCoroutine(child.Grow());
            if (childStage >= neededStageProgressValue.Length)
            {
                Managers.playerManager.achieveScript.EventAction(AchievementsEvent.CHILD_GROW);
                StartCoroutine(ChildReleaseScreen());
                return;
            }
        }
        // The bars live in the child's scene.
        if (Managers.windowManager.windowGame.childBarInside != null)
            Managers.windowManager.windowGame.ChildBarUpdate(critical);
    }

    private IEnumerator ChildReleaseScreen()
    {
        Managers.windowManager.windowGame.ChildRelease();
        // The grown child leaves the player: its buttons are gone from now on.
        if (state != ChildScript.ChildState.DISABLED && state != ChildScript.ChildState.NEST_SITTING)
            ChangeState(ChildScript.ChildState.RELEASE);
        yield return new WaitForSeconds(releaseScreenTime);
        Managers.windowManager.windowGame.ChildReleaseEnd();
    }

    private void CallButton()
    {
        ChangeState(ChildScript.ChildState.SUMMON);
    }

    private void UncallButton()
    {
        ChangeState(ChildScript.ChildState.RELEASE);
    }

    private void EatButton()
    {
        ChangeState(ChildScript.ChildState.EAT);
    }

    private void SpecialButton()
    {
        if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
            ChangeState(ChildScript.ChildState.DRINK);
        else if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_EAT)
            ChangeState(ChildScript.ChildState.EAT);
    }

    #region DATA_SAVE_LOAD
    public SaveDataClass SaveData()
    {
        return new SaveDataClass {
            childStage = childStage,
            curStageProgressValue = curStageProgressValue,
            curScale = curScale
        };
    }

    public void LoadData(SaveDataClass data)
    {
        // A null block from a failed read keeps the defaults.
        if (data != null)
        {
            childStage = data.childStage;
            curStageProgressValue = data.curStageProgressValue;
            curScale = data.curScale;
        }
    }
    #endregion DATA_SAVE_LOAD
}
