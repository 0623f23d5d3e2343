/*
 * Drives a companion creature as a state machine whose current state lives in the shared
 * Managers.childManager.state field. ChangeState stops the running coroutine, runs exit actions
 * for the old state, stores the new state and starts the coroutine for it. Each state coroutine
 * loops only while the shared state still matches its own, so a state change also ends it.
 * Disappearing shrinks the model, switches state while it is invisible, then grows it back. The
 * trigger callbacks show or hide the eat and drink buttons, and Grow slowly enlarges the model
 * toward the current target scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class ChildScript : MonoBehaviour 
{
	/// <summary>
	/// The active value is held in Managers.childManager.state, not in this component. RELEASE has
	/// no looping coroutine; it only fades the model out into DISABLED.
	/// </summary>
	public enum ChildState
	{
		FOLLOWING,
		BACK_SITTING,
		NEST_SITTING,
		IDLE,
		DISABLED,
		SUMMON,
		RELEASE,
		DISAPPEARING,
		EAT,
		ATTACK,
		DRINK
	}

	[SerializeField] NavMeshAgent _navAgent;
	public AIScript		curPlayerTarget;
	/// <summary>
	/// Time in seconds since the last PlayerAttack call, advanced 0.1 per Attack tick. When it
	/// reaches aggressionOffInterval, the attack ends.
	/// </summary>
	public float		aggressionCooldown = 0f;
	public float		aggressionOffInterval = 4f;
	/// <summary>
	/// Advanced 0.1 per Attack tick and reset on each strike. It is not reset when a new attack
	/// starts, so a charged value allows an immediate first hit.
	/// </summary>
	float				attackCooldown = 0f;
	public float		attackInterval = 1.5f;
	public float		attackRange = 3f;
	[SerializeField] Animator			_animator;
	[SerializeField] SkinnedMeshRenderer			_mesh;

	NavMeshPath					tempPath;
	/// <summary>
	/// This is the coroutine ChangeState stops on the next transition. Coroutines started without
	/// assigning it, such as Disappearing and TargetLook, keep running after a transition.
	/// </summary>
	Coroutine					currentCor;

	[SerializeField] GameObject nestPosObj;
	[SerializeField] GameObject backPosObj;
	/// <summary>
	/// Set while a shrink-and-grow is in progress, so a second Disappearing call switches state at
	/// once instead of starting another animation.
	/// </summary>
	bool						disappearingEnabled = false;

	ItemScript					item;


	/// <summary>
	/// The food the child walks to when EAT is entered from FOLLOWING or IDLE.
	/// </summary>
	public ItemScript	curFood;

	public float idleSpeed = 2f;
	public float followSpeed = 8f;
	
	void Start()
	{
		// One path object is reused by every CalculatePath call, so Start must run before any
		// state coroutine computes a path.
		tempPath = new NavMeshPath();
	}

	/// <summary>
	/// Places the child on the navmesh near the player, then fades it into success_state. If no
	/// navmesh point lies within 4 units, it fades into fail_state instead. Reparenting first
	/// detaches the child from the back anchor.
	/// </summary>
	IEnumerator	Spawning(ChildState success_state, ChildState fail_state)
	{
		NavMeshHit hit;
		transform.parent = Managers.playerManager.playerScript.transform.parent;
		// The point is 2 units to the player's left and 4 ahead. For a player at the origin facing
		// +z, it is (-2, 0, 4).
		Vector3 _pos = Managers.playerManager.playerScript.transform.position - Managers.playerManager.playerScript.transform.right * 2 + Managers.playerManager.playerScript.transform.forward * 4;
		
		if (NavMesh.SamplePosition(_pos, out hit, 4, -1))
		{
			transform.position = hit.position;
			StartCoroutine(Disappearing(success_state));
		}
		else
		{
			StartCoroutine(Disappearing(fail_state));
		}
		yield break;
	}

	/// <summary>
	/// Wanders around the player while the player stands still, and switches to FOLLOWING as soon
	/// as the player moves.
	/// </summary>
	IEnumerator Idle()
	{
		NavMeshHit hit;
		_navAgent.enabled = true;
		float _idleLimit = 6f;
		float _idleInc = Random.Range(0.5f, 3.5f);
		// A new wander target is picked when _curIdle reaches _idleLimit + _idleInc. Starting at
		// half the limit plus the same increment, e.g. 3 + 2 = 5 against a threshold of 8, means
		// the first wander comes after about 30 ticks of 0.1 s, roughly 3 s, whatever the random
		// increment.
		float _curIdle = _idleLimit / 2 + _idleInc;
		while (Managers.childManager.state == ChildState.IDLE)
		{
			if (Managers.playerManager.playerMove.isMoved)
			{
				ChangeState(ChildState.FOLLOWING);
				break;
			}

			// Mathf.Lerp clamps t to [0, 1], so the speed eases from idleSpeed toward 1 near the
			// goal. With a stopping distance of 2 and 8 units remaining, t = 0.25 and the speed is
			// 1.75. A remaining distance of 0 gives an infinite t, which clamps to 1.
			_navAgent.speed = Mathf.Lerp(idleSpeed, 1f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
			// Takes 1 minus how far curScale exceeds startStageScale[1], clamped to [0, 1], so a
			// bigger child animates slower. A scale 0.3 above that stage value gives 0.7; any
			// scale at or below it gives 1.
			float sitting_scaling = Mathf.Clamp(1 - (Managers.childManager.curScale - Managers.childManager.startStageScale[1]), 0f, 1f);
			_animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * sitting_scaling));

			// A new target is picked only when the timer has expired and the agent has arrived
			// within stoppingDistance plus 0.1.
			if (_curIdle >= _idleLimit + _idleInc && _navAgent.remainingDistance <= _navAgent.stoppingDistance + 0.1f)
			{
				// This picks a point 7 units from the player in a random direction. It retries
				// until the point is within 4 of the navmesh and at least 4 from the child, with
				// no retry limit; each try waits a frame, so the game runs on meanwhile.
				do
				{
					yield return null;
					Managers.helpVector2 = (Random.insideUnitCircle).normalized * 7;
					Managers.helpVector3.x =  Managers.playerManager.playerScript.transform.position.x + Managers.helpVector2.x;
					Managers.helpVector3.z = Managers.playerManager.playerScript.transform.position.z + Managers.helpVector2.y;
					Managers.helpVector3.y = Managers.playerManager.playerScript.transform.position.y;
				} while (!NavMesh.SamplePosition(Managers.helpVector3, out hit, 4, -1) || Vector3.Distance(transform.position, hit.position) < 4);
				
				// Later waits restart from zero against 6 + 0.5..1.5, so they last about 6.5 to
				// 7.5 s.
				_idleInc = Random.Range(0.5f, 1.5f);
				_curIdle = 0f;

				_navAgent.CalculatePath(hit.position, tempPath);
				// The path is computed into tempPath, and the loop waits for it to resolve before
				// applying it with SetPath.
				while (_navAgent.pathPending)
					yield return null;
				_navAgent.SetPath(tempPath);
			}

			if (_curIdle < _idleLimit + _idleInc)
			{
				_curIdle += 0.1f;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Each frame, re-paths to the spot beside and ahead of the player. With no navmesh near that
	/// spot, it hides the billboard and fades the child onto the player's back. When the player
	/// stops moving, it switches to IDLE.
	/// </summary>
	IEnumerator Following()
	{
		_navAgent.enabled = true;
		_navAgent.speed = followSpeed;
		while (Managers.childManager.state == ChildState.FOLLOWING)
		{
			if (_navAgent.velocity.magnitude == 0)
			{
				_navAgent.speed = 0;
				_animator.SetFloat("speed", 0f);
			}
			Vector3 _pos = Managers.playerManager.playerScript.transform.position - Managers.playerManager.playerScript.transform.right * 2 + Managers.playerManager.playerScript.transform.forward * 4;
			
			if (NavMesh.SamplePosition(_pos, out NavMeshHit hit, 4, -1))
			{
				_navAgent.CalculatePath(hit.position, tempPath);
			}
			else
			{
				if (Managers.windowManager.windowGame.childIconBillboard != null)
				{
					Managers.windowManager.windowGame.childIconBillboard.SetActive(false);
				}
				// Started on its own and not stored in currentCor, so the fade survives the
				// StopCoroutine in the ChangeState that it triggers.
				StartCoroutine(Disappearing(ChildState.BACK_SITTING));
				break;
			}
			
			while (_navAgent.pathPending)
				yield return null;
			_navAgent.SetPath(tempPath);



			if (!Managers.playerManager.playerMove.isMoved)
			{
				ChangeState(ChildState.IDLE);
				break;
			}

			// This eases to 0 near the goal. With a stopping distance of 2 and 4 units remaining,
			// the speed is 8 × (1 − 0.5) = 4.
			_navAgent.speed = Mathf.Lerp(followSpeed, 0f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
			float sitting_scaling = Mathf.Clamp(1 - (Managers.childManager.curScale - Managers.childManager.startStageScale[1]), 0f, 1f);
			_animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * sitting_scaling));

			yield return null;
		}
	}
	/// <summary>
	/// Chases curPlayerTarget and strikes it every attackInterval while within attackRange plus
	/// 0.4. It returns to FOLLOWING when the target's health drops to 0 or below, or when the
	/// aggression timer expires. The agent's original stopping distance is restored in that exit
	/// branch.
	/// </summary>
	IEnumerator Attack()
	{
		// Runs alongside this coroutine and ends itself once the state leaves ATTACK.
		StartCoroutine(TargetLook());
		float tempStoppingDistance = _navAgent.stoppingDistance;
		_navAgent.stoppingDistance = attackRange;
		while (Managers.childManager.state == ChildState.ATTACK)
		{
			// With the default interval of 4, about 40 ticks (roughly 4 s) without a new
			// PlayerAttack call end the attack.
			if (curPlayerTarget.curHealth <= 0 || aggressionCooldown >= aggressionOffInterval)
			{
				aggressionCooldown = 0f;
				ChangeState(ChildState.FOLLOWING);
				_navAgent.stoppingDistance = tempStoppingDistance;
				yield break;
			}
			_navAgent.CalculatePath(curPlayerTarget.transform.position, tempPath);
			while (_navAgent.pathPending)
				yield return null;
			_navAgent.SetPath(tempPath);

			if (_navAgent.remainingDistance <= attackRange + 0.4f)
			{
				_navAgent.speed = 0;
				_animator.SetFloat("speed", 0f);
				if (attackCooldown >= attackInterval)
				{
					attackCooldown = 0f ;
					_animator.SetTrigger("Attack");
					// The damage is attack power × current scale, truncated toward zero. For
					// example, 10 × 1.25 gives 12.
					curPlayerTarget.Damage((int)(Managers.childManager.childAttackPower * Managers.childManager.curScale));
					Managers.windowManager.windowGame.EnemyBarUpdate();
				}
			}
			else
			{
				_navAgent.speed = Mathf.Lerp(followSpeed, 0f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
				float sitting_scaling = Mathf.Clamp(1 - (Managers.childManager.curScale - Managers.childManager.startStageScale[1]), 0f, 1f);
				_animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * sitting_scaling));
			}
			if (attackCooldown < attackInterval)
			{
				attackCooldown += 0.1f;
			}
			if (aggressionCooldown <= aggressionOffInterval)
			{
				aggressionCooldown += 0.1f;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Each frame while in range, turns the child toward the target. Keeping its own y prevents the
	/// model from tilting.
	/// </summary>
	IEnumerator TargetLook()
	{
		while (Managers.childManager.state == ChildState.ATTACK)
		{
			if (_navAgent.remainingDistance <= attackRange + 0.4f)
			{
				Managers.helpVector3.x = curPlayerTarget.transform.position.x;
				Managers.helpVector3.y = transform.position.y;
				Managers.helpVector3.z = curPlayerTarget.transform.position.z;
				transform.LookAt(Managers.helpVector3);
			}
			yield return null;
		}
	}
	/// <summary>
	/// Each call replaces the target and restarts the aggression timer, which keeps an attack
	/// going. The child enters ATTACK only from FOLLOWING or IDLE; in other states the target is
	/// just stored.
	/// </summary>
	public void PlayerAttack(AIScript aiScript)
	{
		curPlayerTarget = aiScript;
		aggressionCooldown = 0f;

		if (Managers.childManager.state == ChildState.FOLLOWING || Managers.childManager.state == ChildState.IDLE)
		{
			ChangeState(ChildState.ATTACK);
		}
	}

	/// <summary>
	/// Rides on the back anchor with the agent off. Every 0.1 s it checks whether the summon spot
	/// beside the player is on the navmesh. After about 15 consecutive valid ticks (1.5 s), it
	/// fades into SUMMON. Any invalid tick resets the count.
	/// </summary>
	IEnumerator	BackSitting()
	{
		_navAgent.enabled = false;
		transform.parent = backPosObj.transform;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		_animator.SetBool("backSitting", true);

		float _summonLimit = 0f;
		float _summonInc = 1.5f;
		while (Managers.childManager.state == ChildState.BACK_SITTING)
		{
			Managers.helpVector3 = Managers.playerManager.playerScript.transform.position - Managers.playerManager.playerScript.transform.right * 2 + Managers.playerManager.playerScript.transform.forward * 4;

			if (NavMesh.SamplePosition(Managers.helpVector3, out NavMeshHit hit, 4, -1))
			{
				if (_summonLimit >= _summonInc)
				{
					_summonLimit = 0f;
					// The child is detached from the back anchor before the fade, so ChangeState's
					// exit action and the spawn both start from the player's parent.
					transform.parent = Managers.playerManager.playerScript.transform.parent;
					StartCoroutine(Disappearing(ChildState.SUMMON));
					break;
				}
				_summonLimit += 0.1f;
			}
			else
			{
				_summonLimit = 0f;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	/// <summary>
	/// Snaps the child to the nest anchor and clears its animation flags, then waits until the
	/// player is outside the house to switch to DISABLED.
	/// </summary>
	IEnumerator NestSitting()
	{
		_navAgent.enabled = false;
		_animator.SetFloat("speed", 0f);
		_animator.SetBool("eat", false);
		_animator.SetBool("drink", false);
		_animator.SetBool("backSitting", false);
		transform.position = nestPosObj.transform.position;
		transform.rotation = nestPosObj.transform.rotation;
		while (Managers.childManager.state == ChildState.NEST_SITTING)
		{
			if (Managers.playerManager.insideHouse == false)
			{
				ChangeState(ChildState.DISABLED);
				yield break;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Called with true, it hides the mesh and turns off the animator and agent. Called with false,
	/// it turns the animator and mesh back on but leaves the agent off; the following states enable
	/// the agent themselves.
	/// </summary>
	IEnumerator Disabled(bool activate = true)
	{
		_animator.SetFloat("speed", 0f);
		_animator.SetBool("eat", false);
		_animator.SetBool("drink", false);
		_animator.SetBool("backSitting", false);
		if (activate)
		{
			_mesh.enabled = false;
			_animator.enabled = false;
			_navAgent.enabled = false;
		}
		else
		{
			_animator.enabled = true;
			_mesh.enabled = true;
		}
		yield break;
	}

	/// <summary>
	/// Shrinks the model to zero (skipped if the mesh is hidden), switches to next_state while it
	/// is invisible, then grows it to the target size. The player's child buttons stay disabled
	/// until the growth finishes.
	/// </summary>
	IEnumerator Disappearing(ChildState next_state)
	{
		if (!disappearingEnabled)
		{
			Managers.playerManager.playerScript.childButtonsEnable = false;
			if (Managers.playerManager.playerScript.childButtonsEnable == false && Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
			{
				Managers.windowManager.specialButton.SetActive(false);
			}
			disappearingEnabled = true;
			float scale = transform.localScale.x;
			// The same step is used for shrinking and growing. A scale of 1 gives 0.1 per step, so
			// 10 steps of 0.01 s each way to reach a target of 1, or 5 steps to reach 0.5.
			float inc = scale / 10;
			if (_mesh.enabled)
			{
				while (scale > 0)
				{
					scale -= inc;
					if (scale < 0)
						scale = 0f;
					Managers.helpVector3.x = scale;
					Managers.helpVector3.y = scale;
					Managers.helpVector3.z = scale;
					transform.localScale = Managers.helpVector3;
					yield return new WaitForSeconds(0.01f);
				}
			}
			_animator.enabled = true;
			_mesh.enabled = true;
			// The state changes at zero scale, so the new state's repositioning, such as snapping
			// to the back anchor, is not visible.
			ChangeState(next_state);
			scale = 0;
			float neededScale;
            if (next_state == ChildState.BACK_SITTING)
            {
				// Riding on the back uses its own smaller scale; every other state grows back to
				// the current stage scale.
				neededScale = Managers.childManager.childBackSittingScale;
            }
            else
            {
				neededScale = Managers.childManager.curScale;
			}
			while (scale < neededScale)
			{
				scale = Mathf.Clamp(scale + inc, 0.05f, neededScale);
				transform.localScale = Vector3.one * scale;
				yield return new WaitForSeconds(0.01f);
			}
			Managers.playerManager.playerScript.childButtonsEnable = true;
			Managers.playerManager.playerScript.UpdateButtons();
			disappearingEnabled = false;
		}
		else
		{
			// A fade is already running, so the state is switched immediately with no animation.
			ChangeState(next_state);
		}
	}

	/// <summary>
	/// Entered from FOLLOWING or IDLE, the child first walks to curFood. It gives up and returns to
	/// prev_state if the player has picked that item and it has respawned. It then eats the item
	/// and reports the matching need, clears the player's pickup state and returns to prev_state.
	/// </summary>
	IEnumerator Eating(ChildState prev_state)
	{
		NavMeshHit hit;
		// The default is the player's held item; it is replaced by curFood only on the walking
		// path below.
		ItemScript item = Managers.playerManager.playerScript.pickedItem;
		if (prev_state == ChildState.FOLLOWING || prev_state == ChildState.IDLE)
		{
			item = curFood;
			if (item == Managers.playerManager.playerScript.pickedItem && Managers.playerManager.playerScript.picked && item.respawned)
			{
				ChangeState(prev_state);
				yield break;
			}
			if (NavMesh.SamplePosition(item.transform.position, out hit, 4, -1))
			{
				// A tiny stopping distance makes the child walk right up to the food. Afterwards
				// the value is set to 2, not back to its previous value.
				_navAgent.stoppingDistance = 0.1f;
				_navAgent.CalculatePath(hit.position, tempPath);

				while (_navAgent.pathPending)
					yield return null;
				_navAgent.SetPath(tempPath);
				while (_navAgent.hasPath)
				{
					if (item == Managers.playerManager.playerScript.pickedItem && Managers.playerManager.playerScript.picked && item.respawned)
					{
						_navAgent.stoppingDistance = 2f;
						ChangeState(prev_state);
						yield break;
					}
					_navAgent.speed = Mathf.Lerp(followSpeed, 0f, _navAgent.stoppingDistance / _navAgent.remainingDistance);
					float sitting_scaling = Mathf.Clamp(1 - (Managers.childManager.curScale - Managers.childManager.startStageScale[1]), 0f, 1f);
					_animator.SetFloat("speed", Mathf.Abs(_navAgent.velocity.magnitude / followSpeed * sitting_scaling));
					yield return new WaitForSeconds(0.1f);
				}
				_navAgent.stoppingDistance = 2f;
			}
		}

		// The child eats when the player holds good food and the child is at stage 1 or higher, or
		// when the item is curFood, which holds after walking to it.
		if ((Managers.playerManager.playerScript.picked == true && Managers.childManager.childStage >= 1 && Managers.playerManager.playerScript.picked && item != null && item.isFood && item.itemId != ItemScript.ItemResource.BAD_FOOD) || item == curFood)
		{
			switch (item.itemId)
			{
				case ItemScript.ItemResource.CORN:
					Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.EAT_ACORN);
					break;
				case ItemScript.ItemResource.BERRY:
					Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.EAT_BERRY);
					break;
				case ItemScript.ItemResource.MUSHROOM:
					Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.EAT_MUSHROOM);
					break;
				default:
					break;
			}

			item.ChildPick();
			item.Respawn(true);
			_animator.SetBool("eat", true);

			// Polls every 0.1 s until the item's mesh is disabled, which ends the eating
			// animation.
			while (item._mesh.enabled == true)
			{
				// If the shared state no longer reads EAT, the item and player cleanup still runs,
				// but the coroutine exits without restoring prev_state.
				if (Managers.childManager.state != ChildState.EAT)
				{
					item.ChildPick();
					item.Respawn(true);
					Managers.playerManager.playerScript.picked = false;
					Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
					if (Managers.playerManager.playerScript.foods.Contains(item.gameObject))
					{
						Managers.playerManager.playerScript.foods.Remove(item.gameObject);
					}
					if (Managers.playerManager.playerScript.items.Contains(item.gameObject))
					{
						Managers.playerManager.playerScript.items.Remove(item.gameObject);
					}
					Managers.playerManager.playerScript.UpdateButtons();
					yield break;
				}
				yield return new WaitForSeconds(0.1f);
			}

			_animator.SetBool("eat", false);
			Managers.playerManager.playerScript.picked = false;
			Managers.windowManager.pickButton.image.sprite = Managers.windowManager.windowGame.pickSprites[0];
			if (Managers.playerManager.playerScript.foods.Contains(item.gameObject))
			{
				Managers.playerManager.playerScript.foods.Remove(item.gameObject);
			}
			if (Managers.playerManager.playerScript.items.Contains(item.gameObject))
			{
				Managers.playerManager.playerScript.items.Remove(item.gameObject);
			}
			Managers.playerManager.playerScript.UpdateButtons();
		}
		ChangeState(prev_state);
	}

	/// <summary>
	/// If the child is not thirsty, hides the drink button and follows. Otherwise it drinks for 2 /
	/// 0.1 = 20 ticks (about 2 s) with the agent off, reports the DRINK need, then returns to
	/// FOLLOWING. Leaving DRINK early cancels the drink without reporting it.
	/// </summary>
	IEnumerator Drink()
	{
		if (!Managers.childManager.needsScript.isChildThirst)
		{
			if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
			{
				Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
			}
			ChangeState(ChildState.FOLLOWING);
			yield break;
		}

		float inc = 0.1f;
		float curDrink = 0f;
		float neededDrink = 2f;
		_animator.SetBool("drink", true);

		_navAgent.enabled = false;
		while (curDrink < neededDrink)
		{
			if (Managers.childManager.state != ChildState.DRINK)
			{
				_animator.SetBool("drink", false);
				yield break;
			}
			curDrink += inc;
			yield return new WaitForSeconds(0.1f);
		}
		_animator.SetBool("drink", false);
		Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.DRINK);
		if (Managers.childManager.state == ChildState.DRINK)
		{
			ChangeState(ChildState.FOLLOWING);
		}
	}

	/// <summary>
	/// Does nothing if the state is unchanged, so a state's coroutine is never restarted by
	/// re-entering that same state.
	/// </summary>
	public void		ChangeState(ChildState new_state, System.Object arg = null)
	{
		if (Managers.childManager.state == new_state)
			return ;
		if (currentCor != null)
			StopCoroutine(currentCor);
		// Leaving DISABLED re-shows the model, except when going to SUMMON. There the mesh stays
		// hidden, so Disappearing skips shrinking and reveals the model at zero scale.
		if (Managers.childManager.state == ChildState.DISABLED)
		{
			if (new_state != ChildState.SUMMON)
			{
				currentCor = StartCoroutine(Disabled(false));
			}
		}
		switch (Managers.childManager.state)
		{
			case ChildState.FOLLOWING:
				_navAgent.speed = 0;
				_animator.SetFloat("speed", 0f);
				break;
			case ChildState.BACK_SITTING:
				transform.parent = Managers.playerManager.playerScript.transform.parent;
				if (_animator.GetBool("backSitting"))
				{
					_animator.SetBool("backSitting", false);
				}
				break;
			case ChildState.DISABLED:
				break;
			case ChildState.IDLE:
				break;
			case ChildState.NEST_SITTING:
				break;
		}
		// The previous state is captured before overwriting, so Eating can return to it.
		ChildState prev_state = Managers.childManager.state;
		Managers.childManager.state = new_state;
		switch (Managers.childManager.state)
		{
			case ChildState.FOLLOWING:
				currentCor = StartCoroutine(Following());
				break;
			case ChildState.BACK_SITTING:
				currentCor = StartCoroutine(BackSitting());
				break;
			case ChildState.DISABLED:
				currentCor = StartCoroutine(Disabled());
				break;
			case ChildState.IDLE:
				currentCor = StartCoroutine(Idle());
				break;
			case ChildState.NEST_SITTING:
				currentCor = StartCoroutine(NestSitting());
				break;
			case ChildState.SUMMON:
				currentCor = StartCoroutine(Spawning(ChildState.FOLLOWING, ChildState.BACK_SITTING));
				break;
			case ChildState.RELEASE:
				// Not stored in currentCor, so a later ChangeState cannot cut the fade short; it
				// ends by switching to DISABLED.
				StartCoroutine(Disappearing(ChildState.DISABLED));
				break;
			case ChildState.EAT:
				currentCor = StartCoroutine(Eating(prev_state));
				break;
			case ChildState.ATTACK:
				currentCor = StartCoroutine(Attack());
				break;
			case ChildState.DRINK:
				currentCor = StartCoroutine(Drink());
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Runs on every physics step while overlapping a collider. Near the player it offers the eat
	/// button when the child is at stage 1, the player holds good food and is inside their own
	/// family house. Near water it offers the drink button when the child is thirsty and following
	/// or idle.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject == Managers.playerManager.playerScript.gameObject)
		{
			if (Managers.childManager.childStage == 1 && Managers.playerManager.playerScript.picked && Managers.playerManager.playerScript.pickedItem != null
				&&Managers.playerManager.playerScript.pickedItem.isFood && Managers.playerManager.playerScript.pickedItem.itemId != ItemScript.ItemResource.BAD_FOOD 
				&& Managers.playerManager.insideHouse && Managers.playerManager.familyHouseId == Managers.playerManager.house.houseId)
			{
				Managers.windowManager.windowGame.curSpecialImage.sprite = Managers.windowManager.windowGame.specialImages[6];
				Managers.windowManager.specialButtonState = WindowManager.SpecialButtonState.CHILD_EAT;
				Managers.windowManager.specialButton.SetActive(true);
			}
			else if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
			{
				Managers.windowManager.specialButton.SetActive(false);
			}
		}
		WaterScript water = other.GetComponent<WaterScript>();
		if (water != null)
		{
			if (Managers.childManager.needsScript.isChildThirst && (Managers.childManager.state == ChildState.FOLLOWING || Managers.childManager.state == ChildState.IDLE))
			{
				Managers.windowManager.windowGame.curChildSpecialImage.sprite = Managers.windowManager.windowGame.childSpecialImages[1];
				Managers.windowManager.childSpecialButtonState = WindowManager.ChildSpecialButtonState.CHILD_DRINK;
				Managers.windowManager.childSpecialButton.gameObject.SetActive(true);
			}
			else if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
			{
				Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides each button on exit only if it is still in the child's mode.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == Managers.playerManager.playerScript.gameObject)
		{
			if (Managers.windowManager.specialButtonState == WindowManager.SpecialButtonState.CHILD_EAT)
			{
				Managers.windowManager.specialButton.SetActive(false);
			}
		}
		WaterScript water = other.GetComponent<WaterScript>();
		if (water != null)
		{
			if (Managers.windowManager.childSpecialButtonState == WindowManager.ChildSpecialButtonState.CHILD_DRINK)
			{
				Managers.windowManager.childSpecialButton.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Adds 0.001 to each axis every 0.2 s until the x scale reaches curScale, pausing the growth
	/// while the child rides on the back. Growing from 1.0 to 1.1 takes 100 steps, about 20 s.
	/// </summary>
	public IEnumerator Grow()
	{
		while (transform.localScale.x < Managers.childManager.curScale && Managers.childManager.state != ChildState.BACK_SITTING)
		{
			Managers.helpVector3.x = transform.localScale.x + 0.001f;
			Managers.helpVector3.y = transform.localScale.y + 0.001f;
			Managers.helpVector3.z = transform.localScale.z + 0.001f;
			transform.localScale = Managers.helpVector3;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
