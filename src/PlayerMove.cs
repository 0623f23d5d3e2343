/*
 * Drives a CharacterController from keyboard axes and a joystick vector, with walking, tree
 * climbing and flying modes. FixedUpdate runs in a fixed order: it turns the body, probes down to
 * set grounded and treeClimbEnabled, picks a forward speed and animator flags, moves forward,
 * probes again for hitGround, then applies jump and gravity along the body's up. JumpButton and
 * OpenWings are public entry points. They set the jump and wing state that the next FixedUpdate
 * reads.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

    #region Переменные
    [HideInInspector]
    private float _rotY = 0f;
    private float _vertSpeed = 0f;
    private CharacterController _charController;

    /// <summary>
    /// Seconds since the last jump; it only counts while jumping is true and ends the jump after
    /// jumpInterval.
    /// </summary>
    private float jumpCooldown;
    public float maxFlySpeed = 20;
    public float minFlySpeed = 3;
    public float flySpeedInc = 0.3f;
    public float maxFlyRot = 20;
    /// <summary>
    /// Forward speed while the wings are open, kept between 0 and maxFlySpeed.
    /// </summary>
    private float curFlySpeed;
    /// <summary>
    /// Pitch already applied by flight, so each step rotates only by the difference to the new
    /// target.
    /// </summary>
    private float curFlyRot;
    public float changeRunValue = 0.9f;
    public float changeIdleValue = 30f;
    public float moveSpeed = 10.0f;
    public float gravity = -0.9f;
    public float rotSpeed = 300.0f;
    public float jumpSpeed = 15f;
    public float terminalVelocity = -2.7f;
    private float minFall = -1.5f;
    public GameObject wingsObj;
    private Animator _animator;
    private float wingsOnCooldown;
    private float wingsOnInterval = 0.25f;
    /// <summary>
    /// Last step's forward speed; OpenWings seeds the flight speed with it so flight starts at the
    /// current pace.
    /// </summary>
    private float saveDelta;
    private Vector3 movement = new Vector3(0, 0, 0);
    public bool needCorrection = true;
    public bool isMoved = false;
    private RotationCorrector _rotationCorrector;
    [HideInInspector]
    public Vector2 joystickDir = Vector2.zero;
    public bool cameraClip = false;
    public bool hitGround = false;
    public bool grounded = true;
    public bool treeClimbEnabled = false;
    public float treeClimbSpeed = 5;
    [SerializeField]
    private Transform center;
    public bool needStop = false;
    private float jumpInterval = 0.2f;
    private bool jumping = false;
    public float treeClimpRotMultiplier = 0.7f;

    #endregion

    void Start () {
        _charController = GetComponent<CharacterController>();
        _animator = GetComponent<Animator>();
        _rotationCorrector = GetComponent<RotationCorrector>();
        _animator.SetBool("idle", true);
    }

    void FixedUpdate() {
        #region Вращение

        float rotMultiplier = 1f;
        if (treeClimbEnabled) {
            rotMultiplier = treeClimpRotMultiplier;
        }

        // Turning also runs with no input while the body is off the ground, so the rotation
        // corrector keeps acting in the air.
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0 || !hitGround || joystickDir != Vector2.zero) {
            if (!Managers.playerManager.actionPause && !Managers.playerManager.sleeping) {
                // Without a correction pause the turn is about the body's own up axis; during a
                // pause it is about world up.
                if (!_rotationCorrector.correctionPause) {
                    _rotY = Input.GetAxis("Horizontal") * rotSpeed * Time.fixedDeltaTime * rotMultiplier;
                    transform.RotateAround(transform.position, transform.up, _rotY);

                    // Squaring the joystick while keeping its sign softens small deflections: x =
                    // 0.5 gives 0.25 × 300 × 0.02 = 1.5 degrees per step.
                    _rotY = joystickDir.x * Mathf.Abs(joystickDir.x) * rotSpeed * Time.fixedDeltaTime * rotMultiplier;
                    transform.RotateAround(transform.position, transform.up, _rotY);
                } else {
                    _rotY = Input.GetAxis("Horizontal") * rotSpeed * Time.fixedDeltaTime * rotMultiplier;
                    transform.RotateAround(transform.position, Vector3.up, _rotY);

                    _rotY = joystickDir.x * Mathf.Abs(joystickDir.x) * rotSpeed * Time.fixedDeltaTime * rotMultiplier;
                    transform.RotateAround(transform.position, Vector3.up, _rotY);
                }
            }
            if (needCorrection) {
                _rotationCorrector.Correction();
            }
        }
        #endregion

        #region Опрос дерева

        // Probe reaching radius + 0.4 below the center, so grounded is a looser test than
        // hitGround, whose probe reaches only radius + 0.1.
        RaycastHit[] hits = Physics.RaycastAll(center.position, -transform.up, _charController.radius + 0.4f);
        if (hits.Length == 0) {
            treeClimbEnabled = false;
            grounded = false;
        }
        // The first layer-8 or layer-14 hit decides the result, and layer 14 enables climbing; if
        // none match, the last iteration clears both flags.
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].transform.gameObject.layer == 8 || hits[i].transform.gameObject.layer == 14) {
                grounded = true;
                if (hits[i].transform.gameObject.layer == 14) {
                    treeClimbEnabled = true;
                } else {
                    treeClimbEnabled = false;
                }
                break;
            } else {
                if (i == hits.Length - 1) {
                    treeClimbEnabled = false;
                    grounded = false;
                }
            }
        }
        #endregion

        #region Анимации 

        // Tilt of the body away from world up, in degrees; it picks flying and the tilted idle
        // pose.
        float angleUp = Vector3.Angle(transform.up, Vector3.up);
        float deltaX = 0;
        float deltaZ = 0;

        if (!wingsObj.activeSelf && !Managers.playerManager.sleeping) {
            // Keyboard and joystick add up before clamping: with moveSpeed 10, full forward on
            // both gives 20 and is clamped to 10, full back gives -20 and is clamped to -5.
            deltaZ = (Input.GetAxis("Vertical") * moveSpeed + joystickDir.y * moveSpeed);
            if (!treeClimbEnabled) {
                deltaZ = Mathf.Clamp(deltaZ, -0.5f*moveSpeed, moveSpeed);
            } else {
                deltaZ = Mathf.Clamp(deltaZ, -0.5f * treeClimbSpeed, treeClimbSpeed);
            }
        }

        if (Managers.playerManager.actionPause) {
            deltaZ = 0;
        } else if (!grounded && angleUp < maxFlyRot + 2) {
            _animator.SetBool("idle", false);
            _animator.SetBool("horIdle", false);
            _animator.SetBool("move", false);
            _animator.SetBool("horMove", false);
            _animator.SetBool("fly", true);

            if (wingsOnCooldown >= wingsOnInterval && !wingsObj.activeSelf) {
            } else {
                wingsOnCooldown += Time.fixedDeltaTime;
            }
            if (wingsObj.activeSelf) {
                // Backward input pulls speed toward minFlySpeed from either side: with min 3 and
                // step 0.3, a speed of 3.1 drops to 2.8 and is raised back to 3.
                if (joystickDir.y + Input.GetAxis("Vertical") < 0) {
                    if (curFlySpeed > minFlySpeed) {
                        curFlySpeed -= flySpeedInc;
                        if (curFlySpeed < minFlySpeed) {
                            curFlySpeed = minFlySpeed;
                        }
                    } else if (curFlySpeed < minFlySpeed) {
                        curFlySpeed += flySpeedInc;
                        if (curFlySpeed > minFlySpeed) {
                            curFlySpeed = minFlySpeed;
                        }
                    }
                } else if (joystickDir.y + Input.GetAxis("Vertical") > 0){
                    curFlySpeed += flySpeedInc;
                } else {
                    // With no input, speed only rises to minFlySpeed and never falls.
                    if (curFlySpeed < minFlySpeed) {
                        curFlySpeed += flySpeedInc;
                        if (curFlySpeed > minFlySpeed) {
                            curFlySpeed = minFlySpeed;
                        }
                    }
                }
                curFlySpeed = Mathf.Clamp(curFlySpeed, 0, maxFlySpeed);
                deltaZ = curFlySpeed;
                // Target pitch grows with speed, so 10 of 20 gives 10 degrees; the Lerp covers 1%
                // of the gap per step.
                float curRot = curFlySpeed / maxFlySpeed * maxFlyRot;
                curRot = Mathf.Lerp(curFlyRot, curRot, 0.01f);
                if (_rotationCorrector.correctionPause) {
                    transform.RotateAround(transform.position, transform.right, curRot - curFlyRot);
                    curFlyRot = curRot;
                }
            }
        } else {
            // Leaving flight resets the pitch and wing timer; FLY_END fires only when the wings
            // were actually open.
            curFlyRot = 0;
            wingsOnCooldown = 0;
            _animator.SetBool("fly", false);
            if (wingsObj.activeSelf) {
                Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FLY_END, transform.position);
            }
            wingsObj.SetActive(false);

            if (!Managers.playerManager.actionPause) {
                if (joystickDir.y + Input.GetAxis("Vertical") != 0) {
                    if (!Managers.playerManager.actionPause) {
                        if (!treeClimbEnabled) {
                            _animator.SetFloat("speed", Mathf.Abs(deltaZ / moveSpeed));
                        } else {
                            _animator.SetFloat("speed", Mathf.Abs(deltaZ / treeClimbSpeed));
                        }
                        _animator.SetBool("idle", false);
                        _animator.SetBool("horIdle", false);

                        // Combined input above changeRunValue (0.9) uses "move"; smaller forward
                        // or any backward input uses "horMove".
                        if (joystickDir.y + Input.GetAxis("Vertical") > changeRunValue) {
                            _animator.SetBool("move", true);
                            _animator.SetBool("horMove", false);
                        } else {
                            _animator.SetBool("horMove", true);
                            _animator.SetBool("move", false);
                        }
                    }
                    
                } else {
                    _animator.SetBool("move", false);
                    _animator.SetBool("horMove", false);
                    // Standing still while tilted more than changeIdleValue degrees uses the
                    // horIdle pose.
                    if (angleUp > changeIdleValue) {
                        _animator.SetBool("horIdle", true);
                        _animator.SetBool("idle", false);
                    } else {
                        _animator.SetBool("idle", true);
                        _animator.SetBool("horIdle", false);
                    }
                }
                if (joystickDir.y == 0) {
                    _animator.speed = 1;
                }
            }
        }
        #endregion

        #region Передвижение

        // deltaX is never changed, so only local forward motion is used, scaled by the step time
        // and turned into world space.
        movement.Set(deltaX, 0, deltaZ);
        movement *= Time.fixedDeltaTime;
        movement = transform.TransformDirection(movement);
        if (!Managers.playerManager.sleeping) {
            _charController.Move(movement);
        }

        hits = Physics.RaycastAll(center.position, -transform.up, _charController.radius + 0.1f);
        if (hits.Length == 0) {
            hitGround = false;
        }
        for (int i = 0; i < hits.Length; i++) {
            if (hits[i].transform.gameObject.layer == 8 || hits[i].transform.gameObject.layer == 14) {
                hitGround = true;

                break;
            } else {
                if (i == hits.Length - 1) {
                    hitGround = false;
                }
            }
        }

        // After a jump, hitGround can stay true for a few steps; jumping shields _vertSpeed from
        // being zeroed until jumpInterval (0.2 s) has passed.
        if (hitGround) {
            if (Input.GetButtonDown("Jump")) {
               
            } else {
                if (jumping && jumpCooldown >= jumpInterval) {
                    jumping = false;
                }
                if (!jumping) {
                    _vertSpeed = 0;
                }
            }
        } else {
            // With the defaults, speed drops by 0.9 × 0.02 = 0.018 per step and stops at
            // terminalVelocity, -2.7.
            _vertSpeed += gravity * Time.fixedDeltaTime;
            if (_vertSpeed < terminalVelocity) {
                _vertSpeed = terminalVelocity;
            }
        }

        if (jumping) {
            jumpCooldown += Time.fixedDeltaTime;
        }
        _vertSpeed = Mathf.Clamp(_vertSpeed, terminalVelocity, jumpSpeed);
        movement.x = 0;
        movement.z = 0;
        // Unlike the forward move, _vertSpeed is passed without Time.fixedDeltaTime, so it is a
        // distance per physics step.
        movement.y = _vertSpeed;
        // Transformed into world space, so vertical motion follows the body's up axis even when
        // tilted.
        movement = transform.TransformDirection(movement);
        _charController.Move(movement);
        #endregion

        if (deltaZ != 0) {
            isMoved = true;
        } else {
            isMoved = false;
        }
        saveDelta = deltaZ;
    }

    void Update() {
    }

    public void JumpButton() {
        // Either probe allows a jump, so the looser grounded test lets a jump start slightly above
        // the surface.
        if (hitGround || grounded) {
            if (!Managers.playerManager.actionPause) {
                _vertSpeed = jumpSpeed;
                jumping = true;
                jumpCooldown = 0;
                _vertSpeed = Mathf.Clamp(_vertSpeed, terminalVelocity, jumpSpeed);
                movement.x = 0;
                movement.z = 0;
                movement.y = _vertSpeed;
                movement = transform.TransformDirection(movement);
                // Moves once right away, so the body leaves the ground before the next FixedUpdate
                // checks hitGround.
                _charController.Move(movement);
            }
        }
    }

    public void OpenWings() {
        // Wings open only while FixedUpdate has set the "fly" flag; FLY_START and the speed seed
        // happen only on the opening call.
        if (_animator.GetBool("fly")) {
            if (!wingsObj.activeSelf) {
                curFlySpeed = saveDelta;
                Managers.playerManager.achieveScript.EventAction(AchievementsEvent.FLY_START, transform.position);
            }
            wingsObj.SetActive(true);
        }
    }
}
