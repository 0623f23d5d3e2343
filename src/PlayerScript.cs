using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    [HideInInspector]
    public Animator _animator; // cat animator
    public Transform center; // end of cat's jaw 

    // Cooldowns
    private float attackCooldown;
    public bool attackButtonPressed; // button pressing/holding - true
    private Vector3 attackBox; // size of attack box

    private float hungryIncCooldown; // for hungry increasing
    private float sleepIncCooldown; // for sleep increasing
    private float freezeIncCooldown; // for freeze increasing
    public float drinkWaterCooldown; // for drink water event

    // Action pause, time when cat cannot do any action (eat, pick, enter..)
    private float curActionInterval = 1f; // how long action will be paused
    private float curActionCooldown; // current state of action pause
    private Coroutine actionPauseCor; // action pause coroutine

    public bool childButtonsEnable = true; // if can pick or eat

    // Particles (with spawned objects)
    public ParticleSystem levelParticle;
    public ParticleSystem poisonParticle;
    public ParticleSystem goldCornParticle;
    public ParticleSystem questParticle;
    public ParticleSystem diggingParticle; 
    public ParticleSystem iceCornParticle;

    // Current house for entering and creationg family and sleeping
    public House curTargetHouse;

    public List<GameObject> items = new List<GameObject>(); // current items cat can pick
    public List<GameObject> foods = new List<GameObject>(); // current foods cat can eat

    // Picked object parameters
    public bool picked; // cat pick something or not
    public ItemScript pickedItem; // current picked item
    public GameObject pickedItemObj; // picked item object to respawn later

    private GameObject curFamilyObj; // current family object (if player stay nearly house)
    private bool haveFamilyObj; // if player stay nearly house (and call house find function)

    private Coroutine aiBarRoutine; // for update health bar of enemy and track it's health state

    public SnowHeapScript snowHeap; // track if player stay nearly snow heap to deactivate it

    // Start pause for any action
    public void StartPause(PlayerManager.ActionPauseType pause)
    {
        curActionCooldown = 0;
        // The enum value is read as milliseconds, so a member valued 1500 pauses actions for 1.5
        // seconds. Restarting the coroutine also restarts the progress from zero.
        curActionInterval = (int)pause / 1000f;
        Managers.playerManager.actionPause = true;
        if (actionPauseCor != null)
        {
            StopCoroutine(actionPauseCor);
        }
        actionPauseCor = StartCoroutine(ActionPause(pause));
    }

    // Action pause corouitne
    IEnumerator ActionPause(PlayerManager.ActionPauseType pause)
    {
        // Animations of actions
        if (pause == PlayerManager.ActionPauseType.EAT) // eat
        {
            Managers.windowManager.windowGame.actionProgressBar.fillAmount = 0;
            Managers.windowManager.windowGame.actionProgressObj.SetActive(true);
            Managers.windowManager.windowGame.actionProgressText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 0];
        }
        if (pause == PlayerManager.ActionPauseType.DRINKING) // water
        {
            Managers.windowManager.windowGame.actionProgressBar.fillAmount = 0;
            Managers.windowManager.windowGame.actionProgressObj.SetActive(true);
            Managers.windowManager.windowGame.actionProgressText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 1];
        }
        if (pause == PlayerManager.ActionPauseType.DIGGING) // snowheap
        {
            Managers.windowManager.windowGame.actionProgressBar.fillAmount = 0;
            Managers.windowManager.windowGame.actionProgressObj.SetActive(true);
            Managers.windowManager.windowGame.actionProgressText.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 13];
            // Digging replaces the interval StartPause derived from the enum, so its length comes
            // from diggingSpeed in seconds, not from the enum value.
            curActionInterval = Managers.playerManager.diggingSpeed;
        }
        if (pause == PlayerManager.ActionPauseType.DIE) // die
        {
            Managers.windowManager.windowGame.actionProgressObj.SetActive(false);
            _animator.SetBool("eat", false);
            if (_animator.GetBool("dig"))
            {
                _animator.SetBool("dig", false);
            }
            if (diggingParticle != null && diggingParticle.isPlaying)
            {
                diggingParticle.Stop();
            }
            _animator.SetBool("idle", true);
        }

        // Loop for action pause
        while (curActionCooldown < curActionInterval && (!Managers.playerManager.isDead || pause == PlayerManager.ActionPauseType.DIE))
        {
            // Update action progress bar fill state
            if (pause == PlayerManager.ActionPauseType.EAT || pause == PlayerManager.ActionPauseType.DRINKING || pause == PlayerManager.ActionPauseType.DIGGING)
            {
                Managers.windowManager.windowGame.actionProgressBar.fillAmount = curActionCooldown / curActionInterval;
            }
            curActionCooldown += Time.deltaTime;
            // This waits one frame. The cooldown grows by the previous frame's delta, so the
            // bar fill runs from 0 toward 1 in step with real time.
            yield return null; // wait while cooldown don't reach interval length
        }
        // Animations of actions
        if (pause == PlayerManager.ActionPauseType.EAT || pause == PlayerManager.ActionPauseType.DRINKING || pause == PlayerManager.ActionPauseType.DIGGING)
        {
            Managers.windowManager.windowGame.actionProgressObj.SetActive(false);
            _animator.SetBool("eat", false);
            _animator.SetBool("drink", false);
            if (_animator.GetBool("dig"))
            {
                _animator.SetBool("dig", false);
            }
            if (diggingParticle != null && diggingParticle.isPlaying)
            {
                diggingParticle.Stop();
            }
            _animator.SetBool("idle", true);
        }
        if (pause == PlayerManager.ActionPauseType.TAKE_WIFE) // take wife
        {
            // The wife object is destroyed only after the full TAKE_WIFE pause, and then the cat
            // is moved into the house it is targeting.
            Destroy(Managers.playerManager.wifeObjs.gameObject);
            EnterHouseButton();
        }

        // actionPause is cleared only here. StartPause stops any running pause before starting a
        // new one, so the flag stays true from the first pause until the last one finishes.
        Managers.playerManager.actionPause = false;
    }

    void Start()
    {
        _animator = GetComponent<Animator>();
        // OverlapBox takes half extents, so this is a box 2.6 units long on each side.
        attackBox = Vector3.one * 1.3f;
        StartCoroutine(BodyState());
    }

    void Update()
    {
        // Current cooldown of attack interval
        if (attackCooldown < Managers.playerManager.attackInterval)
        {
            attackCooldown += Time.deltaTime;
        }

        // Sleeping - can't attack
        if (Managers.playerManager.sleeping)
        {
            // Sleeping drops a held attack button, so attacks do not resume by themselves on
            // waking.
            attackButtonPressed = false;
        }

        // MOBILE VERSION: if attack button pressed constantly - attack again each interval
        if (attackButtonPressed)
        {
            // While the button is held this runs every frame. AttackButton fires only when the
            // cooldown, the pause and the ground checks all pass.
            AttackButton();
        }
    }

    // Damage if cat got some
    public void Damage(int amount, bool animate = true)
    {
        // A negative amount heals, and the result is still capped at maxHealth. Eating bad food
        // calls this with a negated quality.
        Managers.playerManager.curHealth = Mathf.Clamp(Managers.playerManager.curHealth - amount, 0, Managers.playerManager.maxHealth); // decrease health with clamp [0 .. maxHealth]
        Managers.windowManager.windowGame.HealthBarUpdate(); // health bar update
        if (Managers.playerManager.curHealth <= 0) // if died
        {
            StartPause(PlayerManager.ActionPauseType.DIE); // pause die
            Managers.playerManager.playerMove.wingsObj.SetActive(false); // deactivating wings
            Managers.playerManager.curHealth = 0; // cat
            Managers.playerManager.analyticsScript.deaths++; // increase deaths count
            Managers.playerManager.adScript.isDeadAd = true; // ad track

            Managers.playerManager.sleeping = true; // child and cat sleep
            Managers.playerManager.adScript.adPause = true; // ad state pause

            // Dielogic
            if (!Managers.playerManager.isDead) // first time dead
            {
                Managers.playerManager.isDead = true;
                _animator.SetBool("horIdle", false);
                _animator.SetBool("move", false);
                _animator.SetBool("horMove", false);
                _animator.SetBool("fly", false);
                _animator.SetBool("idle", false);
                _animator.SetBool("dead", true);
                _animator.SetTrigger("Die");
                if (Managers.childManager.child != null)
                {
                    Managers.childManager.ChangeState(ChildScript.ChildState.DISABLED);
                }
                Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.DIE, false);
            }

            // If cat has family
            if (Managers.playerManager.house != null && Managers.playerManager.haveWife)
            {
                Managers.playerManager.familyHouseId = Managers.playerManager.house.houseId;
                Managers.playerManager.house.HouseStateUpdate();
            }
        }
        else if (Managers.playerManager.playerMove.hitGround && !_animator.GetBool("fly") && animate)
        {
            _animator.SetTrigger("TakeDamage"); // animation for damage
        }
    }

    // Respawn after death animation
    public void Respawn()
    {
        // With a known house the cat respawns inside it. EnterHouseButton relies on
        // playerManager.house being set.
        if (Managers.playerManager.house != null) // respawn inside the house
        {
            Managers.playerManager.playerScript.EnterHouseButton(); // enter house
        }
        else // respawn in start pos
        {
            transform.position = Managers.playerManager.playerStartPos;
        }

        // Parameters reset
        Managers.playerManager.curHealth = Managers.playerManager.maxHealth / 2;
        Managers.playerManager.curHungry = Managers.playerManager.maxHungry / 3;
        if (Managers.playerManager.curSleep < 100)
        {
            Managers.playerManager.curSleep = 100;
        }
        _animator.SetTrigger("Respawn");
        _animator.SetBool("dead", false);
        _animator.SetBool("idle", true);
        Managers.windowManager.windowGame.HealthBarUpdate();
        Managers.windowManager.windowGame.HungryBarUpdate();
        Managers.windowManager.windowGame.SleepBarUpdate();
        // isDead is cleared last, after the stats and bars are reset.
        Managers.playerManager.isDead = false;
    }

    // Attack button logic
    public void AttackButton()
    {
        // An attack needs no running action pause, a full cooldown and ground contact. Starting
        // the ATTACK pause blocks the other actions for its length.
        if (!Managers.playerManager.actionPause && attackCooldown >= Managers.playerManager.attackInterval && Managers.playerManager.playerMove.hitGround)
        {
            StartPause(PlayerManager.ActionPauseType.ATTACK);
            attackCooldown = 0; // reset attack interval

            // Playing audit from sounds interval
            Managers.soundManager.PlayAudioClip((SoundIndex)Random.Range(5, 7));

            // Attack button animation
            _animator.SetBool("horIdle", false);
            _animator.SetBool("move", false);
            _animator.SetBool("horMove", false);
            _animator.SetBool("fly", false);
            _animator.SetTrigger("Attack");
            _animator.SetBool("idle", true);

            // Checking enemies in attackbox
            Collider[] attack = Physics.OverlapBox(center.transform.position + transform.forward * (Managers.playerManager.attackRange / 2), attackBox);
            for (int i = 0; i < attack.Length; i++)
            {
                // Only layer 9 colliders are hit. The break below means at most one enemy takes
                // damage per swing.
                if (attack[i].gameObject.layer == 9) // if found
                {
                    //Deal damage to the enemy
                    IDamageable attackedEnemy = attack[i].gameObject.GetComponent<IDamageable>();
                    // The product is truncated toward zero. A damage of 10 with a multiplier of
                    // 1.25 deals 12.
                    attackedEnemy.Damage((int)(Managers.playerManager.attackDamage * Managers.playerManager.attackMultiplier));

                    // Track bar
                    AIScript enemyForTrack = attack[i].gameObject.GetComponent<AIScript>();
                    if (enemyForTrack != null)
                    {
                        // The tracking coroutine restarts only when the bar is hidden or the
                        // target has changed, so repeated hits on one enemy keep the same routine.
                        if (!Managers.windowManager.enemyHealthBarObj.activeSelf || Managers.playerManager.aiTarget != enemyForTrack) // if cat attacked other enemy
                        {
                            if (aiBarRoutine != null)
                            {
                                StopCoroutine(aiBarRoutine);
                            }
                            Managers.playerManager.aiTarget = enemyForTrack;
                            // Setting aggression keeps the bar loop in AIBarState running until
                            // that enemy dies or calms down.
                            enemyForTrack.aggressionEnable = true;
                            aiBarRoutine = StartCoroutine(AIBarState());
                        }
                    }

                    // If child's state disabled
                    if (enemyForTrack != null)
                    {
                        Managers.childManager.PlayerAttack(enemyForTrack);
                    }

                    // Update enemy health bar
                    Managers.windowManager.windowGame.EnemyBarUpdate();
                    break;
                }
            }
        }
    }

    // Eating button logic
    public void EatButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            int foodQuestId = -1;
            for (int i = 0; i < foods.Count; i++)
            {
                ItemScript food = foods[i].GetComponent<ItemScript>();
                if (food != null && food.isFood)
                {
                    // Food the child is currently eating is skipped. The same item is allowed once
                    // the child is no longer in the EAT state.
                    if (Managers.childManager.child == null || food != Managers.childManager.child.curFood || (food == Managers.childManager.child.curFood && Managers.childManager.state != ChildScript.ChildState.EAT)) // to prevent stealing food from child while he is eating
                    {
                        // Picking object if ungrabbed
                        if (!picked || pickedItem != food)
                        {
                            // A different held item goes back to its spawn, as eating ends the hold.
                            if (picked) pickedItem.Respawn(false);
                            pickedItem = food;
                            pickedItem.Pick();
                        }

                        // Animation
                        _animator.SetBool("horIdle", false);
                        _animator.SetBool("move", false);
                        _animator.SetBool("horMove", false);
                        _animator.SetBool("fly", false);
                        // The pause is started before "idle" is cleared and "eat" is set. The
                        // coroutine resets these flags when the pause ends.
                        StartPause(PlayerManager.ActionPauseType.EAT);
                        _animator.SetBool("idle", false);
                        _animator.SetBool("eat", true);

                        // Achievement food action
                        Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FOOD_EATED);

                        // Spawn new food
                        food.Respawn(false);

                        // If eated bad food
                        if (food.itemId == ItemScript.ItemResource.BAD_FOOD)
                        {
                            poisonParticle.Play();
                            // A negated quality goes through Damage, so health stays clamped and
                            // death is still handled. Passing false skips the hurt animation.
                            Damage(-food.quality, false);
                        }
                        else if (Managers.playerManager.curHealth + food.quality > Managers.playerManager.maxHealth) // if bigger than healthbar maxHealth
                        {
                            Managers.playerManager.curHealth = Managers.playerManager.maxHealth;
                        }
                        else
                        {
                            Managers.playerManager.curHealth += food.quality;
                        }

                        // Track how many satiety given
                        int sateityDifference = 0;

                        // Increase cat hungry
                        if (Managers.playerManager.curHungry + food.quality > Managers.playerManager.maxHungry) // if bigger than hungrybar maxHunger
                        {
                            sateityDifference = Managers.playerManager.maxHungry - Managers.playerManager.curHungry;
                            Managers.playerManager.curHungry = Managers.playerManager.maxHungry;
                        }
                        else
                        {
                            Managers.playerManager.curHungry += food.quality;
                            sateityDifference = food.quality;
                        }

                        // Update bars state (health and hungry)
                        Managers.windowManager.windowGame.HealthBarUpdate();
                        Managers.windowManager.windowGame.HungryBarUpdate();

                        // Sending quest event by eating
                        Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.FOOD_EATED, (int)food.itemId, sateityDifference);

                        // Exp for eating
                        Managers.playerManager.ExpGain(Managers.playerManager.expForEat);
                        Managers.windowManager.windowGame.EXPBarUpdate();

                        // Respawn picked object if cat stop pick it for eating it
                        foodQuestId = i;
                        if (picked)
                        {
                            // Eating ends the hold. The held item is respawned and the pick button
                            // sprite goes back to its empty state.
                            pickedItem.Respawn(false);
                            picked = false;
                            Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
                        }
                        break;
                    }
                }
            }
            // Delete food from quest target list of near foods
            if (foodQuestId != -1)
            {
                // The same object can be in both lists, because food is also added to items, so it
                // is removed from both.
                if (items.Contains(foods[foodQuestId]))
                {
                    items.Remove(foods[foodQuestId]);
                }
                foods.RemoveAt(foodQuestId);
            }
            else if (Managers.playerManager.insideHouse) // Eat from heap at home if no food found
            {
                Managers.playerManager.house.EatFromHeap();
            }

            // Update specialbutton if child tired of eating
            UpdateButtons();
        }
    }

    // Pick button logic
    public void PickButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            if (picked) // if picked anything
            {
                // Inside the house the drop goes through the house, not the item.
                if (!Managers.playerManager.insideHouse) // drop outside
                {
                    pickedItem.Drop();
                }
                else // drop inside the house
                {
                    Managers.playerManager.house.ItemDrop();
                }
                picked = false;
                Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
                UpdateButtons();
            }
            else // pick nearest item
            {
                // The first entry with an ItemScript is taken, so "nearest" here means the
                // earliest to enter the trigger.
                for (int i = 0; i < items.Count; i++)
                {
                    ItemScript item = items[i].GetComponent<ItemScript>();
                    if (item != null)
                    {
                        pickedItem = item;
                        picked = true;
                        Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[1];
                        pickedItem.Pick();
                        // The object is kept so it can be respawned if the cat eats instead of
                        // dropping it.
                        pickedItemObj = items[i]; // track it to spawn later on if not drop now
                        break;
                    }
                }
                UpdateButtons(); // child state track
            }
        }
    }

    // Entering house logic
    public void EnterHouseButton()
    {
        // Activate houses, choosing one
        if (curTargetHouse != null)
        {
            Managers.playerManager.house = curTargetHouse;
        }
        if (Managers.playerManager.house != null)
        {
            Managers.playerManager.house.playerVisited = true; // visited in achievements check 
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.HOUSE_VISITED);
        }
        if (Managers.playerManager.house.haveNest)
        {
            // Each entry wears the nest down by houseDurabilityPerEnter, clamped to 0–100. At 0
            // the nest is removed below.
            Managers.playerManager.house.nestDurability = Mathf.Clamp(Managers.playerManager.house.nestDurability - Managers.playerManager.houseDurabilityPerEnter, 0, 100);
        }
        if (Managers.playerManager.house.nestDurability == 0 && Managers.playerManager.house.haveNest)
        {
            Managers.playerManager.house.curNest = 0;
            Managers.playerManager.house.haveNest = false;
        }

        // Update camera, player position and etc.
        transform.position = Managers.playerManager.house.houseEnter.transform.position;

        // Update camera and player states
        Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
        Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
        // Inside the house position correction is switched off and the cat is forced upright.
        Managers.playerManager.playerMove.needCorrection = false;
        transform.up = Vector3.up;
        Managers.playerManager.insideHouse = true;
        Managers.windowManager.windowGame.houseNestPanel.SetActive(true); // show nests icon in the top left corner
        Managers.playerManager.house.HouseStateUpdate(); // show appropriate nest icon in the top left corner nests icon
        Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.HOUSE_ENTER, 0, 0);
    }

    // Exiting house logic
    public void ExitHouseButton()
    {
        if (!Managers.playerManager.actionPause)
        {
            // Update player position
            transform.position = Managers.playerManager.house.houseExit.transform.position;

            // Update camera and player states
            Camera.main.transform.position = Managers.playerManager.orbitCamera.target.position;
            Camera.main.transform.rotation = Managers.playerManager.orbitCamera.target.rotation;
            Managers.playerManager.playerMove.needCorrection = true;
            Managers.playerManager.insideHouse = false;
            Managers.windowManager.windowGame.houseNestPanel.SetActive(false);
            // The special button is hidden on exit, since its family or child actions belong to
            // the house.
            Managers.windowManager.specialButton.SetActive(false);
        }
    }

    // Enter to sleep logic
    public void SleepButton()
    {
        if (!Managers.playerManager.actionPause)
        {
            // Sleeping
            if (Managers.playerManager.insideHouse && Managers.playerManager.house.haveNest) // inside the house with nest (best regeneration)
            {
                // Sleeping in a nest restores the most sleep, clamped to maxSleep, and is the only
                // case that grants sleep experience.
                Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + Managers.playerManager.sleepInsideNest, 0, Managers.playerManager.maxSleep); // increse n = sleepInsideNest
                Managers.windowManager.windowGame.HealthBarUpdate();
                Managers.windowManager.windowGame.HungryBarUpdate();
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.SLEEPED, 0, 0);
                Managers.playerManager.ExpGain(Managers.playerManager.expForSleep);
                Managers.windowManager.windowGame.EXPBarUpdate();

                // Decrease house nest durability
                Managers.playerManager.house.nestDurability = Mathf.Clamp(Managers.playerManager.house.nestDurability - Managers.playerManager.houseDurabilityPerSleep, 0, 100); // decrease durability
                // A nest worn down to 0 by sleeping is removed the same way as on entering.
                if (Managers.playerManager.house.nestDurability == 0)
                {
                    Managers.playerManager.house.haveNest = false; // destroy nest if no more durability left
                    Managers.playerManager.house.curNest = 0;
                }
            }
            else if (!Managers.playerManager.insideHouse) // outside the house - fail regeneration
            {
                if (Managers.windowManager.levelName.Equals(Managers.seasonManager.seasonScenes[1])) // winter level
                {
                    // On the winter level, sleeping outside with no freeze resist sets warmth to
                    // 0. Otherwise half of maxFreeze is lost: with max 100 and current 70, the
                    // result is 20.
                    if (Managers.playerManager.freezeResist == 0)
                    {
                        Managers.playerManager.freezeStats.curFreeze = 0; // cat dead in winter if freeze resist = 0
                    }
                    else
                    {
                        Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze - Managers.playerManager.freezeStats.maxFreeze / 2f, 0, Managers.playerManager.freezeStats.maxFreeze); // lose half of the warmth
                    }
                    Managers.playerManager.playerScript.UpdateFreezeTexture();
                    Managers.windowManager.windowGame.FreezeBarUpdate(0.5f, false);
                }
                Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + Managers.playerManager.sleepOutside, 0, Managers.playerManager.maxSleep); // increse n = sleepOutside
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.SLEEPED, 0, 0);
            }
            else // inside the house but without nest - enough regeneration
            {
                Managers.playerManager.curSleep = Mathf.Clamp(Managers.playerManager.curSleep + Managers.playerManager.sleepInsideHouse, 0, Managers.playerManager.maxSleep); // increase n = sleepInsideHouse
                Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.SLEEPED, 0, 0);
            }

            // Begin sleeping
            Managers.playerManager.sleeping = true;
            Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.SLEEP, false);
            Managers.windowManager.specialButton.SetActive(false);

            // Update family house
            if (Managers.playerManager.house != null && Managers.playerManager.haveWife)
            {
                Managers.playerManager.familyHouseId = Managers.playerManager.house.houseId;
            }

            Managers.windowManager.windowGame.SleepBarUpdate(); // update sleep bar values
        }
    }

    // AI enemy bar logic (track until dead)
    IEnumerator AIBarState()
    {
        Managers.windowManager.enemyHealthBarObj.SetActive(true);
        // Enemy name texts start at index 6 of the dynamic texts, offset by the enemy's AIid.
        Managers.windowManager.enemyHealthName.text = LanguageScript.dynamicTexts[Managers.windowManager.windowSettings.curLanguage, 6 + (int)Managers.playerManager.aiTarget.AIid]; // aiid = 0,1,2..
        // The state is checked once per second, so the bar can stay visible up to a second after
        // the end condition.
        while (Managers.playerManager.aiTarget.curHealth > 0 && Managers.playerManager.aiTarget.aggressionEnable && Managers.playerManager.curHealth > 0)
        {
            yield return new WaitForSeconds(1f);
        }
        Managers.windowManager.enemyHealthBarObj.SetActive(false);
    }

    // EatButton - target scanner
    void OnTriggerEnter(Collider other)
    {
        ItemScript item = other.gameObject.GetComponent<ItemScript>();
        // Food goes into both lists. Non-food items go only into items, and the Contains checks
        // stop duplicates when a trigger is entered twice.
        if (item != null && item.isFood && !foods.Contains(other.gameObject))
        {
            foods.Add(other.gameObject); // add food for eating
        }
        if (item != null && !items.Contains(other.gameObject))
        {
            items.Add(other.gameObject); // add items for picking
        }

        // Family trigger detection
        if (other.gameObject.layer == 13)
        {
            curFamilyObj = other.gameObject;
            haveFamilyObj = true;
        }
        UpdateButtons();
    }

    // EatButton - target scanner
    void OnTriggerExit(Collider other)
    {
        ItemScript item = other.gameObject.GetComponent<ItemScript>();
        if (item != null && item.isFood && foods.Contains(item.gameObject))
        {
            foods.Remove(other.gameObject); // delete lost food
        }
        if (item != null && items.Contains(item.gameObject))
        {
            items.Remove(other.gameObject); // delete lost items
        }

        // Family trigger detection
        if (other.gameObject.layer == 13)
        {
            curFamilyObj = null;
            haveFamilyObj = false;
        }
        UpdateButtons();
    }

    // Buttons logic
    public void UpdateButtons()
    {
        // Update pick button state
        if (items.Count > 0)
        {
            Managers.windowManager.pickButton.interactable = true;
        }
        else
        {
            Managers.windowManager.pickButton.interactable = false;
        }

        // Update eat button if no food near
        if (!Managers.playerManager.insideHouse) // outside houses
        {
            // Outside, eating is possible with nearby food when nothing is held, or when the held
            // item is food.
            if ((foods.Count > 0 && !picked) || (picked && pickedItem.isFood)) // if food detected or picked
            {
                // Setting eat buttons state
                if (Managers.childManager.state != ChildScript.ChildState.BACK_SITTING)
                {
                    Managers.windowManager.eatButton.interactable = true;
                }
                else if (Managers.childManager.child != null)
                {
                    Managers.windowManager.eatButton.interactable = false;
                }

                if (Managers.childManager.child != null && (Managers.childManager.state == ChildScript.ChildState.FOLLOWING || Managers.childManager.state == ChildScript.ChildState.IDLE))
                {
                    // The child eat button is hidden when the cat holds the child's chosen food,
                    // or when that food has not respawned yet.
                    if ((Managers.childManager.child.curFood == pickedItem && picked) || (Managers.childManager.child.curFood != null && !Managers.childManager.child.curFood.respawned)) // delete state if player take item from heap but child dont running to eat yet
                    {
                        Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                    }
                    // The first good food that the cat is not holding becomes the child's target
                    // and shows the child eat button.
                    for (int i = 0; i < foods.Count; i++) // searching child food for eat button state
                    {
                        ItemScript localfood = foods[i].GetComponent<ItemScript>(); // ItemScript to get the itemid
                        if (localfood.isFood && localfood.itemId != ItemScript.ItemResource.BAD_FOOD)
                        {
                            if ((picked && localfood != pickedItem) || !picked) // active
                            {
                                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(true);
                                Managers.childManager.child.curFood = localfood;
                                break;
                            }
                        }
                    }
                }
                else // child not need to run to food
                {
                    Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                }

            }
            else
            {
                Managers.windowManager.windowGame.childEatButton.gameObject.SetActive(false);
                Managers.windowManager.eatButton.interactable = false;
            }
        }
        else // inside the house
        {
            // Inside the house, food stored in the house also counts as something to eat.
            if (((foods.Count > 0 || Managers.playerManager.house.curFood > 0) && !picked) || (picked && pickedItem.isFood)) // if food detected or picked or there is some food at the home
            {
                Managers.windowManager.eatButton.interactable = true;
            }
            else
            {
                Managers.windowManager.eatButton.interactable = false;
            }
        }

        // Special button - family / child create state check
        if (haveFamilyObj && // if player stay nearly house
            Managers.questManager.questHelpers[6].IsSatisfies()) // if child quest is satisfied
        {
            // Update interface
            Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[3];
            Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.FAMILY_CREATE;
            Managers.windowManager.specialButton.SetActive(true);
        }
        else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.FAMILY_CREATE)
        {
            Managers.windowManager.specialButton.SetActive(false);
        }
    }

    // Freeze texture logic
    bool CheckFreezeTextureIndex()
    {
        if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
        {
            for (int i = 0; i < Managers.playerManager.freezeStats.freezeTextureEnableValues.Length; i++)
            {
                // curFreeze is warmth, so the frozen fraction is 1 minus curFreeze/max. With 30
                // out of 100 it is 0.7.
                float curFreezePercent = 1 - Managers.playerManager.freezeStats.curFreeze / Managers.playerManager.freezeStats.maxFreeze;
                // The thresholds are expected to ascend. The chosen index is the first i whose
                // next threshold is above the fraction, or the last one once its threshold is
                // reached. With thresholds [0, 0.3, 0.6] and a fraction of 0.45, i is 1.
                if ((curFreezePercent >= Managers.playerManager.freezeStats.freezeTextureEnableValues[i] && i == (Managers.playerManager.freezeStats.freezeTextureEnableValues.Length - 1)) || curFreezePercent < Managers.playerManager.freezeStats.freezeTextureEnableValues[i + 1]) // one of the indexes
                {
                    // This returns true only when the index changes, so textures are swapped only
                    // on a change.
                    if (i == Managers.playerManager.freezeStats.curFreezeTextureIndex)
                    {
                        return false;
                    }
                    Managers.playerManager.freezeStats.curFreezeTextureIndex = i;
                    return true;
                }
            }
        }
        else
        {
            // Outside winter the index goes back to 0 and no texture is applied.
            Managers.playerManager.freezeStats.curFreezeTextureIndex = 0;
            return false;
        }
        return false;
    }
    public void UpdateFreezeTexture()
    {
        SkinnedMeshRenderer playerRenderer = GetComponentInChildren<SkinnedMeshRenderer>(); // player mesh
        MeshRenderer wingsObj = Managers.playerManager.playerMove.wingsObj.GetComponent<MeshRenderer>(); // wings mesh
        if (CheckFreezeTextureIndex() && playerRenderer != null && wingsObj != null)
        {
            playerRenderer.material.SetTexture("_DecalTex", Managers.playerManager.freezeStats.freezeBodyTextures[Managers.playerManager.freezeStats.curFreezeTextureIndex]);
            wingsObj.material.SetTexture("_DecalTex", Managers.playerManager.freezeStats.freezeWingsTextures[Managers.playerManager.freezeStats.curFreezeTextureIndex]);
        }
    }

    // Some cat states logic
    IEnumerator BodyState()
    {
        // The texture matching the loaded warmth is applied once before the loop starts.
        if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[1]) // winter level
        {
            UpdateFreezeTexture();
        }

        // One tick every 0.1 s, with each cooldown growing by 0.1, so an interval is in seconds.
        // An interval of 5 fires after 50 ticks plus the reset tick. Nothing drains while
        // sleeping.
        while (true) // increasing/decreasing hungry/sleepy/freezing percents
        {
            if (!Managers.playerManager.sleeping)
            {
                #region Hungry
                // Hungry
                if (hungryIncCooldown >= Managers.playerManager.hungryIncInterval) // decrease hungry bar
                {
                    hungryIncCooldown = 0;
                    if (Managers.playerManager.curHungry > 0) // if not zero
                    {
                        Managers.playerManager.curHungry = Mathf.Clamp(Managers.playerManager.curHungry - Managers.playerManager.hungryIncValue, 0, Managers.playerManager.maxHungry); // update hungry
                        Managers.windowManager.windowGame.HungryBarUpdate(); // decrease hungry bar from hungryinc value and clamp
                    }
                    else // cat starts to die
                    {
                        // At zero hunger, each hungry interval deals healthLostValue damage
                        // without the hurt animation.
                        Damage(Managers.playerManager.healthLostValue, false);
                    }
                }
                else
                {
                    hungryIncCooldown += 0.1f;
                }
                #endregion

                #region Sleepy
                // Sleepy
                if (sleepIncCooldown >= Managers.playerManager.sleepIncInterval) // decrease sleep bar
                {
                    sleepIncCooldown = 0;
                    if (Managers.playerManager.curSleep > 0) // if not zero
                    {
                        Managers.playerManager.curSleep -= Managers.playerManager.sleepIncValue;
                        if (Managers.playerManager.curSleep < 0) // clamp
                        {
                            Managers.playerManager.curSleep = 0;
                        }
                    }
                    // Try to sleep automatically
                    else if (Managers.playerManager.playerMove.hitGround && !Managers.playerManager.actionPause)
                    {
                        SleepButton();
                    }
                    Managers.windowManager.windowGame.SleepBarUpdate();
                }
                else
                {
                    sleepIncCooldown += 0.1f;
                }
                #endregion

                // Drinking water event logic
                if (drinkWaterCooldown < Managers.playerManager.drinkWaterInterval)
                {
                    drinkWaterCooldown += 0.1f;
                }
                else
                {
                    // Thirst is only raised here. The drinking button clears it and resets the
                    // cooldown.
                    Managers.playerManager.thirsty = true;
                }

                if (Managers.seasonManager.curSeason == SeasonManager.Season.WINTER)
                {
                    if (!Managers.playerManager.insideHouse) // outside houses
                    {
                        #region Freezing
                        // Freezing
                        if (freezeIncCooldown >= Managers.playerManager.freezeStats.freezeIncInterval) // if freezebar < 1
                        {
                            freezeIncCooldown = 0; // reset cooldown
                            // Each freeze interval adds freezeIncValue plus freezeResist to
                            // warmth. Warmth only falls when their sum is negative, and damage
                            // starts when it reaches 0.
                            Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.freezeIncValue + Managers.playerManager.freezeResist, 0, Managers.playerManager.freezeStats.maxFreeze); // increase frost - player freezing
                            Managers.windowManager.windowGame.FreezeBarUpdate(0.5f, false); // update freeze bar state 
                            if (Managers.playerManager.freezeStats.curFreeze <= 0) // cat is freezing
                            {
                                Damage(Managers.playerManager.freezeStats.healthLostValue, false); // cat take damage
                            }
                            UpdateFreezeTexture();
                        }
                        else // dont'affect
                        {
                            freezeIncCooldown += 0.1f; // cooldown
                        }
                        #endregion
                    }
                    else // inside the house (could be not a warm, but at least not that freezing) - for keeping state
                    {
                        UpdateFreezeTexture();
                        // Inside the house warmth rises by warmIncValue every 0.1 s tick, clamped
                        // to maxFreeze.
                        Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.warmIncValue, 0, Managers.playerManager.freezeStats.maxFreeze); // increase freezebar percent
                        Managers.windowManager.windowGame.FreezeBarUpdate(0f, true); // update freezebar
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    // Family create button function
    public void FamilyCreateButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            // The wife object is destroyed and the cat moved inside only when this pause finishes,
            // in ActionPause.
            StartPause(PlayerManager.ActionPauseType.TAKE_WIFE);

            // Animations of actions
            _animator.SetBool("horIdle", false);
            _animator.SetBool("move", false);
            _animator.SetBool("horMove", false);
            _animator.SetBool("fly", false);
            _animator.SetBool("idle", true);

            Managers.playerManager.haveWife = true; // create a family
            Managers.playerManager.familyHouseId = Managers.playerManager.house.houseId; // track a house with a family

            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.HAVE_WIFE, 0, 0); // quest event for take a wife

            Managers.windowManager.specialButton.SetActive(false);
            Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.TAKE_WIFE, false); // animation for joining family (no interference from player)
        }
    }

    // Child create button function
    public void ChildCreateButton()
    {
        // foodForChild is a fraction of the house store. With 60 of 100 food and a value of 0.5,
        // the check passes and 50 food is taken. It works only at child stage 0.
        if ((float)Managers.playerManager.house.curFood / (float)Managers.playerManager.house.maxFood >= Managers.playerManager.foodForChild && Managers.childManager.childStage == 0 && !Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            Managers.playerManager.house.curFood -= (int)(Managers.playerManager.foodForChild * Managers.playerManager.house.maxFood); // take/reduce n percent of food in house for HaveChild quest
            Managers.childManager.AddStageProgress(1f, false); // add child level and animations for kids playing games
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.HAVE_CHILD, 0, 0); // quest for spawn child
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FAMILY_CREATED);
            StartPause(PlayerManager.ActionPauseType.TAKE_CHILD);
            Managers.windowManager.specialButton.SetActive(false);
            Managers.windowManager.windowGame.BlockScreen(PlayerManager.ActionPauseType.TAKE_CHILD, false); // animation for spawn kids

        }
    }

    // DrinkingWater
    public void DrinkingButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround)
        {
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.WATER_DRINKED, 0, 0); // quest for drinking water
            Managers.playerManager.ExpGain(Managers.playerManager.expForDrink);
            Managers.windowManager.windowGame.EXPBarUpdate();
            StartPause(PlayerManager.ActionPauseType.DRINKING);
            _animator.SetBool("drink", true);
            drinkWaterCooldown = 0;
            Managers.playerManager.thirsty = false;
            Managers.windowManager.specialButton.SetActive(false);
            Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.FOOD_EATED, 0, 0); // satiety quest

            // Freeze drinking in winter - warm up action
            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[1])
            {
                Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.freezeForDrink, 0, Managers.playerManager.freezeStats.maxFreeze);
            }

            // Satiety
            Managers.playerManager.curHungry = Mathf.Clamp(Managers.playerManager.curHungry + (int)(Managers.playerManager.drinkWaterSatietyPercent * Managers.playerManager.maxHungry), 0, Managers.playerManager.maxHungry);
            Managers.windowManager.windowGame.HungryBarUpdate();
        }
    }

    // Snow heap button (like drinking)
    public void SnowHeapButton()
    {
        if (!Managers.playerManager.actionPause && Managers.playerManager.playerMove.hitGround && snowHeap != null)
        {
            StartPause(PlayerManager.ActionPauseType.DIGGING);
            _animator.SetBool("dig", true);
            // The snow heap is counted and deactivated as soon as the dig starts, not when the
            // digging pause ends.
            Managers.itemManager.curDigged++;
            snowHeap.Deactivate();
            Managers.soundManager.PlayAudioClip(SoundIndex.DIGGING);
            diggingParticle.Play();
            Managers.windowManager.specialButton.SetActive(false);
            Managers.playerManager.achieveScript.EventAction(AchievementsEvent.DIGGED);

            // Freeze digging in winter
            if (Managers.windowManager.levelName == Managers.seasonManager.seasonScenes[1])
            {
                Managers.playerManager.freezeStats.curFreeze = Mathf.Clamp(Managers.playerManager.freezeStats.curFreeze + Managers.playerManager.freezeStats.freezeForDigging, 0, Managers.playerManager.freezeStats.maxFreeze);
            }
        }
    }
}
