/*
 * Runs the in-game HUD. Button handlers pass input on to the player script, to movement, or to
 * messenger events. Bar-update methods turn player, enemy and child stats into fill amounts that
 * coroutines animate. A pause overlay fades in through BlockScreenOn, may hand control to the ad
 * window, and then fades out through BlockScreenOff, which respawns the player, refreshes the
 * house or ends sleep. The fields blockScreenOn and pauseType carry that state between the two
 * coroutines and Open. The menu, quest and ad windows are given this window as their callback.
 * StopAnimations resets the HUD before another window covers it.
 */
using Telranex;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowGame : MonoBehaviour, IWindow
{
	/// <summary>
	/// Window to reopen in BackClose. It is only overwritten by a non-null argument to Open, so
	/// reopening without an argument keeps the earlier caller.
	/// </summary>
	private IWindow callbackWindow;

	public GameObject loadingScreenObj;
	public Text adviceText;
	public Image curSpecialImage;
	public Sprite[] specialImages;
	public Image curChildSpecialImage;
	public Sprite[] childSpecialImages;
	public Sprite[] pickSprites;
	/// <summary>
	/// True from BlockScreen until a BlockScreenOff run finishes. Open checks it to resume a
	/// pending fade-out, for example after the ad break hid this window.
	/// </summary>
	public bool blockScreenOn;
	[SerializeField]
	private Text blockScreenText;
	[SerializeField]
	private GameObject blockAdviceObj;
	[SerializeField]
	private Text blockAdviceText;
	/// <summary>
	/// Reason for the current block. BlockScreen stores it, and both block coroutines read it
	/// later, so it must be set before they run.
	/// </summary>
	private PlayerManager.ActionPauseType pauseType;
	public Image actionProgressBar;
	public Text actionProgressText;
	public GameObject actionProgressObj;
	public Button questHelpOpen;
	public Animation questHelpOpenAnimation;
	public Text aggroText;
	/// <summary>
	/// Seconds the aggro warning stays opaque. AggroTextCor counts in whole one-second steps, so
	/// 2.5 gives three seconds: 0, 1 and 2 are each below 2.5, and 3 is not.
	/// </summary>
	public float aggroTextInterval = 3f;
	/// <summary>
	/// Handle of the running aggro fade, kept so that a new Aggro call stops it instead of running
	/// two fades at once.
	/// </summary>
	private Coroutine curAggroText;

	[SerializeField]
	private Image healthBar;
	[SerializeField]
	private Image healthBarAnim;
	[SerializeField]
	private Animation healthBorderAnim;
	[SerializeField]
	private float percentBorderAlarm = 0.15f;
	private Coroutine healthBarSmoother;

	[SerializeField]
	private Image hungryBar;
	[SerializeField]
	private Image hungryBarAnim;
	[SerializeField]
	private Animation hungryBorderAnim;
	private Coroutine hungryBarSmoother;

	[SerializeField]
	private Image sleepBar;
	[SerializeField]
	private Animation sleepBorderAnim;

	[SerializeField]
	private Image expBar;
	[SerializeField]
	private Image expBarAnim;
	[SerializeField]
	private Text levelText;
	/// <summary>
	/// Assigned only by the experience wrap-around run inside BarUpdateSmoother.
	/// </summary>
	private Coroutine expBarSmoother;

	public Image enemyHealthBar;
	public Image enemyHealthBarAnim;
	private Coroutine enemyHealthBarSmoother;

	/// <summary>
	/// Assigned only by the child-progress wrap-around run inside BarUpdateSmoother.
	/// </summary>
	private Coroutine childBarSmoother;

	[SerializeField]
	private UI_Bar freezeBar;
	public UI_Bar childBarOutside;
	[HideInInspector]
	public UI_Bar childBarInside;
	public UI_Bar expBarUI;

	[SerializeField]
	private Animation levelUpAnim;
	[SerializeField]
	private GameObject levelUpPanel;

	public Text questProgress;
	public Text questName;
	public Text questReward;

	public Text houseNestText;
	public GameObject houseNestPanel;

	[HideInInspector]
	public GameObject childProgressBillboard;
	[HideInInspector]
	public GameObject childIconBillboard;
	[HideInInspector]
	public Image childProgressImage;
	[HideInInspector]
	public Image childProgressImageAnim;

	[HideInInspector]
	public Image childIconImage;

	public Button childCallButton;
	public Button childUncallButton;

	public Sprite[] childNeedSprites;

	public Button childEatButton;
	public Button childDrinkButton;

	public GameObject childGrowScreenBlock;
	public Image[] childGrowScreenImages;
	#region Window
	/// <summary>
	/// Shows the window, forces landscape, resumes a pending block fade-out and re-syncs every bar.
	/// Several bar updates skip their animation while the object is inactive, so this catches them
	/// up.
	/// </summary>
	public void Open(IWindow callback_window = null)
	{
		if (callback_window != null)
			callbackWindow = callback_window;
		gameObject.SetActive(true);

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		if (blockScreenOn)
			StartCoroutine(BlockScreenOff());

		HealthBarUpdate();
		HungryBarUpdate();
		SleepBarUpdate();
		EXPBarUpdate();
		LevelBarUpdate();
		FreezeBarUpdate();

		Managers.soundManager.MainSound(true);
	}

	/// <summary>
	/// Reopens the caller first, then resets border and level-up animations before hiding, so
	/// nothing resumes mid-clip when this window is shown again.
	/// </summary>
	public void BackClose()
	{
		if (callbackWindow != null)
			callbackWindow.Open(this);
		StopAnimations();
		gameObject.SetActive(false);
	}
	#endregion

	#region Buttons
	public void AttackButton()
	{
		Managers.playerManager.playerScript.AttackButton();
	}

	/// <summary>
	/// Holds the pressed state for continuous attacking. It is set by press and release events
	/// rather than by a single click.
	/// </summary>
	public void AttackPressed(bool isPressed)
	{
		Managers.playerManager.playerScript.attackButtonPressed = isPressed;
	}

	public void EatButton()
	{
		Managers.playerManager.playerScript.EatButton();
	}

	public void PickButton()
	{
		Managers.playerManager.playerScript.PickButton();
	}

	public void JumpButton()
	{
		Managers.playerManager.playerMove.JumpButton();
	}

	/// <summary>
	/// One on-screen button whose action depends on the state WindowManager has set for the current
	/// context. Note that the DISABLE state maps to entering a house.
	/// </summary>
	public void SpecialButton()
	{
		switch (Managers.windowManager.specialButtonState)
		{
			case WindowManager.SpecialButtonState.DISABLE:
				Managers.playerManager.playerScript.EnterHouseButton();
				break;
			case WindowManager.SpecialButtonState.EXIT_HOME:
				Managers.playerManager.playerScript.ExitHouseButton();
				break;
			case WindowManager.SpecialButtonState.SLEEP:
				Managers.playerManager.playerScript.SleepButton();
				break;
			case WindowManager.SpecialButtonState.FAMILY_CREATE:
				Managers.playerManager.playerScript.FamilyCreateButton();
				break;
			case WindowManager.SpecialButtonState.CHILD_CREATE:
				Managers.playerManager.playerScript.ChildCreateButton();
				break;
			case WindowManager.SpecialButtonState.DRINK:
				Managers.playerManager.playerScript.DrinkingButton();
				break;
			// Child feeding is sent as an event. The button is then hidden and reset to DISABLE,
			// so one press feeds once.
			case WindowManager.SpecialButtonState.CHILD_EAT:
				Messenger.Broadcast(GameEvent.CHILD_EAT_BUTTON);
				Managers.windowManager.specialButton.SetActive(false);
				Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
				break;
			case WindowManager.SpecialButtonState.SNOW_HEAP:
				Managers.playerManager.playerScript.SnowHeapButton();
				break;
		}
	}

	/// <summary>
	/// Mutes the main sound, resets the animations and hands over to the menu window with this
	/// window as callback before hiding.
	/// </summary>
	public void MenuButton()
	{
		Managers.soundManager.MainSound(false);
		Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
		StopAnimations();
		Managers.windowManager.windowMenu.Open(this);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Disables the cancel button at once so a second tap cannot cancel again. It then clears the
	/// progress text and completes the quest with id -1 and the true flag.
	/// </summary>
	public void QuestCancelButton()
	{
		Managers.windowManager.questCancelButton.interactable = false;
		Managers.windowManager.windowGame.questProgress.text = string.Empty;
		Managers.questManager.questSpawner.QuestCompleted(-1, true);
	}
	#endregion

	#region BlockScreen
	/// <summary>
	/// Starts a pause overlay. With fastBlock, the message panel and the fade-in are skipped and
	/// the overlay becomes opaque at once. Otherwise the message comes from the dynamic text table,
	/// using a fixed row per reason for the current language. The sleep advice appears only when
	/// the player sleeps outside a house.
	/// </summary>
	public void BlockScreen(PlayerManager.ActionPauseType pauseType, bool fastBlock = false)
	{
		this.pauseType = pauseType;
		blockScreenOn = true;

		if (!fastBlock)
		{
			blockScreenText.gameObject.transform.parent.gameObject.SetActive(true);
			if (pauseType == PlayerManager.ActionPauseType.SLEEP)
			{
				blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 2];
				if (!Managers.playerManager.insideHouse)
				{
					blockAdviceObj.SetActive(true);
				}
			}
			else if (pauseType == PlayerManager.ActionPauseType.TAKE_WIFE)
			{
				blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 3];
			}
			else if (pauseType == PlayerManager.ActionPauseType.TAKE_CHILD)
			{
				blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 4];
			}
			else if (pauseType == PlayerManager.ActionPauseType.DIE)
			{
				blockScreenText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 5];
			}
		}
		else
		{
			blockScreenText.gameObject.transform.parent.gameObject.SetActive(false);
		}
		StartCoroutine(BlockScreenOn(fastBlock));
	}

	/// <summary>
	/// Fades the shared overlay from alpha 0 to 1 by 0.01 per wait of at least 0.01 s, which is
	/// about 100 steps. It then holds for 3 s and chooses between an ad break and the fade-out.
	/// </summary>
	private IEnumerator BlockScreenOn(bool fastBlock = false)
	{
		Managers.windowManager.blockScreen.gameObject.SetActive(true);
		if (!fastBlock)
		{
			Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, 0f);
			float inc = 0.01f;
			while (Managers.windowManager.blockScreen.color.a < 1)
			{
				Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, Managers.windowManager.blockScreen.color.a + inc);
				yield return new WaitForSeconds(0.01f);
			}

			yield return new WaitForSeconds(3);
		}
		else
		{
			Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, 1f);
		}
		// Sleep always qualifies for an ad. Death qualifies only at level levelToDeathAds or above
		// with death ads enabled. If ads are disabled entirely, control falls through to the
		// fade-out at the end.
		if ((pauseType == PlayerManager.ActionPauseType.DIE && Managers.playerManager.level >= Managers.playerManager.levelToDeathAds && Managers.playerManager.adScript.isDeadAdEnabled) || pauseType == PlayerManager.ActionPauseType.SLEEP)
		{
			if (Managers.playerManager.adScript.adEnable)
			{
				// While adPause is set, the HUD and overlay hide and the ad window takes over with
				// this window as callback. This coroutine then only waits for adPause to clear and
				// ends without fading out, so a later Open finds blockScreenOn still true and
				// starts BlockScreenOff.
				if (Managers.playerManager.adScript.adPause)
				{
					StopAnimations();
					Managers.windowManager.windowAd.Open(this);
					Managers.soundManager.MainSound(false);
					gameObject.SetActive(false);
					Managers.windowManager.blockScreen.gameObject.SetActive(false);

					Managers.playerManager.adScript.AdLoad();

					while (Managers.playerManager.adScript.adPause)
					{
						//wait for ad window callback
						yield return null;
					}
					yield break;
				}
				else
				{
					// No ad pause is needed, so the fade-out starts now and the coroutine returns,
					// which keeps the trailing fade-out below from starting a second time.
					StartCoroutine(BlockScreenOff());
					yield break;
				}
			}
		}
		else if ((pauseType == PlayerManager.ActionPauseType.DIE && Managers.playerManager.level >= Managers.playerManager.levelToDeathAds && !Managers.playerManager.adScript.isDeadAdEnabled))
		{
			// A qualifying death while death ads are disabled still counts toward the ad counter,
			// and adScript then re-evaluates whether ads are enabled.
			Managers.playerManager.adScript.adsCount++;
			Managers.playerManager.adScript.CheckAdsEnable();
		}
		StartCoroutine(BlockScreenOff());
	}

	/// <summary>
	/// Fades the overlay out and restores play. It is public so that Open can resume it after
	/// another window covered the HUD.
	/// </summary>
	public IEnumerator BlockScreenOff()
	{
		// When CheckSeason returns true while the player wakes inside a house, the overlay is
		// dropped without fading and the season scene is loaded instead of running the normal
		// fade-out.
		if (Managers.seasonManager.CheckSeason() && pauseType == PlayerManager.ActionPauseType.SLEEP && Managers.playerManager.insideHouse) // автоматическое пробуждение после сна
		{

			Managers.playerManager.sleeping = false;
			if (Managers.playerManager.house != null)
				Managers.playerManager.house.HouseStateUpdate();

			// Snaps the camera to the orbit target so the view is right once the overlay is gone.
			Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
			Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
			Managers.windowManager.blockScreen.gameObject.SetActive(false);
			blockAdviceObj.SetActive(false);
			blockScreenOn = false;

			Managers.seasonManager.LoadSeasonScene(true);

			yield break;
		}

		// The overlay is reactivated because the ad path hides it before this runs. The message
		// panel is hidden so only the plain cover fades.
		Managers.windowManager.blockScreen.gameObject.SetActive(true);
		blockScreenText.gameObject.transform.parent.gameObject.SetActive(false);
		if (pauseType == PlayerManager.ActionPauseType.DIE || pauseType == PlayerManager.ActionPauseType.SLEEP)
		{
			if (Managers.playerManager.house != null)
				Managers.playerManager.house.HouseStateUpdate();
		}
		// Either zero health or the isDead flag triggers a respawn while the screen is still
		// covered.
		if (Managers.playerManager.curHealth <= 0 || Managers.playerManager.isDead)
		{
			Managers.playerManager.playerScript.Respawn();
		}
		// After taking a child, the special button is cleared unless the house has a nest. Because
		// house is used here without a null check, a TAKE_CHILD block requires a house.
		if (pauseType == PlayerManager.ActionPauseType.TAKE_CHILD)
		{
			if (!Managers.playerManager.house.haveNest)
			{
				Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
				Managers.windowManager.specialButton.SetActive(false);
			}
			Managers.playerManager.house.HouseStateUpdate();
		}
		Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
		Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
		float inc = 0.01f;
		// Uses the same 0.01 step as the fade-in, now toward alpha 0. For DIE and SLEEP, sleeping
		// stays true until this fade has finished.
		while (Managers.windowManager.blockScreen.color.a > 0)
		{
			Managers.windowManager.blockScreen.color = new Color(Managers.windowManager.blockScreen.color.r, Managers.windowManager.blockScreen.color.g, Managers.windowManager.blockScreen.color.b, Managers.windowManager.blockScreen.color.a - inc);
			yield return new WaitForSeconds(0.01f);
		}
		if (pauseType == PlayerManager.ActionPauseType.DIE || pauseType == PlayerManager.ActionPauseType.SLEEP)
		{
			Managers.playerManager.sleeping = false;
		}
		// Final reset. With blockScreenOn false, a later Open will not restart the fade.
		Managers.windowManager.blockScreen.gameObject.SetActive(false);
		blockAdviceObj.SetActive(false);
		blockScreenOn = false;
	}
	#endregion

	#region BarUpdate
	/// <summary>
	/// Opens the quest window while this window stays active, unlike MenuButton, which hides it.
	/// </summary>
	public void QuestHelpOpen()
	{
		Managers.soundManager.MainSound(false);
		Managers.soundManager.PlayAudioClip(SoundIndex.MENU_CLICK);
		StopAnimations();
		Managers.windowManager.windowQuest.Open(this);
	}

	/// <summary>
	/// Each call restarts the warning from transparent. The stored handle keeps two fades from
	/// fighting over the alpha.
	/// </summary>
	public void Aggro()
	{
		if (curAggroText != null)
			StopCoroutine(curAggroText);
		curAggroText = StartCoroutine(AggroTextCor());
	}

	/// <summary>
	/// Red text fades in by 0.05 per 0.05 s (20 steps), stays opaque for aggroTextInterval, and
	/// fades out the same way. It then hides its parent and leaves alpha at 0 for the next run.
	/// </summary>
	public IEnumerator AggroTextCor()
	{
		aggroText.gameObject.transform.parent.gameObject.SetActive(true);

		float aggroAlphaInc = 0.05f;
		aggroText.color = new Color(1f, 0f, 0f, 0f);

		while (aggroText.color.a < 1)
		{
			aggroText.color = new Color(1f, 0f, 0f, aggroText.color.a + aggroAlphaInc);
			yield return new WaitForSeconds(0.05f);
		}
		// Snaps to exact opaque red, because repeated float additions of 0.05 can land just above
		// 1.
		aggroText.color = Color.red;
		float aggroTextCooldown = 0f;
		while (aggroTextCooldown < aggroTextInterval)
		{
			aggroTextCooldown++;
			yield return new WaitForSeconds(1f);
		}
		while (aggroText.color.a > 0)
		{
			aggroText.color = new Color(1f, 0f, 0f, aggroText.color.a - aggroAlphaInc);
			yield return new WaitForSeconds(0.05f);
		}
		aggroText.gameObject.transform.parent.gameObject.SetActive(false);
		aggroText.color = new Color(1f, 0f, 0f, 0f);
	}


	/// <summary>
	/// The freeze bar shows only in winter and only while the window is active. Its value is
	/// curFreeze / maxFreeze, so 30 of 120 gives 0.25. The alarm animation receives the raw
	/// curFreeze instead.
	/// </summary>
	public void FreezeBarUpdate(float speed = 0.5f, bool isInstant = false)
	{
		if (gameObject.activeSelf)
		{
			if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
			{
				freezeBar.IsEnable = true;

				if (isInstant == false)
				{
					freezeBar.SetValueInstant(Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze);
				}
				else
				{
					freezeBar.SetValueInstant(Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze);
				}

				freezeBar.UpdateAlarmAnimation(Managers.playerManager.freezeStats.curFreeze);
			}
			else
			{
				freezeBar.IsEnable = false;
			}
		}
	}

	/// <summary>
	/// Moves the child progress bars toward curStageProgressValue /
	/// neededStageProgressValue[childStage]. Stage 1, and stage 2 inside a house, use the inside
	/// bar; stage 2 outside uses the outside bar. Other stages change nothing.
	/// </summary>
	public void ChildBarUpdate(bool needSatisfied = false)
	{
		//	child in pre birth stage
		//	1. birthing child
		if (Managers.childManager.childStage == 1)
		{
			childBarInside.IsEnable = true;

			//Manage child inside bar
			float mainValue = childBarInside.mainFillImage.fillAmount;
			float goalValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];
			// A goal below the current fill means progress wrapped. The bar fills to 1, its main
			// image is zeroed, and the method recurses to fill from 0. For example, 0.9 to 0.2
			// becomes 0.9 to 1, then 0 to 0.2.
			if (mainValue > goalValue)
			{
				//нужно перезаполнить
				float endSaveVal = goalValue;
				goalValue = 1f;
				Managers.windowManager.windowGame.childIconImage.enabled = false;

				childBarInside.SetValueSlowlyBackground(goalValue, delegate (object arg)
				{
					Managers.windowManager.windowGame.childBarInside.mainFillImage.fillAmount = 0f;
					ChildBarUpdate(needSatisfied);
				}, null, 2);
			}
			else
			{
				//обычное заполнение
				Managers.windowManager.windowGame.childIconImage.enabled = false;
				// The callback receives the bar as its argument, hides it when the fill ends, and
				// then shows the current need icon.
				childBarInside.SetValueSlowlyBackground(goalValue, delegate (object val)
				{
					UI_Bar bar = (UI_Bar)val;
					bar.IsEnable = false;
					Managers.windowManager.windowGame.ChildNeedUpdate();
				}, childBarInside, 2);
			}
		}

		//Stage 2 - child is alive
		if (Managers.childManager.childStage == 2)
		{
			if (Managers.playerManager.insideHouse)
			{
				childBarInside.IsEnable = true;

				//Manage child inside bar
				float mainValue = childBarInside.mainFillImage.fillAmount;
				float goalValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];
				// In stage 2 inside the house, a drop is applied instantly rather than wrapped,
				// and then the need icon is refreshed.
				if (mainValue > goalValue)
				{
					//нужно перезаполнить
					float endSaveVal = goalValue;
					childBarInside.SetValueInstant(endSaveVal);
					Managers.windowManager.windowGame.ChildNeedUpdate();
				}
				else
				{
					//обычное заполнение
					Managers.windowManager.windowGame.childIconImage.enabled = false;
					childBarInside.SetValueSlowlyBackground(goalValue, delegate (object arg)
					{
						Managers.windowManager.windowGame.ChildNeedUpdate();
					}, null, 2);
				}
			}
			else if (childBarOutside.IsEnable)
			{
				// Reached only when the outside bar is already enabled. A lower goal leaves it
				// unchanged; a higher goal animates up over 1 and then refreshes the need icon.
				childBarOutside.IsEnable = true;

				//Manage child outside bar
				float mainValue = childBarOutside.mainFillImage.fillAmount;
				float goalValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];
				if (mainValue > goalValue)
				{
					// Не изменяем значение
				}
				else
				{
					//обычное заполнение
					childBarOutside.SetValueSlowly(goalValue, delegate (object val)
					{
						UI_Bar bar = (UI_Bar)val;
						Managers.windowManager.windowGame.ChildNeedUpdate();
					}, childBarOutside, 1);
				}
			}
			//Manage child in scene bar
			else
			{
				// With the outside bar hidden, the value is set instantly so it is correct once
				// shown. As above, it only moves upward.
				float mainValue = childBarOutside.mainFillImage.fillAmount;
				float goalValue = Managers.childManager.curStageProgressValue / Managers.childManager.neededStageProgressValue[Managers.childManager.childStage];
				if (mainValue > goalValue)
				{
				}
				else
				{
					childBarOutside.SetValueInstant(goalValue);
				}
			}
		}

	}

	/// <summary>
	/// The alarm border loops while the health fraction is at or below percentBorderAlarm.
	/// Otherwise the border is reset to its first frame and stopped, so no half-played frame
	/// remains. The bar animates only while the window is active, restarting any running smoother
	/// from the current fill.
	/// </summary>
	public void HealthBarUpdate()
	{
		float percentHealth = (float)Managers.playerManager.curHealth / (float)Managers.playerManager.maxHealth;
		if (percentHealth <= percentBorderAlarm)
		{
			if (!healthBorderAnim.isPlaying)
				healthBorderAnim.Play();
		}
		else
		{
			healthBorderAnim.clip.SampleAnimation(healthBorderAnim.gameObject, 0f);
			healthBorderAnim.Stop();
		}

		if (gameObject.activeSelf)
		{

			if (healthBarSmoother != null)
				StopCoroutine(healthBarSmoother);
			healthBarSmoother = StartCoroutine(BarUpdateSmoother(healthBar, healthBarAnim, healthBar.fillAmount, percentHealth));
		}
	}

	/// <summary>
	/// Follows the same alarm and smoothing scheme as health, applied to hunger.
	/// </summary>
	public void HungryBarUpdate()
	{
		float percentHungry = (float)Managers.playerManager.curHungry / (float)Managers.playerManager.maxHungry;
		if (percentHungry <= percentBorderAlarm)
		{
			if (!hungryBorderAnim.isPlaying)
				hungryBorderAnim.Play();
		}
		else
		{
			hungryBorderAnim.clip.SampleAnimation(hungryBorderAnim.gameObject, 0f);
			hungryBorderAnim.Stop();
		}

		if (gameObject.activeSelf)
		{
			if (hungryBarSmoother != null)
				StopCoroutine(hungryBarSmoother);
			hungryBarSmoother = StartCoroutine(BarUpdateSmoother(hungryBar, hungryBarAnim, hungryBar.fillAmount, percentHungry));
		}

	}

	/// <summary>
	/// Uses the same alarm rule, but sets the fill directly, with no animation, even while the
	/// window is inactive.
	/// </summary>
	public void SleepBarUpdate()
	{
		float percentSleep = (float)Managers.playerManager.curSleep / (float)Managers.playerManager.maxSleep;
		if (percentSleep <= percentBorderAlarm)
		{
			if (!sleepBorderAnim.isPlaying)
				sleepBorderAnim.Play();
		}
		else
		{
			sleepBorderAnim.clip.SampleAnimation(sleepBorderAnim.gameObject, 0f);
			sleepBorderAnim.Stop();
		}
		sleepBar.fillAmount = percentSleep;
	}

	/// <summary>
	/// Animates the experience bar toward curExp / maxExp. A full bar is emptied first. A goal
	/// below the fill is treated as a level-up: the bar fills to 1 over 0.7, both images are
	/// emptied, then it fills to the goal over 0.7. For example, 0.8 becomes 0.3.
	/// </summary>
	public void EXPBarUpdate()
	{
		if (gameObject.activeSelf)
		{
			float mainValue = expBarUI.mainFillImage.fillAmount;
			float goalValue = (float)Managers.playerManager.curExp / (float)Managers.playerManager.maxExp;
			if (mainValue >= 1f)
			{
				Managers.windowManager.windowGame.expBarUI.mainFillImage.fillAmount = 0f;
				Managers.windowManager.windowGame.expBarUI.animFillImage.fillAmount = 0f;
				mainValue = expBarUI.mainFillImage.fillAmount;
			}
			if (mainValue > goalValue)
			{
				expBarUI.SetValueSlowlyBackground(1f, delegate (object arg)
				{
					Managers.windowManager.windowGame.expBarUI.mainFillImage.fillAmount = 0f;
					Managers.windowManager.windowGame.expBarUI.animFillImage.fillAmount = 0f;
					expBarUI.SetValueSlowlyBackground(goalValue, null, null, 0.7f);
				}, null, 0.7f);
			}
			else
			{
				expBarUI.SetValueSlowlyBackground(goalValue, null, null, 1.5f);
			}
		}
	}

	public void LevelBarUpdate()
	{
		levelText.text = Managers.playerManager.level.ToString();
	}
	/// <summary>
	/// Puts the level into dynamic text row 11, shows the panel, and rewinds and plays the clip.
	/// LevelUpState hides the panel once the clip stops.
	/// </summary>
	public void LevelUp()
	{
		if (gameObject.activeSelf)
		{
			levelUpPanel.GetComponentInChildren<Text>().text = (string.Format(LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 11], Managers.playerManager.level));
			levelUpPanel.SetActive(true);
			levelUpAnim.clip.SampleAnimation(levelUpAnim.gameObject, 0f);
			levelUpAnim.Play();
			StartCoroutine(LevelUpState());
		}
	}
	private IEnumerator LevelUpState()
	{
		while (levelUpAnim.isPlaying)
		{
			yield return null;
		}
		levelUpPanel.SetActive(false);
	}

	/// <summary>
	/// A rise in enemy health sets the main fill directly before the smoother starts, and a drop is
	/// animated by the smoother.
	/// </summary>
	public void EnemyBarUpdate()
	{
		float mainValue = Managers.playerManager.aiTarget.curHealth;
		float goalValue = Managers.playerManager.aiTarget.maxHealth;
		if (mainValue / goalValue > enemyHealthBar.fillAmount)
		{
			enemyHealthBar.fillAmount = mainValue / goalValue;
		}
		if (gameObject.activeSelf)
		{
			if (enemyHealthBarSmoother != null)
				StopCoroutine(enemyHealthBarSmoother);
			enemyHealthBarSmoother = StartCoroutine(BarUpdateSmoother(enemyHealthBar, enemyHealthBarAnim, (enemyHealthBar.fillAmount), mainValue / goalValue));
		}
	}

	//	Bar Updater
	private IEnumerator BarUpdateSmoother(Image main, Image anim, float startFill, float endFill, int speed = 50)
	{
		// Animates a bar made of two images. On a rise, the anim image jumps to the target and
		// main grows toward it. On a fall, main jumps down and anim shrinks toward it, leaving a
		// trailing strip. The step is 1/speed of the gap (1/50 on a fall) per 0.01 s, so 0.2 to
		// 0.7 at speed 50 moves 0.01 per step.
		float balanceSmooth = -1f;
		// For expBar and childProgressImage, a drop is treated as a wrap-around: animate to 1,
		// then start a second run from 0 to the saved target. A balanceSmooth of -1 marks that no
		// wrap is pending.
		if (main == expBar || main == childProgressImage)
		{
			if (startFill > endFill)
			{
				balanceSmooth = endFill;
				endFill = 1f;
			}
		}

		if (startFill < endFill)
		{
			anim.fillAmount = endFill;
			main.fillAmount = startFill;
			float fillInc = (anim.fillAmount - main.fillAmount) / speed;
			while (true)
			{
				// The final step snaps exactly to the target instead of passing it.
				if (main.fillAmount + fillInc <= anim.fillAmount)
				{
					main.fillAmount += fillInc;
					yield return new WaitForSeconds(0.01f);
				}
				else
				{
					main.fillAmount = anim.fillAmount;
					if (balanceSmooth != -1)
					{
						main.fillAmount = 0;
						anim.fillAmount = 0;
						endFill = balanceSmooth;
						if (main == expBar)
						{
							expBarSmoother = StartCoroutine(BarUpdateSmoother(main, anim, main.fillAmount, endFill));
						}
						if (main == childProgressImage)
						{
							childBarSmoother = StartCoroutine(BarUpdateSmoother(main, anim, main.fillAmount, endFill));
						}
					}
					yield break;
				}
			}
		}
		else
		{
			main.fillAmount = endFill;
			anim.fillAmount = startFill;
			float fillInc = (anim.fillAmount - main.fillAmount) / 50f;
			while (true)
			{
				if (anim.fillAmount - fillInc >= main.fillAmount)
				{
					anim.fillAmount -= fillInc;
					yield return new WaitForSeconds(0.01f);
				}
				else
				{
					anim.fillAmount = main.fillAmount;
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// Resets the border and quest-help clips to their first frame and the level-up clip to its
	/// last. It then hides the level-up panel and the aggro text, so nothing is left half-drawn
	/// under another window.
	/// </summary>
	private void StopAnimations()
	{
		if (healthBorderAnim.isPlaying)
		{
			healthBorderAnim.clip.SampleAnimation(healthBorderAnim.gameObject, 0f);
			healthBorderAnim.Stop();
		}
		if (hungryBorderAnim.isPlaying)
		{
			hungryBorderAnim.clip.SampleAnimation(hungryBorderAnim.gameObject, 0f);
			hungryBorderAnim.Stop();
		}
		if (sleepBorderAnim.isPlaying)
		{
			sleepBorderAnim.clip.SampleAnimation(sleepBorderAnim.gameObject, 0f);
			sleepBorderAnim.Stop();
		}
		if (questHelpOpenAnimation.isPlaying)
		{
			questHelpOpenAnimation.clip.SampleAnimation(questHelpOpenAnimation.gameObject, 0f);
			questHelpOpenAnimation.Stop();
		}
		if (levelUpAnim.isPlaying)
		{
			levelUpAnim.clip.SampleAnimation(levelUpAnim.gameObject, levelUpAnim.clip.length);
			levelUpAnim.Stop();
			StopCoroutine(LevelUpState());
		}
		levelUpPanel.SetActive(false);
		aggroText.gameObject.transform.parent.gameObject.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Refreshes only the quest texts: the active quest's progress counts, and its name from the
	/// row chosen by helpImageId. Without an active quest, nothing changes.
	/// </summary>
	public void OnLanguageChange()
	{
		if (Managers.questManager.questSpawner.curQuest != null)
		{
			questProgress.text = Managers.questManager.questSpawner.curQuest.curQuestProgress + "/" + Managers.questManager.questSpawner.curQuest.neededQuestProgress;
			questName.text = LanguageScript.questNames[Managers.windowManager.windowSettings.curLanguage, Managers.questManager.questSpawner.curQuest.helpImageId];
		}
	}

	/// <summary>
	/// Grants a flat 100 experience.
	/// </summary>
	public void ExpButton()
	{
		Managers.playerManager.ExpGain(100);
	}


	/// <summary>
	/// The child buttons only broadcast events; the messenger's listeners do the work.
	/// </summary>
	public void ChildCallButton()
	{
		Messenger.Broadcast(GameEvent.CHILD_CALL_BUTTON);
	}

	public void ChildEatButton()
	{
		Messenger.Broadcast(GameEvent.CHILD_EAT_BUTTON);
	}

	public void ChildSpecialButton()
	{
		Messenger.Broadcast(GameEvent.CHILD_SPECIAL_BUTTON);
	}

	public void ChildUncallButton()
	{
		Messenger.Broadcast(GameEvent.CHILD_UNCALL_BUTTON);
	}
	public void ChangeChildNeed(ChildNeedsScript.ChildNeed curNeed)
	{
		int curNeedInt = (int)curNeed;
	}

	/// <summary>
	/// Sets sleeping and shows the grow-screen block. ChildReleaseEnd undoes both, so the two calls
	/// must be paired.
	/// </summary>
	public void ChildRelease()
	{
		Managers.playerManager.sleeping = true;
		childGrowScreenBlock.gameObject.SetActive(true);
	}

	public void ChildReleaseEnd()
	{
		childGrowScreenBlock.gameObject.SetActive(false);
		Managers.playerManager.sleeping = false;
	}

	public void ChildProgressButton(float value)
	{
		Managers.childManager.AddStageProgress(value);
	}

	/// <summary>
	/// Adds minutes straight to the season cooldown, without clamping.
	/// </summary>
	public void SeasonProgressButton(float value)
	{
		Managers.seasonManager.curSeason_Cooldown_Mins += value;
	}

	/// <summary>
	/// Clamps the new value to the range 0 to maxSleep, so 90 + 30 with a max of 100 gives 100. It
	/// then redraws the sleep bar.
	/// </summary>
	public void SleepProgressButton(int value)
	{
		Managers.playerManager.curSleep = (Mathf.Clamp((Managers.playerManager.curSleep + value), 0, Managers.playerManager.maxSleep));
		Managers.windowManager.windowGame.SleepBarUpdate();
	}

	/// <summary>
	/// Shows the icon for the current need by indexing childNeedSprites with the enum value, so the
	/// array order must match ChildNeed. If the need is NONE or the needs script is missing, the
	/// icon is left as it is.
	/// </summary>
	public void ChildNeedUpdate()
	{
		if (Managers.childManager.needsScript != null)
		{
			if (Managers.childManager.needsScript.curNeed != ChildNeedsScript.ChildNeed.NONE)
			{
				if (Managers.windowManager.windowGame.childIconImage != null)
				{
					Managers.windowManager.windowGame.childIconImage.sprite = Managers.windowManager.windowGame.childNeedSprites[(int)Managers.childManager.needsScript.curNeed];
					Managers.windowManager.windowGame.childIconImage.enabled = true;
				}
			}
		}
	}
}
