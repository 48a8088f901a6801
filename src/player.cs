/*
 * Drives a three-lane runner character: Update turns keys or single-touch swipes into jumps, fast
 * falls or rolls, lane changes and boosts, and FixedUpdate slides the body along x toward the lane
 * stored in dest. Shared state lives on the controller found by the tag "control": gravity,
 * speeds, damage count, boost flag and the published position. The jump and fastfall flags decide
 * what a press does, and coroutines, collisions or the public setters clear them. Several
 * coroutines reshape the BoxCollider during jumps, crouches and obstacle approach, and jumpBox and
 * restoreBoxCol put back the standing size 1×1.8×0.6 centred at y 0.97.
 */
using UnityEngine;
using System.Collections;

public class player : MonoBehaviour {
  private Animator anim;
  private Rigidbody rb;
  private controller control;

  private bool jump;
  private bool fastfall;

  /// <summary>
  /// Target x of the current lane, -3, 0 or 3 once a lane change sets it; FixedUpdate steers toward
  /// it.
  /// </summary>
  private float dest;

  /// <summary>
  /// Divisor of the unit step in FixedUpdate, so each physics step moves 1/3 unit along x.
  /// </summary>
  private float speed = 3f;
  /// <summary>
  /// Seconds resJump keeps the jump animation frozen after pauseJump; boost raises it to 1.7 while
  /// it runs.
  /// </summary>
  private float airtime = 0.3f;
  private float animspeed = 1.2f;

  private bool entry;

  /// <summary>
  /// Screen position where the first touch began, the start point of each swipe that angle
  /// measures.
  /// </summary>
  private Vector2 init_pos;

  void Start () {
    anim = GetComponent<Animator>();
    rb = GetComponent<Rigidbody>();
    control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
    anim.SetFloat("jumpSpeed", animspeed);
  }

  void FixedUpdate () {
    // The target shares the current y and z, so the normalized offset is ±x or zero and each step
    // moves 1/3 unit; going from 0 to -3 takes about nine steps.
    rb.MovePosition(transform.position + (new Vector3(dest, transform.position.y,
      transform.position.z) - transform.position).normalized/speed);
    // The 0.35 window is wider than the 1/3 step, so the last step snaps exactly onto the lane.
    if (Mathf.Abs(transform.position.x - dest) < 0.35f) {
      transform.position = new Vector3(dest, transform.position.y,
          transform.position.z);
    }

    // While entry is set, the offset moves only y, to a height of 2.2.
    if (entry) {
      rb.MovePosition(transform.position + new Vector3(0f, 2.2f -
            transform.position.y, 0f));
    }
    // Publishes the position to the controller every physics step.
    control.player = transform.position;
  }

  private void syncState() {
    // Copies the layer-0 animator state into control.player_state; any other state leaves the last
    // value in place.
    if (anim.GetCurrentAnimatorStateInfo(0).IsName("run")) {
      control.player_state = "run";
    }
    else if (anim.GetCurrentAnimatorStateInfo(0).IsName("jump")) {
      control.player_state = "jump";
    }
    else if (anim.GetCurrentAnimatorStateInfo(0).IsName("roll")) {
      control.player_state = "roll";
    }
  }

  public void dmgAnim() {
    anim.SetTrigger("dmgFront");
  }

  /// <summary>
  /// Returns whether the swipe from init_pos to input has an angle (0..360, counterclockwise from
  /// +x) inside [min,max] and is at least length long. With flag set it instead returns true
  /// outside [min,max], also only for a swipe at least length long.
  /// </summary>
  private bool angle(Vector2 input, float min, float max, float length, bool flag=false) {
    // Vector2.Angle gives 0..180, and flipping it for downward swipes gives a full circle:
    // straight down is 90, then 360 - 90 = 270.
    float angle = Vector2.Angle((input-init_pos).normalized, new Vector2(1,0));
    if ((input-init_pos).normalized.y < 0) {
      angle = 360f - angle;
    }

    if (flag) {
      if ((angle < min || angle > max) && (input-init_pos).magnitude >= length) {
        return true;
      }
    }
    else {
      if (angle >= min && angle <= max) {
        if ((input-init_pos).magnitude >= length) {
          return true;
        }
      }
      return false;
    }
    return false;
  }

  private bool mobile(int axis) {
    // While the controller's input gate is set, no swipe counts.
    if (control.input_gate) {
      return false;
    }
    // Touch positions are in pixels, so a 0.5 minimum length accepts almost any movement.
    float length = 0.5f;
    // Only the first touch is read, and only in the frame it ends. Axis 0 is up (45..135), 1 is
    // down (225..315), 2 is left (136..224) and 3 is right, meaning outside 45..315.
    if (Input.touchCount > 0) {
      if (axis == 0) {
        if (Input.GetTouch(0).phase == TouchPhase.Ended) {
          if (angle(Input.GetTouch(0).position, 45f, 135f, length)) {
            return true;
          }
        }
      }
      else if (axis == 1) {
        if (Input.GetTouch(0).phase == TouchPhase.Ended) {
          if (angle(Input.GetTouch(0).position, 225f, 315f, length)) {
            return true;
          }
        }
      }
      else if (axis == 2) {
        if (Input.GetTouch(0).phase == TouchPhase.Ended) {
          if (angle(Input.GetTouch(0).position, 136f, 224f, length)) {
            return true;
          }
        }
      }
      else if (axis == 3) {
        if (Input.GetTouch(0).phase == TouchPhase.Ended) {
          if (angle(Input.GetTouch(0).position, 45f, 315f, length, true)) {
            return true;
          }
        }
      }
    }
    return false;
  }

  void Update () {
    // Gravity is global and reapplied every frame, so changes to control.Gravity take effect at once.
    Physics.gravity = new Vector3(0f, control.Gravity, 0f);
    if (Input.touchCount > 0) {
      if (Input.GetTouch(0).phase == TouchPhase.Began) {
        // Each new swipe starts here, and mobile measures from this point when the touch ends.
        init_pos = Input.GetTouch(0).position;

      }
    }
    if (Input.GetKeyDown(KeyCode.Space) || mobile(0)) {
      RaycastHit hit;
      // The ray starts 1 unit above the origin and reaches 4 down; jump blocks a second jump until
      // something clears it.
      if (!jump && Physics.Raycast(transform.position + new Vector3(0f, 1f, 0f), -Vector3.up, out hit, 4f)) {
        // A prop or entry anywhere along the ray allows a jump.
        if (hit.collider.CompareTag("prop") || hit.collider.CompareTag("entry")) {
          jump = true;
          anim.SetTrigger("jump");
          rb.AddForce(Vector3.up * control.VerticalSpeed, ForceMode.VelocityChange);
          StartCoroutine("jumpBox");
        }
        else if (hit.collider.CompareTag("Ground") && hit.distance <= 1f) {
          jump = true;
          anim.SetTrigger("jump");
          rb.AddForce(Vector3.up * control.VerticalSpeed, ForceMode.VelocityChange);
          StartCoroutine("jumpBox");
        }
      }
    }
    if (Input.GetKeyDown(KeyCode.S) || mobile(1)) {
      // Mid-jump, the first press cancels jumpBox's collider animation, crouches the collider and
      // drives the body down; a press while fastfall is already set does nothing.
      if (jump && !fastfall) {
        fastfall = true;
        StopCoroutine("jumpBox");
        // The crouched collider spans y 0.095 to 0.845 instead of 0.07 to 1.87.
        GetComponent<BoxCollider>().size = new Vector3(1f, 0.75f, 0.6f);
        GetComponent<BoxCollider>().center = new Vector3(0f, 0.47f, 0f);
        StartCoroutine(fallfast());
      }
      else if (!jump) {
        anim.SetTrigger("roll");
        fastfall = true;
        GetComponent<BoxCollider>().size = new Vector3(1f, 0.75f, 0.6f);
        GetComponent<BoxCollider>().center = new Vector3(0f, 0.47f, 0f);
      }
    }
    // Rounding allows a lane change once the body is within 0.5 of a lane, so x = -2.6 rounds to
    // -3.
    float pos = Mathf.Round(transform.position.x);
    if (pos == -3f || pos == 0f || pos == 3f) {
      if (Input.GetKeyDown(KeyCode.A) || mobile(2)) {
        if (pos > -3f) {
          dest = pos - 3f;
          RaycastHit hit;
          // Anything within 3 units to the left other than a pickup blocks the move: dest is reset
          // and the hit counted.
          if (Physics.Raycast(transform.position + Vector3.up, -Vector3.right, out hit, 3f)) {
            if (!hit.collider.CompareTag("boost") && !hit.collider.CompareTag("coin") && !hit.collider.CompareTag("magnet")) {
              anim.SetTrigger("dmgL");
              dest = pos;
              control.damaged += 1;
              control.dmg_time = Time.realtimeSinceStartup;
              // The count is compared with exactly 2, so only the second hit starts gameOver.
              if (control.damaged == 2) {
                StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
              }
            }
          }
        }
        else {
          // Swiping left from the leftmost lane counts as a hit.
          anim.SetTrigger("dmgL");
          control.damaged += 1;
          control.dmg_time = Time.realtimeSinceStartup;
          if (control.damaged == 2) {
            StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
          }
        }
      }
      else if (Input.GetKeyDown(KeyCode.D) || mobile(3)) {
        // Mirrors the left case, with the ray cast to the right.
        if (pos < 3f) {
          dest = pos + 3f;
          RaycastHit hit;
          if (Physics.Raycast(transform.position + Vector3.up, Vector3.right, out hit, 3f)) {
            if (!hit.collider.CompareTag("boost") && !hit.collider.CompareTag("coin") && !hit.collider.CompareTag("magnet")) {
              anim.SetTrigger("dmgR");
              dest = pos;
              control.damaged += 1;
              control.dmg_time = Time.realtimeSinceStartup;
              if (control.damaged == 2) {
                StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
              }
            }
          }
        }
        else {
          anim.SetTrigger("dmgR");
          control.damaged += 1;
          control.dmg_time = Time.realtimeSinceStartup;
          if (control.damaged == 2) {
            StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
          }
        }
      }
    }
    RaycastHit hitFront;
    RaycastHit hitDiagonal;
    // Layer 8 ahead or diagonally below stretches the collider 4 deep forward. It is restored
    // after the time to travel 5 units at the current speed, for example 0.5 s at HorizontalSpeed 10.
    if (Physics.Raycast(transform.position + new Vector3(0f, 0.2f, 0f), Vector3.forward, out hitFront, 4f, 1 << 8) ||
        Physics.Raycast(transform.position + new Vector3(0f, 0.1f, 0f), new Vector3(0f, -1f, 1f), out hitDiagonal, 4f, 1 << 8)) {
      GetComponent<BoxCollider>().size = new Vector3 (1f, 1.8f, 4f);
      GetComponent<BoxCollider>().center = new Vector3 (0f, 0.97f, 1.87f);
      // Each frame the ray still hits starts another restore coroutine, so restores queue up while
      // layer 8 stays ahead.
      StartCoroutine(restoreBoxCol(5f/control.HorizontalSpeed));
    }

    // Keyboard only; control.boost keeps a second boost from starting while one runs.
    if (Input.GetKeyDown(KeyCode.W) && !control.boost) {
      control.boost = true;
      StartCoroutine(boost());
    }
  }

  IEnumerator jumpBox() {
    // The collider change begins 0.15 s into the jump.
    yield return new WaitForSeconds(0.15f);
    Vector2 vec = new Vector2(1.8f, 0.97f);
    float t = 0f;
    while (t < 0.92f) {
      // t grows by 2·deltaTime and Lerp starts from the last vec, so the easing speeds up; the
      // loop ends near 0.46 s, when t reaches 0.92.
      t += Time.deltaTime * 2f;
      vec = Vector2.Lerp(vec, new Vector2(1.4f, 1.5f), t);
      // The collider moves from y 0.07..1.87 toward 0.8..2.2, lifting its bottom by about 0.73.
      GetComponent<BoxCollider>().size = new Vector3(1f, vec.x, 0.6f);
      GetComponent<BoxCollider>().center = new Vector3 (0f, vec.y, 0f);
      yield return null;
    }
    RaycastHit hit;
    // A prop below a point 2 units ahead lands the jump early: the standing collider returns, and
    // jump clears after 0.05 s.
    if (Physics.Raycast(transform.position + new Vector3(0f, 0f, 2f), -Vector3.up, out hit)) {
      if (hit.transform.CompareTag("prop")) {
        GetComponent<BoxCollider>().size = new Vector3(1f, 1.8f, 0.6f);
        GetComponent<BoxCollider>().center = new Vector3 (0f, 0.97f, 0f);
        yield return new WaitForSeconds(0.05f);
        jump = false;
        yield break;
      }
    }

    // Otherwise only the collider is restored; jump stays set until fallfast or setJump clears it.
    yield return new WaitForSeconds(0.1f);
    GetComponent<BoxCollider>().size = new Vector3(1f, 1.8f, 0.6f);
    GetComponent<BoxCollider>().center = new Vector3 (0f, 0.97f, 0f);
  }

  IEnumerator fallfast() {
    // VelocityChange adds VerticalSpeed/2 downward on top of the current velocity.
    rb.AddForce(-Vector3.up * control.VerticalSpeed/2, ForceMode.VelocityChange);
    anim.SetTrigger("roll");
    // Waits for the time to fall from the current height to y = 1 at speed VerticalSpeed/2.
    yield return new WaitForSeconds((transform.position.y - 1) / (control.VerticalSpeed/2f));

    // The collider stays crouched here; setRoll or a restoreBoxCol call returns it to standing
    // size.
    jump = false;
    fastfall = false;
  }

  /// <summary>
  /// Ends a roll: clears fastfall and stands the collider up after 0.1 s.
  /// </summary>
  public void setRoll() {
    fastfall = false;
    StartCoroutine(restoreBoxCol(0.1f));
  }

  public void setJump() {
    jump = false;
  }

  /// <summary>
  /// Freezes the jump animation for airtime seconds, 0.3 normally or 1.7 during boost.
  /// </summary>
  public void pauseJump() {
    anim.SetFloat("jumpSpeed", 0f);
    StartCoroutine(resJump());
  }

  IEnumerator restoreBoxCol(float t) {
    yield return new WaitForSeconds(t);
    GetComponent<BoxCollider>().size = new Vector3(1f, 1.8f, 0.6f);
    GetComponent<BoxCollider>().center = new Vector3 (0f, 0.97f, 0f);
  }

  IEnumerator resJump() {
    yield return new WaitForSeconds(airtime);
    anim.SetFloat("jumpSpeed", animspeed);
  }

  IEnumerator magnet(float t) {
    // t is the pickup time. Until magnetDuration passes, each frame sweeps a box 16 wide and 32
    // tall 4 units forward and flags every coin it touches.
    while(Time.time - t < control.magnetDuration) {
      RaycastHit[] hit = Physics.BoxCastAll(transform.position, new Vector3(8f, 16f, 0.01f), Vector3.forward, Quaternion.identity, 4f);
      if (hit.Length != 0) {
        foreach (RaycastHit element in hit) {
          if (element.transform.CompareTag("coin")) {
            element.transform.GetComponent<coin>().magnet = true;
          }
        }
      }
      yield return null;
    }
  }

  IEnumerator boost() {
    // The body rises for 0.7 s from a 40 impulse, flies 1 s with gravity off, then falls for 0.7 s
    // more before the saved speed and airtime come back, 2.4 s in all.
    jump = true;
    anim.SetTrigger("jump");
    float savedAirtime = airtime;
    airtime = 1.7f;
    float savedSpeed = control.HorizontalSpeed;
    // This is set before boostEnv starts, so boostEnv divides by 180.
    control.HorizontalSpeed = 180f;
    StartCoroutine(boostEnv(savedSpeed));
    GetComponent<cloudsManager>().enabled = true;
    rb.AddForce(Vector3.up * 40f, ForceMode.VelocityChange);
    yield return new WaitForSeconds(0.7f);
    rb.useGravity = false;
    yield return new WaitForSeconds(1f);
    rb.useGravity = true;
    yield return new WaitForSeconds(0.7f);

    control.HorizontalSpeed = savedSpeed;
    airtime = savedAirtime;
    control.boost = false;
  }

  IEnumerator boostEnv(float v0) {
    spawnProps scr = GameObject.FindGameObjectWithTag("spawner").GetComponent<spawnProps>();
    StartCoroutine(scr.duringBoost());
    scr.stopEnv();
    // The wait is the time to cover what is left of 205 units at boost speed after subtracting v0
    // times the time since scr.t; v0 = 10 and 5 s give (205 - 50)/180 ≈ 0.86 s.
    yield return new WaitForSeconds((205f - v0*(Time.time - scr.t))/control.HorizontalSpeed);
    scr.startEnv();
  }

  void OnCollisionEnter(Collision col) {
    if (col.gameObject.CompareTag("magnet")) {
      // Each magnet pickup starts its own magnet coroutine from its own pickup time.
      Destroy(col.gameObject);
      StartCoroutine(magnet(Time.time));
    }
    else if (col.gameObject.CompareTag("boost")) {
      control.score += 500;
      // The score counts for every boost pickup, but a new boost starts only when none is running.
      if (!control.boost) StartCoroutine(boost());
      control.boost = true;
      Destroy(col.gameObject);
    }
    else if (col.gameObject.CompareTag("entry")) {
      // Nothing in this class clears entry, so FixedUpdate keeps holding y at 2.2 from then on.
      entry = true;
    }
  }
}
