/*
 * Base AI that turns a per-frame Update into timed decisions. A timer fires UpdateAiStatus once
 * per UpdateIntervalTime, while edge avoidance runs every frame and may bend or replace the chosen
 * direction. Decisions act only through the AIInputWrapper's Direction, and shooting goes through
 * the BallHolderController given to Init. Init must run before Update, since every step reads the
 * input and layer mask set there. Subclasses override UpdateAiStatus and ThoughtShooting and
 * inherit the timer and AvoidFalling.
 */
using UnityEngine;

public class AIControllerRandomWalk {
    
    protected AIInputWrapper input;

    public float UpdateIntervalTime { get; set; } = 2;

    protected float timer = 0;

    protected BallHolderController character;

    public virtual void Init(AIInputWrapper input, BallHolderController character, int layerMask) {
        this.input = input;
        this.character = character;
        this.layerMask = layerMask;

        UpdateIntervalTime = UnityEngine.Random.Range(1f, 2.5f);
    }

    public virtual void Update() {
        timer += Time.deltaTime;

        if (timer >= UpdateIntervalTime) {
            // Subtracting rather than zeroing keeps the overshoot: with an interval of 2 and a
            // timer of 2.1, the next tick comes 1.9 seconds later.
            timer -= UpdateIntervalTime;
            UpdateAiStatus();
            if (ConfigManager.Instance.GetAiRuleType() == 1) { 
                ThoughtShooting();
            }
        }

        // Rule type 2 checks shooting every frame instead of only on ticks; any value other than 1
        // or 2 never shoots.
        if (ConfigManager.Instance.GetAiRuleType() == 2) {
            ThoughtShooting();
        }

        AvoidFalling();
    }
    
    private readonly Quaternion rightTurn = Quaternion.Euler(0, 5, 0);
    private Quaternion leftTurn = Quaternion.Euler(0, -5, 0);
    private int layerMask;

    protected virtual void UpdateAiStatus() {
        UpdateIntervalTime = UnityEngine.Random.Range(0.7f, 2.5f);
        
        // A random horizontal heading scaled to length 0.2–1, so the AI may move at partial speed.
        input.Direction = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f)).normalized * UnityEngine.Random.Range(0.2f, 1f);
    }

    /// <summary>
    /// 避免不小心走下去
    /// </summary>
    protected void AvoidFalling() {
        if (input.Direction.magnitude <= 0) {
            return;
        }

        var dir = input.Direction.normalized;
        // Probes start half a unit up and 2 ahead along the movement direction. The three downward
        // rays of length 1 then test 3 further ahead and 3 to each side along the character's own
        // right axis.
        var start = input.transform.position + (Vector3.up * 0.5f) + dir * 2;

        RaycastHit hit;

        // 前方及左右两侧向下射线，是否遇到地面，没有就说明有掉入陷阱风险
        bool isHitFront = Physics.Raycast(start + dir * 3, Vector3.down, out hit, 1, layerMask);
        bool isHitLeft = Physics.Raycast(start - input.transform.right * 3, Vector3.down, out hit, 1, layerMask);
        bool isHitRight = Physics.Raycast(start + input.transform.right * 3, Vector3.down, out hit, 1, layerMask);

        if (!isHitFront && !isHitLeft && !isHitRight) {
            // 如果前进方向，左右两侧，都没有地面时，说明走入死胡同，需要调头
            start = start + dir * 5;
            // With ground missing at all three near probes, it probes again 5 further out, with
            // rays of length 10 and sides 6 wide, to see whether any way on exists.
            bool isBackHitFront = Physics.Raycast(start + dir * 3, Vector3.down, out hit, 10, layerMask);
            bool isBackHitLeft = Physics.Raycast(start - input.transform.right * 6, Vector3.down, out hit, 10, layerMask);
            bool isBackHitRight = Physics.Raycast(start + input.transform.right * 6, Vector3.down, out hit, 10, layerMask);
            if (!isBackHitFront && !isBackHitLeft && !isBackHitRight) {
                // With nothing found even far out, the heading turns 90 degrees about the vertical
                // axis.
                input.Direction = Quaternion.Euler(0, 90, 0) * input.Direction;
            } else if (isBackHitLeft ^ isBackHitRight) {
                if (isBackHitLeft) {
                    input.Direction = rightTurn * input.Direction;
                }
                if (isBackHitRight) {
                    input.Direction = leftTurn * input.Direction;
                }
            }
        } else {

            if (!isHitFront) {
                // 左右两侧转向
                var isLeft = UnityEngine.Random.value < 0.5f;
                var dirPos = input.Direction;
                var x = dirPos.x;
                // Rotates the heading a quarter turn in the xz plane while keeping its length: (x,
                // z) becomes (-z, x) for left or (z, -x) for right.
                dirPos.x = (isLeft ? -1 : 1) * dirPos.z;
                dirPos.z = (isLeft ? 1 : -1) * x;
                input.Direction = dirPos;
                // Resetting the timer gives the new heading a full interval before UpdateAiStatus
                // can replace it.
                timer = 0;
            }

            // Exactly one side lacks ground: turn away from that side.
            if (isHitLeft ^ isHitRight) {
                if (!isHitLeft) {
                    input.Direction = rightTurn * input.Direction;
                } else {
                    input.Direction = leftTurn * input.Direction;
                }
            }

        }
        
        // Draws the three probes in the editor from the current start, which the dead-end branch
        // has moved 5 further out.
        Debug.DrawLine(start + dir * 3, start + dir * 3 + Vector3.down, Color.red);
        Debug.DrawLine(start - input.transform.right * 3, start - input.transform.right * 3 + Vector3.down, Color.red);
        Debug.DrawLine(start + input.transform.right * 3, start + input.transform.right * 3 + Vector3.down, Color.red);
    }
    
    protected virtual void ThoughtShooting() {
        var snowball = character.heldBall;
        if (snowball == null) {
            return;
        }

        // A size above 2.5 always shoots and a size below 1 never does; in between, the chance
        // grows with size.
        if (snowball.Size > UnityEngine.Random.Range(1f, 2.5f)) {
            character.Shoot();
        }
        
    }
}
