/*
 * Holds one house's stored food and nest state and keeps the scene objects and game-window text in
 * step with them. The trigger callbacks mark the house as the player's target and toggle the
 * special button. ItemDrop moves the carried item into curFood, curNest or nestDurability, and
 * EatFromHeap moves food into the player's hunger and health. Both then call HouseStateUpdate,
 * which rescales the food heap, shows the wife and kid, sets the wife's enableChild flag and moves
 * the child manager's state. These visuals follow the fields only when it runs.
 */
using UnityEngine;

public class House : MonoBehaviour {
	/// <summary>
	/// A match with the player's familyHouseId makes this the family house, which is the only one
	/// that shows the wife and kid or enables a child.
	/// </summary>
	public int houseId;
	public bool playerVisited = false;
	public GameObject houseExit;
	public GameObject houseEnter;
	
	/// <summary>
	/// ItemDrop's cap and EatFromHeap's limits keep curFood within 0..maxFood. maxFood is also the
	/// divisor of every fill ratio below.
	/// </summary>
	public int curFood = 0;
	public int maxFood = 20;
	[SerializeField]
	private GameObject foodHeapObj = null;
	
	public bool haveNest = false;
	/// <summary>
	/// While no nest exists, curNest counts branches toward completeNest. On completion it resets
	/// to 0, and nestDurability, a 0..100 percentage, starts at 100.
	/// </summary>
	public int completeNest = 20;
	public int curNest = 0;
	public int nestDurability = 0;
	
	[SerializeField]
	private GameObject nestObj = null;
	[SerializeField]
	private MeshRenderer nestMesh = null;
	
	public GameObject wifeObj = null;
	[SerializeField]
	private GameObject kidObj = null;
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject == Managers.playerManager.playerScript.gameObject) {
			// Records this house as the target for the player's special-button handling. The
			// button starts in the DISABLE state with the first special image.
			Managers.playerManager.playerScript.curTargetHouse = this;
			Managers.windowManager.specialButton.SetActive(true);
			Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[0];
			Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.DISABLE;
		}
		
		return; 
	}
	
	void OnTriggerExit(Collider other) {
		// The button and billboards are hidden only if the player is outside and awake, so going
		// in or falling asleep keeps them.
		if (other.gameObject == Managers.playerManager.playerScript.gameObject && !Managers.playerManager.insideHouse && !Managers.playerManager.sleeping) {
			Managers.windowManager.specialButton.SetActive(false);	
			Managers.playerManager.foodHeapBillboard.SetActive(false);	
			Managers.playerManager.wifeBillboard.SetActive(false);	
		}
	}
	
	public void ItemDrop() {
		ItemScript item = Managers.playerManager.playerScript.pickedItemObj.GetComponent<ItemScript>();
		
		if (item != null) 
		{
            if (item.isFood) 
			{
			    // Food ids below 10 are stored. BAD_FOOD (10), like any non-food item other than
			    // BRANCH, is only put down on the ground.
			    if ((int)item.itemId < 10) 
                {
				    Managers.soundManager.PlayAudioClip(SoundIndex.COLLECT_SINGLE);
				    // Each stored item adds its points plus foodStoreQualityInc. Example: 10
				    // points with a bonus of 2 on a heap at 15 of 20 gives 27, which is capped to
				    // 20, while totalCornForGame still counts the full 12.
				    curFood += item.points + Managers.playerManager.foodStoreQualityInc;
				    Managers.playerManager.totalCornForGame += (item.points + Managers.playerManager.foodStoreQualityInc);
				    if (curFood > maxFood) curFood = maxFood;
				
				    if (curFood > 0) {
					    foodHeapObj.SetActive(true);
				    } 
				
				    Managers.playerManager.analyticsScript.foodCollected++;
				
				    Managers.playerManager.ExpGain(Managers.playerManager.expForCollect);
				    Managers.windowManager.windowGame.EXPBarUpdate();
				
				    HouseStateUpdate();
				
				    item.Drop();		
				    item.Respawn(false);
				
				    // The item is taken out of both the items and foods lists so it no longer
				    // counts as carried when the buttons refresh.
				    if (Managers.playerManager.playerScript.items.Contains(Managers.playerManager.playerScript.pickedItemObj)) {
					    Managers.playerManager.playerScript.items.Remove(Managers.playerManager.playerScript.pickedItemObj);
				    }
				
				    if (Managers.playerManager.playerScript.foods.Contains (Managers.playerManager.playerScript.pickedItemObj)) {
					    Managers.playerManager.playerScript.foods.Remove (Managers.playerManager.playerScript.pickedItemObj);
				    }
					
				    Managers.playerManager.playerScript.UpdateButtons();
					
					//for quests
					Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.DROP_IN_HOUSE, (int)item.itemId, item.points);
			    }
				else {
					item.Drop();
				}
		    }
            else if (item.itemId == ItemScript.ItemResource.BRANCH) 
			{
                if (!haveNest) 
				{
                    // Each branch adds one step. With completeNest 20, the 20th branch builds the
                    // nest and shows the special button if it is hidden.
                    curNest += 1;
                    if (curNest >= completeNest) 
					{
                        curNest = 0; 
                        nestDurability = 100;
                        haveNest = true;
                        nestMesh.enabled = true;
                        if (!Managers.windowManager.specialButton.activeSelf) {
						    Managers.windowManager.specialButton.SetActive(true);						
					    }
                    }
                }
                else 
				{
                    // Once the nest is built, further branches repair it by their quality, clamped
                    // to 100. For example, 95 plus quality 10 gives 100.
                    nestDurability = Mathf.Clamp(nestDurability + item.quality, 0, 100);
                }
				
				Managers.playerManager.ExpGain(Managers.playerManager.expForCollect);
				Managers.windowManager.windowGame.EXPBarUpdate();
				                
               	HouseStateUpdate();
					
				item.Respawn(false);
				
                if (Managers.playerManager.playerScript.items.Contains(Managers.playerManager.playerScript.pickedItemObj)) {
                    Managers.playerManager.playerScript.items.Remove(Managers.playerManager.playerScript.pickedItemObj);
                }
				
                if (Managers.playerManager.playerScript.foods.Contains (Managers.playerManager.playerScript.pickedItemObj)) {
                    Managers.playerManager.playerScript.foods.Remove (Managers.playerManager.playerScript.pickedItemObj);
                }
				
                Managers.playerManager.playerScript.UpdateButtons();
				
				//for quests
				Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.DROP_IN_HOUSE, (int)item.itemId, item.quality);
			}
            else {
                item.Drop();
            }
        }
    }

    public void EatFromHeap () {
		if (curFood > 0) {
			int transferCornValue = 0;
			
			// Eating is allowed only when hunger or health is more than 10 times
			// foodFromHeapMultiplier below its maximum. With multiplier 2, that means under max
			// minus 20.
			if (Managers.playerManager.curHungry < Managers.playerManager.maxHungry - 10 * Managers.playerManager.foodFromHeapMultiplier || Managers.playerManager.curHealth < Managers.playerManager.maxHealth - 10 * Managers.playerManager.foodFromHeapMultiplier) {	
				int maxCorn = 0;
				
				if (Managers.playerManager.maxHungry - Managers.playerManager.curHungry > Managers.playerManager.maxHealth - Managers.playerManager.curHealth) {
					maxCorn = Managers.playerManager.maxHungry - Managers.playerManager.curHungry;
				}
				else {
					maxCorn = Managers.playerManager.maxHealth - Managers.playerManager.curHealth;
				}
				
				// A portion is the larger shortfall, at most 10, and never more than curFood.
				// Shortfall 30 with curFood 25 takes 10; with curFood 7 it takes 7. Shortfall 4
				// with curFood 9 takes 4.
				if (maxCorn >= 10) {
					if ((curFood - 10) > 0) {
						transferCornValue = 10;
					}
					else {
						transferCornValue = curFood;
					}
				}
				else {
					if ((curFood - maxCorn) > 0) {
						transferCornValue = maxCorn;
					}
					else {
						// When the heap holds no more than maxCorn, the whole heap is taken.
						transferCornValue = curFood;
					}
				}
				
				if (transferCornValue != 0) {
					Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FOOD_EATED, null, null);
						
					//ANIMATING PLAYER
					Managers.playerManager.playerScript._animator.SetBool("horIdle", false);
					Managers.playerManager.playerScript._animator.SetBool("move", false);
					Managers.playerManager.playerScript._animator.SetBool("horMove", false);
					Managers.playerManager.playerScript._animator.SetBool("fly", false);

					// The other movement flags are cleared and eat is set around the eat pause,
					// which leaves the animator in the eating state.
					Managers.playerManager.playerScript.StartPause(PlayerManager.ActionPauseType.EAT);
					Managers.playerManager.playerScript._animator.SetBool("idle", false);
					Managers.playerManager.playerScript._animator.SetBool("eat", true);
								
					// Each unit eaten restores foodFromHeapMultiplier points of both hunger and
					// health, each clamped to its maximum. For example, 10 units at multiplier 2
					// add 20 to each.
					Managers.playerManager.curHungry = Mathf.Clamp(Managers.playerManager.curHungry + transferCornValue * Managers.playerManager.foodFromHeapMultiplier, 0, Managers.playerManager.maxHungry);
					Managers.playerManager.curHealth = Mathf.Clamp(Managers.playerManager.curHealth + transferCornValue * Managers.playerManager.foodFromHeapMultiplier, 0, Managers.playerManager.maxHealth);
					curFood -= transferCornValue;
						
					Managers.windowManager.windowGame.HungryBarUpdate();
					Managers.windowManager.windowGame.HealthBarUpdate();
					
					//for quests
					Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.FOOD_EATED, 0, transferCornValue);
					
					Managers.playerManager.ExpGain(Managers.playerManager.expForEat);
					Managers.windowManager.windowGame.EXPBarUpdate();
						
					Managers.playerManager.playerScript.UpdateButtons();
					HouseStateUpdate();
				}
			}
		}
	}
	
	public void HouseStateUpdate() {
		// Before the nest exists the text shows build progress, such as 7/20. After that it shows
		// durability, such as 85%.
		if (!haveNest) {
		    Managers.windowManager.windowGame.houseNestText.text = curNest + "/" + completeNest;
		}
		else {
		    Managers.windowManager.windowGame.houseNestText.text = nestDurability + "%";
		}
		
		if (haveNest) {
			nestMesh.enabled = true;
		}
		else {
		    nestMesh.enabled = false;
			if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.SLEEP && Managers.windowManager.specialButton.activeSelf) {
				Managers.windowManager.specialButton.SetActive(false);
			}
		}

		
		if (curFood > 0) {
			float foodHeapParam = (float)curFood/(float)maxFood;
			
			// A child is enabled on the wife only in the family house, with the fill ratio at
			// least foodForChild.
			if (foodHeapParam >= Managers.playerManager.foodForChild && Managers.playerManager.familyHouseId == houseId) {
				wifeObj.GetComponent<HouseWife>().enableChild = true;
			}
			else {
				wifeObj.GetComponent<HouseWife>().enableChild = false;
			}
			
			// The fill ratio is mapped between the start and end scale values; a half-full heap
			// gets the midpoint scale.
			foodHeapParam = Mathf.Lerp(Managers.playerManager.foodHeapStartScale, Managers.playerManager.foodHeapEndScale, foodHeapParam);
			Managers.helpVector3.x = foodHeapParam; Managers.helpVector3.y = foodHeapParam; Managers.helpVector3.z = foodHeapParam;
			foodHeapObj.transform.localScale = Managers.helpVector3;
			
			foodHeapObj.SetActive(true);			
			Managers.playerManager.foodHeapBillboard.SetActive(true);
			Managers.playerManager.foodHeapText.text = curFood + "/" + maxFood;
			
			// foodHeapParam now holds the scale, so the ratio is computed again before it is
			// mapped to texture tiling.
			foodHeapParam = (float)curFood/(float)maxFood;
			foodHeapParam = Mathf.Lerp(Managers.playerManager.foodHeapStartTile, Managers.playerManager.foodHeapEndTile, foodHeapParam);
			Managers.helpVector2.x = foodHeapParam; Managers.helpVector2.y = foodHeapParam; 
			foodHeapObj.GetComponent<Renderer>().material.mainTextureScale = Managers.helpVector2;
		}
		else {
			Managers.playerManager.foodHeapBillboard.SetActive(false);
			foodHeapObj.SetActive(false);
			wifeObj.GetComponent<HouseWife>().enableChild = false;
		}
		
		if (Managers.playerManager.haveWife && Managers.playerManager.familyHouseId == houseId) {
			Managers.playerManager.wifeBillboard.SetActive(true);
			wifeObj.SetActive(true);
		}
		else {
			Managers.playerManager.wifeBillboard.SetActive(false);
			wifeObj.SetActive(false);
		}
		
		// The kid model appears only in the seasonScenes[1] scene, in the family house, once a
		// child exists.
		if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[1]
		    && Managers.childManager.childStage != 0
		    && Managers.playerManager.familyHouseId == houseId) {
			kidObj.SetActive(true);					
		}
		else {
			kidObj.SetActive(false);
		}
		
		// Child state changes only while the player is inside. It becomes NEST_SITTING when a
		// child exists and the scene is not seasonScenes[1], and DISABLED otherwise. A child in
		// BACK_SITTING bypasses the family-house check.
		if (Managers.playerManager.familyHouseId == houseId || Managers.childManager.state == ChildScript.ChildState.BACK_SITTING) {
			if (Managers.childManager.childStage != 0 && Managers.windowManager.levelName != Managers.seasonManager.seasonScenes[1]) {
				if (Managers.playerManager.insideHouse) {
					Managers.childManager.ChangeState(ChildScript.ChildState.NEST_SITTING);
				}
			}
			else {
				if (Managers.playerManager.insideHouse) {
					Managers.childManager.ChangeState(ChildScript.ChildState.DISABLED);
				}
			}
		}
		else {
			if (Managers.playerManager.insideHouse) {
				Managers.childManager.ChangeState(ChildScript.ChildState.DISABLED);
			}			
		}
	}
}
