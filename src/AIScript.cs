/*
 * Runs a NavMesh creature as a state machine of coroutines. It stays hidden while the player is
 * beyond spawnRadius, grows in at a spawn point, and patrols its waypoints back and forth. It
 * chases and attacks the player when aggressive or when hit, and on death it sinks and later
 * respawns. Each state coroutine loops while `state` holds its value, and hands off by setting
 * `state`, starting the next coroutine and breaking. The cooldown fields are shared across the
 * states, each advanced by its loop's tick length plus `offset`, while CheckPath runs all the
 * time, setting animator flags from the agent's path.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class AIScript : MonoBehaviour, IDamageable {
	/// <summary>
	/// DISABLED means hidden with components off and waiting for the player to come near; SPAWNING
	/// is the scale-in between DISABLED and WALKING.
	/// </summary>
	public enum AIState  {
		WALKING,
		PURSUIT,
		ATTACK,
		DIE,
		SPAWNING,
		DISABLED
	}
	private NavMeshAgent _navAgent;
	private Animator _animator;
	private SkinnedMeshRenderer _mesh;
	private BoxCollider _collider;
	/// <summary>
	/// Reused for every path query; each caller waits out pathPending before SetPath copies it onto
	/// the agent.
	/// </summary>
	private NavMeshPath tempPath;
	/// <summary>
	/// Trigger names picked at random per attack; when empty the "Attack" trigger is used.
	/// </summary>
	[SerializeField] private string[] attackAnimations;
	private AIState state;
	private bool walkingPaused;
	public float spawnRadius = 150f;
	public float aggressionOnRange = 25f;
	public float aggressionOffRange = 45f;
	public float aggressionOffInterval = 5f;
	/// <summary>
	/// Has two uses: while walking it counts up to aggressionOnInterval to lift aggressionPause,
	/// and while chasing it counts idle time up to aggressionOffInterval to give up.
	/// </summary>
	public float aggressionCooldown;
	public float aggressionOnInterval = 12f;
	public float repathPause = 8f;
	public bool destroyWayPointsObj = true;
	public float attackInterval = 3f;
	public float attackRange = 3f;
	public int maxHealth = 100;
	public int curHealth = 100;
	public int attackDamage = 5;
	public float walkSpeed = 3f;
	public float pursuitSpeed = 6f;
	[SerializeField] private GameObject wayPointsParentObj;
	public float respawnInterval = 15f;
	public float dieInterval = 3f;
	public AIid AIid = AIid.SQUIRREL;
	public int expGain = 15;
	public bool aggressive;

	/// <summary>
	/// aggressionPause is set whenever a chase ends and blocks re-aggro in Walking until
	/// aggressionCooldown reaches aggressionOnInterval.
	/// </summary>
	[HideInInspector] public bool aggressionEnable, aggressionPause;

	private float repathCooldown;

	private Vector3[] wayPoints;
	/// <summary>
	/// Per-waypoint stopHere flags; arriving at a flagged point makes Walking wait about
	/// repathPause seconds.
	/// </summary>
	private bool[] wayPointsStatus;
	private int curWayPoint;
	private bool isReturningWay;
	private float attackCooldown;

	/// <summary>
	/// Value in [0, 0.1) that lengthens each tick and desynchronises instances, e.g. 0.05 makes a
	/// walking tick 1.05 s.
	/// </summary>
	private float offset;

	private Vector3 spawnCenter;

	/// <summary>
	/// posSaved is where a chase started or where the player left range; Pursuit measures its leash
	/// from it and Disabled respawns there.
	/// </summary>
	private bool isPosSaved;
	private Vector3 posSaved;

	private void Start () {
		tempPath = new NavMeshPath();

		// With no usable parent, a single waypoint at the creature's own position is built,
		// flagged as a stop so it idles there.
		int wayPointCount = 0;
		if (wayPointsParentObj != null && wayPointsParentObj.transform.childCount != 0) {
			wayPointCount = wayPointsParentObj.transform.childCount;
		} else {
			wayPointCount = 1;
		}

		wayPoints = new Vector3[wayPointCount];
		wayPointsStatus = new bool[wayPointCount];

		if (wayPointsParentObj != null && wayPointsParentObj.transform.childCount != 0) {
			for (int i = 0; i < wayPointCount; i++) {
				GameObject curChild = wayPointsParentObj.transform.GetChild(i).gameObject;
				NavMeshHit navHit;
				// Snaps each waypoint onto the NavMesh within 1 unit, else keeps the raw position.
				if (NavMesh.SamplePosition(curChild.transform.position, out navHit, 1f, NavMesh.AllAreas)) {
					wayPoints[i] = navHit.position;
				} else {
					wayPoints[i] = curChild.transform.position;
				}
				// Every child must carry a WayPoint component, or GetComponent returns null here.
				wayPointsStatus[i] = curChild.GetComponent<WayPoint>().stopHere;
			}
			
			if (destroyWayPointsObj) {
				// Safe to destroy only after all positions and flags have been copied above.
				Destroy(wayPointsParentObj.gameObject);
			}
		} else {
			NavMeshHit navHit;
			GameObject curChild = gameObject;
			if (NavMesh.SamplePosition(curChild.transform.position, out navHit, 1f, NavMesh.AllAreas)) {
				wayPoints[0] = navHit.position;
			} else {
				wayPoints[0] = curChild.transform.position;
			}
			wayPointsStatus[0] = true;
		}

		spawnCenter = transform.position;
		_navAgent = GetComponent<NavMeshAgent>();
		_animator = GetComponent<Animator>();
		_mesh = GetComponentInChildren<SkinnedMeshRenderer>();
		_collider = GetComponent<BoxCollider>();
		// The non-zero pause makes Disabled pick a random waypoint, so the first appearance is at
		// that waypoint once the player is within spawnRadius.
		state = AIState.DISABLED;
		StartCoroutine(Disabled(0.01f));
		offset = Random.Range(0f, 0.1f);
		StartCoroutine(CheckPath());
	}

	private IEnumerator Walking() {
		aggressionEnable = false;
		_navAgent.speed = walkSpeed;
		while (state == AIState.WALKING) {
			// While the player sleeps, the loop yields per frame and no timers advance.
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			float distance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position);
			// Leaving range saves the position so Disabled(0) respawns here rather than at
			// spawnCenter.
			if (distance > spawnRadius) {
				isPosSaved = true;
				posSaved = transform.position;
				state = AIState.DISABLED;
				StartCoroutine(Disabled());
				break;
			}
			if (aggressive) {
				if (aggressionPause) {
					// One step per tick: with interval 12 and offset 0.05, the count reaches 12.6
					// on tick 12 and the pause clears on tick 13.
					if (aggressionCooldown < aggressionOnInterval) {
						aggressionCooldown += 1f + offset;
					} else {
						aggressionPause = false;
					}
				}
			}
			// Aggro needs the global switch, the aggressive flag, the player within
			// aggressionOnRange and no pause.
			if (Managers.playerManager.beastAggressionEnabled && aggressive &&
				distance <= aggressionOnRange && !aggressionPause) {
				Managers.windowManager.windowGame.Aggro();
				isPosSaved = true;
				posSaved = transform.position;
				// posSaved anchors the leash that Pursuit checks against aggressionOffRange.
				_navAgent.CalculatePath(Managers.playerManager.playerScript.transform.position, tempPath);
				while (_navAgent.pathPending) {
					yield return null;
				}
				_navAgent.SetPath(tempPath);
				state = AIState.PURSUIT;
				// Stops the agent half a unit inside attackRange, so Pursuit's distance check can
				// trigger Attack.
				_navAgent.stoppingDistance = attackRange-0.5f;
				StartCoroutine("Pursuit");
				break;
			}
			// Acts when the agent has arrived or has no path; CheckPath also clears paths on
			// arrival, so this usually sees hasPath false.
			if (!_navAgent.hasPath || _navAgent.remainingDistance <= _navAgent.stoppingDistance+0.5f) {
				if (walkingPaused) {
					if (_navAgent.hasPath) {
						_navAgent.ResetPath();
					}
					repathCooldown += 1f + offset;
					// With repathPause 8 and offset 0.05, the threshold is 8.5 and is reached
					// after 9 ticks of 1.05.
					if (repathCooldown >= repathPause+offset*10f) {
						walkingPaused = false;
						repathCooldown = 0;
					}
				} else {
					if (wayPoints.Length > 0) {
						// Ping-pong order: with 3 points starting at 0 the targets run
						// 0,1,2,1,0,1… and the direction flips when the issued target is an end.
						// walkingPaused takes the stopHere flag of the target just issued, so the
						// pause happens on arrival there.
						if (wayPoints.Length > 1) {
							_navAgent.CalculatePath(wayPoints[curWayPoint], tempPath);
							while (_navAgent.pathPending) {
								yield return null;
							}
							_navAgent.SetPath(tempPath);
							walkingPaused = wayPointsStatus[curWayPoint];
							if (curWayPoint == wayPoints.Length-1) {
								isReturningWay = true;
							}
							if (curWayPoint == 0) {
								isReturningWay = false;
							}
							if (!isReturningWay) {
								curWayPoint++;
							} else {
								curWayPoint--;
							}
						} else {
							// A single waypoint keeps being re-targeted; curWayPoint never moves.
							_navAgent.CalculatePath(wayPoints[curWayPoint], tempPath);
							while (_navAgent.pathPending) {
								yield return null;
							}
							_navAgent.SetPath(tempPath);
						}
					}
				}
			}
			// Charges the attack timer while patrolling, so a fresh chase can strike at once.
			if (attackCooldown < attackInterval) {
				attackCooldown += 1f + offset;
			}
			yield return new WaitForSeconds(1f + offset);
		}
	}
	private IEnumerator Pursuit() {
		aggressionEnable = true;
		_navAgent.speed = pursuitSpeed;
		while (state == AIState.PURSUIT) {
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			// Leash is the player's distance from posSaved, not from the creature.
			if (Vector3.Distance(posSaved, Managers.playerManager.playerScript.transform.position) > aggressionOffRange) {
				
				aggressionCooldown = 0;
				walkingPaused = false;
				aggressionEnable = false;
				aggressionPause = true;
				// Breaking off a chase restores full health.
				curHealth = maxHealth;
				_navAgent.ResetPath();
				state = AIState.WALKING;
				_navAgent.stoppingDistance = 0.1f;
				StartCoroutine("Walking");
				break;
			}
			if (Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position) <= attackRange) {
				state = AIState.ATTACK;
				StartCoroutine("Attack");
				StartCoroutine(PlayerLook());
				break;
			}
			_navAgent.CalculatePath(Managers.playerManager.playerScript.transform.position, tempPath);
			while (_navAgent.pathPending) {
				yield return null;
			}
			_navAgent.SetPath(tempPath);
			// Casts down from the player's center and paths to the first hit that lies within 1
			// unit of the NavMesh; if none does, the agent stays pathless this tick.
			if (!_navAgent.hasPath) {
				// slopes, fix
				RaycastHit[] hits= Physics.RaycastAll(Managers.playerManager.playerScript.center.transform.position, Vector3.down);
				if (hits.Length > 0) {
					for (int i = 0; i < hits.Length; i++) {
						NavMeshHit navHit;
						if (NavMesh.SamplePosition(hits[i].point, out navHit, 1f, NavMesh.AllAreas)) {
							_navAgent.CalculatePath(navHit.position, tempPath);
							while (_navAgent.pathPending) {
								yield return null;
							}
							_navAgent.SetPath(tempPath);
							break;
						}
					}
				}
			}
			// CheckPath sets "idle" when the agent stops; with offset 0.05 each tick adds 0.15, so
			// 34 idle ticks (5.1) exceed an interval of 5, and any movement resets the count.
			if (_animator.GetBool("idle")) {
				if (aggressionCooldown < aggressionOffInterval) {
					aggressionCooldown += 0.1f + offset;
				}
			} else {
				aggressionCooldown = 0;
			}
			if (aggressionCooldown >= aggressionOffInterval) {
				aggressionCooldown = 0;
				walkingPaused = false;
				aggressionEnable = false;
				aggressionPause = true;
				curHealth = maxHealth;
				_navAgent.ResetPath();
				state = AIState.WALKING;
				_navAgent.stoppingDistance = 0.1f;
				StartCoroutine("Walking");
				break;
			}
			if (attackCooldown < attackInterval) {
				attackCooldown += 0.1f + offset;
			}
			yield return new WaitForSeconds(0.1f + offset);
		}
	}

	private IEnumerator Attack() {
		// Stops the agent and forces idle flags; CheckPath does not touch the animator in ATTACK.
		_navAgent.ResetPath();
		_animator.SetBool("move", false);
		_animator.SetBool("idle", true);
		_animator.SetBool("pursuit", false);
		while (state == AIState.ATTACK) {
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			// A dead player ends the fight with the same reset as a lost chase.
			if (Managers.playerManager.curHealth <= 0) {
				_navAgent.ResetPath();
				state = AIState.WALKING;
				_navAgent.stoppingDistance = 0.1f;
				curHealth = maxHealth;
				walkingPaused = false;
				aggressionEnable = false;
				aggressionPause = true;
				aggressionCooldown = 0;
				StartCoroutine("Walking");
				break;
			}

			// Drifting out of attackRange returns to Pursuit with a fresh path.
			bool IsAttackDistance = Vector3.Distance(transform.position, Managers.playerManager.playerScript.transform.position) <= attackRange;
			if (!IsAttackDistance) {
				_navAgent.CalculatePath(Managers.playerManager.playerScript.transform.position, tempPath);
				while (_navAgent.pathPending) {
					yield return null;
				}
				_navAgent.SetPath(tempPath);
				state = AIState.PURSUIT;
				_navAgent.stoppingDistance = attackRange - 0.5f;
				StartCoroutine("Pursuit");
				break;
			}
			// Damage lands when the trigger fires, not at a point in the animation.
			if (attackCooldown >= attackInterval && IsAttackDistance) {
				attackCooldown = 0f;
				if (attackAnimations.Length > 0) {
					int randomAnimation = Random.Range(0, attackAnimations.Length);
					_animator.SetTrigger(attackAnimations[randomAnimation]);
				} else {
					_animator.SetTrigger("Attack");
				};

				// Three sound slots per AIid: attacks use 7 or 8 plus 3×AIid, death uses 9 plus
				// 3×AIid, so AIid value 1 gives 10 or 11 and death 12.
				int clipInd = 7 + Random.Range(0, 2) + ((int)AIid)*3;
				Managers.soundManager.PlayAudioClip((SoundIndex)clipInd);
				
				Managers.playerManager.playerScript.Damage(attackDamage, true);
				
				if (Managers.playerManager.curHealth <= 0) {
					walkingPaused = false;
					aggressionEnable = false;
					aggressionPause = true;
					state = AIState.WALKING;
					aggressionCooldown = 0;
					_navAgent.stoppingDistance = 0.1f;
					curHealth = maxHealth;
					StartCoroutine(Walking());
					break;
				}
			}
			if (attackCooldown < attackInterval) {
				attackCooldown += 0.1f + offset;
			}
			yield return new WaitForSeconds(0.1f + offset);
		}
	}
	private IEnumerator PlayerLook() {
		// Turns toward the player each frame at the creature's own height, so it never tilts.
		while (state == AIState.ATTACK) {
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			Managers.helpVector3.x = Managers.playerManager.playerScript.transform.position.x;
			Managers.helpVector3.y = transform.position.y;
			Managers.helpVector3.z = Managers.playerManager.playerScript.transform.position.z;
			transform.LookAt(Managers.helpVector3);
			yield return null;
		}
	}
	public void Damage(int amount) {
		// Clamped to 0..maxHealth, so a negative amount heals at most to full.
		curHealth = Mathf.Clamp(curHealth-amount, 0, maxHealth);
		// Any hit outside PURSUIT or ATTACK starts a chase whatever `aggressive` is, anchoring the
		// leash at the current spot.
		if (state != AIState.ATTACK && state != AIState.PURSUIT) {
			aggressionEnable = true;
			aggressionPause = false;
			state = AIState.PURSUIT;
			_navAgent.stoppingDistance = attackRange - 0.5f;
			aggressionCooldown = 0;
			isPosSaved = true;
			posSaved = transform.position;
			StartCoroutine("Pursuit");
		}
		// On death: experience, child-need progress, quest event and achievement are reported
		// before Die starts.
		if (curHealth <= 0) {
			aggressionEnable = false;
			curHealth = 0;
			Managers.playerManager.ExpGain(expGain);
			if (Managers.childManager.state == ChildScript.ChildState.FOLLOWING ||
				Managers.childManager.state == ChildScript.ChildState.ATTACK ||
				Managers.childManager.state == ChildScript.ChildState.IDLE) {
				
				// Progress counts only at childStage 2 with the child following, attacking or
				// idle, and only for mouse, snake or badger.
				if (Managers.childManager.childStage == 2) {
					if (AIid == AIid.MOUSE && Managers.childManager.needsScript != null) {
						Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.ATTACK_MOUSE);
					}
					if (AIid == AIid.SNAKE && Managers.childManager.needsScript != null) {
						Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.ATTACK_SNAKE);
					}
					if (AIid == AIid.BADGER && Managers.childManager.needsScript != null) {
						Managers.childManager.needsScript.ReportProgress(ChildNeedsScript.ChildNeed.ATTACK_BADGER);
					}
				}
			}
			Managers.questManager.questSpawner.SendQuestEvent(QuestEvent.AI_KILLED, (int)AIid, 0);
			Managers.playerManager.achieveScript.EventAction(AchievementsEvent.ENEMY_DEFEAT, AIid, null);
			state = AIState.DIE;
			StartCoroutine(Die());
		} else {
			_animator.SetTrigger("TakeDamage");
		}
	}

	/// <summary>
	/// Places the creature on the NavMesh near posToSpawn, turns components on and scales from 0 in
	/// 0.05 steps every 0.01 s before walking.
	/// </summary>
	public IEnumerator Spawning(Vector3 posToSpawn) {
		transform.position = posToSpawn;
		NavMeshHit navHit;
		if (NavMesh.SamplePosition(posToSpawn, out navHit, 1f, NavMesh.AllAreas)) {
			transform.position = navHit.position;
		} else {
			transform.position = posToSpawn;
		}
		transform.localScale = Vector3.zero;

		curHealth = maxHealth;
		_navAgent.enabled = true;
		_animator.enabled = true;
		_mesh.enabled = true;
		_collider.enabled = true;

		float scale = 0;
		while (scale < 1f) {
			scale += 0.05f;
			transform.localScale = Vector3.one * scale;
			yield return new WaitForSeconds(0.01f);
		}
		
		state = AIState.WALKING;
		_navAgent.stoppingDistance = 0.1f;
		
		// After a saved-position respawn, the waypoint index steps once in the current direction
		// and is clamped to the array bounds.
		if (isPosSaved && wayPoints.Length != 0) {
			isPosSaved = false;
			if (isReturningWay) {
				curWayPoint--;
			} else {
				curWayPoint++;
			}
			if (curWayPoint < 0) { curWayPoint = 0; }
			if (curWayPoint > wayPoints.Length-1) { curWayPoint = wayPoints.Length-1; }
			_navAgent.CalculatePath(wayPoints[curWayPoint], tempPath);
			while (_navAgent.pathPending) {
				yield return null;
			}
			_navAgent.SetPath(tempPath);
		}

		while (_navAgent.pathPending) {
			yield return null;
		}
		StartCoroutine("Walking");
	}

	/// <summary>
	/// A non-zero pause means start-up or death: it picks a random waypoint and respawns there. A
	/// zero pause respawns at posSaved or spawnCenter, so a respawnInterval of 0 follows that
	/// branch too.
	/// </summary>
	IEnumerator Disabled(float pause = 0) {
		if (pause != 0f) {
			curWayPoint = Random.Range(0, wayPoints.Length);
			if (curWayPoint == wayPoints.Length-1) {
				isReturningWay = true;
			}
			if (curWayPoint == 0) {
				isReturningWay = false;
			}
		}

		float scale = 1f;
		// Shrinks only if visible; an already hidden creature is switched off at once.
		if (_mesh.enabled) {
			while (scale > 0f) {
				scale -= 0.05f;
				if (scale < 0f) { scale = 0f; }
				transform.localScale = Vector3.one * scale;
				yield return new WaitForSeconds(0.01f);
			}
		}
		_mesh.enabled = false;
		_animator.enabled = false;
		_navAgent.enabled = false;
		_collider.enabled = false;

		// After death this waits respawnInterval before polling player distance once per 1+offset
		// seconds.
		if (pause != 0f) {
			yield return new WaitForSeconds(pause);
		}

		while (state == AIState.DISABLED) {
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			Vector3 temp;
			if (pause == 0f) {
				if (!isPosSaved) {
					temp = spawnCenter;
				} else {
					temp = posSaved;
				}
			} else {
				temp = wayPoints[curWayPoint];
			}
			float distance = Vector3.Distance(temp, Managers.playerManager.playerScript.transform.position);
			if (distance < spawnRadius) {
				state = AIState.SPAWNING;
				StartCoroutine(Spawning(temp));
				break;
			} else {
				yield return new WaitForSeconds(1f+offset);
			}
		}
	}
	private void Update () {
		if (_animator.enabled) {
			// Feeds agent speed to the animator divided by 3, e.g. 6 m/s gives 2.
			_animator.SetFloat("speed", _navAgent.velocity.magnitude / 3f);
		}
	}

	private IEnumerator CheckPath() {
		while (true) {
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			if (state == AIState.WALKING || state == AIState.PURSUIT) {
				// Runs every frame in WALKING and PURSUIT: within stoppingDistance+0.1 it clears
				// the path and shows idle, otherwise it shows walk or pursuit.
				if (_navAgent.remainingDistance <= _navAgent.stoppingDistance+0.1f || !_navAgent.hasPath) {
					_navAgent.ResetPath();
					_animator.SetBool("move", false);
					_animator.SetBool("idle", true);
					_animator.SetBool("pursuit", false);
				} else {
					_animator.SetBool("idle", false);
					if (state == AIState.WALKING) {
						_animator.SetBool("pursuit", false);
						_animator.SetBool("move", true);
					} else {
						_animator.SetBool("pursuit", true);
						_animator.SetBool("move", false);
					}
				}
			}
			yield return null;
		}
	}
	private IEnumerator Die() {
		_navAgent.enabled = false;
		_collider.enabled = false;
		_animator.SetBool("move", false);
		_animator.SetBool("idle", false);
		_animator.SetBool("pursuit", false);
		_animator.SetTrigger("Die");
		
		int clipInd = 9 + ((int)AIid)*3;
		Managers.soundManager.PlayAudioClip((SoundIndex)clipInd);

		float dieCooldown = 0;
		// Counts whole seconds up to dieInterval; time asleep does not count.
		while (state == AIState.DIE && dieCooldown < dieInterval) {
			while (Managers.playerManager.sleeping) {
				yield return null;
			}
			dieCooldown += 1;
			yield return new WaitForSeconds(1f);
		}
		// Sinks 2 units (40 × 0.05) over 40 short waits before hiding.
		for (int i = 0; i < 40; i++) {
			transform.position -= Vector3.up * 0.05f;
			yield return new WaitForSeconds(0.01f);
		}
		state = AIState.DISABLED;
		StartCoroutine(Disabled(respawnInterval));
	}

}
