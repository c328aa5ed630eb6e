/*
 * Drives the player's Animator through named bool and float parameters. playAnimation sets a bool,
 * and stopAnimation clears it unless GameConstants.ComboCheck is on. currentAnimation records the
 * last action bool, so each new action clears it first. Update reads layer 0 once per frame and
 * uses it to end the substitution entry, to run death once, and to clear finished actions. Hits go
 * through Impact, whose coroutine delays the impact clip by hit type, and DamageDone sends pending
 * damage to playerStatus or AiScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playerAnimation : MonoBehaviour
{
    /// <summary>
    /// Static count shared by every instance; Start and Uncovered (three seconds after an uncover)
    /// set it back to zero.
    /// </summary>
    public static int totalPunchDefended;
    bool isDead = false;
    /// <summary>
    /// Hit type from the latest Impact call, read by ImpactAnimation as it starts.
    /// </summary>
    int impactType = 0;
    public bool walking = false;
    /// <summary>
    /// Seconds spent in the substitution entry; it restarts at zero once it passes three.
    /// </summary>
    float totTime = 0.0f;
    public bool reEnter = false;
    public AudioClip attackDodged;
    public AudioClip recievedLeftPunch;
    public AudioClip recievedRightPunch;
    float finishTime;
    /// <summary>
    /// Cleared by Walk_Stop and set by Walk_Start; while false, Walk writes 0 whatever value it is
    /// given.
    /// </summary>
    bool canWalk = true;

    public Animator animator;

    AnimatorStateInfo animationState;
    /// <summary>
    /// Serves both as an Animator state name, checked in Update, and as a bool parameter name,
    /// cleared before the next action, so both names must match.
    /// </summary>
    public string currentAnimation;
    AiAnimation aiAnimationScript;
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is the one others reach.
    /// </summary>
    static public playerAnimation Share;
    public bool gameConstantComboCheck;

    public bool HitDamage = false;
    public bool hitOnPlayer = false;
    public bool hitOnEnemy = false;
    public bool wasCombo = false;
    public float causedDamage;
    public bool isIdle;
    public bool gettingUp;
    /// <summary>
    /// Static; set by a "block_1" defence and cleared by Uncovered.
    /// </summary>
    public static bool isCovered = false;
    bool delayComboEnd;
    float waitAfterCombo;
    float waitDone;
    /// <summary>
    /// Handle of the latest ImpactAnimation; each Impact call overwrites it.
    /// </summary>
    Coroutine impactCoroutine;
    public bool waitingForAttack;
    public bool waitingForImpact;

    /// <summary>
    /// Runs before any Start, so other scripts can use Share from their own Start.
    /// </summary>
    void Awake()
    {
        Share = this;
    }

    // Use this for initialization
    void Start()
    {
        // Statics outlive scene loads, so each new player resets the cover flag and the defended
        // count.
        isCovered = false;
        totalPunchDefended = 0;
        waitAfterCombo = 1;
        // Looks under this object first, then under LevelManager's current player, and logs an
        // error when neither has an Animator.
        animator = GetComponentInChildren<Animator>();
        if (animator == null)
        {
            animator = LevelManager.instance.currentPlayer.GetComponentInChildren<Animator>();
            if (animator == null)
            {
                Debug.LogError("Could not find the player animator");   
            }
        }
        animator.SetBool("impact", false);
        // Needs an object tagged "OponentTeam" that carries an AiAnimation.
        aiAnimationScript = GameObject.FindGameObjectWithTag("OponentTeam").GetComponent<AiAnimation>();
    }

    /// <summary>
    /// Maps the flag onto the Sprint float: 2 when sprinting, 1 otherwise.
    /// </summary>
    public void Sprint(bool sp)
    {
        float val = 0;

        if (sp)
        {
            val = 2;
        }
        else
        {
            val = 1;
        }
        animator.SetFloat("Sprint", val);
    }

    public void Walk(float w)
    {
        if (canWalk)
        {
            animator.SetFloat("Walk", w);
        }
        else
        {
            animator.SetFloat("Walk", 0.0f);
        }
    }

    public void Walk_Stop()
    {
        canWalk = false;
        animator.SetFloat("Walk", 0.0f);
    }

    public void Walk_Start()
    {
        canWalk = true;
    }

    public void playAnimation(string name)
    {
        animator.SetBool(name, true);
    }

    /// <summary>
    /// While GameConstants.ComboCheck is true nothing is cleared, so during a combo every action
    /// bool stays set, including the death and round-end cases that call this.
    /// </summary>
    public void stopAnimation(string name)
    {
        if (GameConstants.ComboCheck)
        {
            Debug.Log("Returning control because combo check is enabled");
            return;
        }
        animator.SetBool(name, false);
    }

    public void stopAllAnimations()
    {
    }

    /// <summary>
    /// Clears the dodge, walking and idle bools directly, so it works even while the combo check is
    /// on.
    /// </summary>
    public void StopAllAnimations_ForDeath()
    {
        animator.SetBool("dodge", false);
        animator.SetBool("walking", false);
        animator.SetBool("idle", false);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming it breaks the delayed call in Update; moves the
    /// object tagged "wall" to the Environment layer.
    /// </summary>
    void changeLayer() {
        GameObject ring = GameObject.FindGameObjectWithTag("wall");
        ring.gameObject.layer = LayerMask.NameToLayer("Environment");
    }

    /// <summary>
    /// Waits 0.05 s less than asked, for example 0.95 s for 1.0, then clears attack and sets
    /// playerCombat back to idle, which lets playerMovement allow movement again.
    /// </summary>
    public IEnumerator WaitForAttack(float wait)
    {
        float offset = 0.05f;
        yield return new WaitForSeconds(wait - offset);
        animator.SetBool("attack", false);
        playerCombat.currentState = playerCombat.myPlayerState.idle;
        waitingForAttack = false;
    }

    /// <summary>
    /// Same timing as WaitForAttack; it also clears GetUp so a knockdown clip does not play again.
    /// </summary>
    public IEnumerator WaitForImpact(float wait)
    {
        float offset = 0.05f;
        yield return new WaitForSeconds(wait - offset);
        animator.SetBool("impact", false);
        animator.SetBool("GetUp", false);
        playerCombat.currentState = playerCombat.myPlayerState.idle;
        waitingForImpact = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The play* methods read this stored state, so they see the state from the latest Update,
        // not the live one.
        animationState = animator.GetCurrentAnimatorStateInfo(0);
        gameConstantComboCheck = GameConstants.ComboCheck;

        // Once the substitution has lasted more than 3 s, this clears the flag and ringEntry, then
        // sets changeLayer to run 5 s later.
        if (GameConstants.isSubsituted)
        {
            totTime += Time.deltaTime;

            if (totTime > 3f)
            {
                totTime = 0;
                GameConstants.isSubsituted = false;
                Invoke("changeLayer",5f);

                animator.SetBool("ringEntry", false);
                if (reEnter)
                {
                    reEnter = false;
                }
            }
        }

        // Sets the Climb bool on every frame that C is held.
        if (Input.GetKey(KeyCode.C))
        {
            playAnimation("Climb");
        }

        // Both branches end by disabling this component, so the death sequence and its sound
        // message run once.
        if (isDead)
        {

            stopAnimation("impact");
            animator.SetFloat("DeathValue", 1);
            playAnimation("death");
            GameObject soundManager = GameObject.FindGameObjectWithTag("SoundEffectManager");
            soundManager.SendMessage("playPlayerDeathSound");


            if (animationState.IsName("death"))
            {
                Debug.Log("muerte animation playing");
                enabled = false;
            }
            else
            {
                Debug.Log("muerte animation forcefully");
                stopAnimation(currentAnimation);
                animator.SetFloat("DeathValue", 1);
                playAnimation("death");
                enabled = false;
            }
        }

        // normalizedTime counts loops, so a looping state also passes 0.9 on later loops; attack
        // and impact are left out because WaitForAttack and WaitForImpact clear those.
        if (animationState.IsName(currentAnimation))
        {

            if (animationState.normalizedTime > 0.9f)
            {
                if (currentAnimation != "attack" && currentAnimation != "impact")
                {
                    finishTime = 0.0f;
                    stopAnimation(currentAnimation);
                }
            }
        }
    }

    /// <summary>
    /// When getting up, clears GetUp now and again 0.5 s later through StopGetUpAnimation;
    /// otherwise calls it at once, and it hands off to the opponent's stopGetUp.
    /// </summary>
    public void stopGetUp()
    {
        if (gettingUp)
        {
            stopAnimation("GetUp");
            Invoke("StopGetUpAnimation", 0.5f);
        }
        else
        {
            StopGetUpAnimation();
        }
    }
    public void StopGetUpAnimation()
    {
        if (gettingUp)
        {
            gettingUp = false;
            stopAnimation("GetUp");
            Debug.Log("Getting Up Ends");
        }
        else
        {
            AiAnimation.Share.stopGetUp();
        }
    }

    /// <summary>
    /// Returns early while the entry state is already playing, so repeated calls do not restart it;
    /// BlendValue 0 picks the entry clip.
    /// </summary>
    public void playWarmUpAnimation()
    {
        if (animationState.IsName("entry"))
        {
            return;
        }
        else
        {
            currentAnimation = "entry";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0);
            playAnimation("entry");
        }
    }

    /// <summary>
    /// Also clears dodge, so a block cannot hold off the walk; BlendValue 1 on walking is the break
    /// pose.
    /// </summary>
    public void playRoundBreakAnimation()
    {
        if (animationState.IsName("walking"))
        {
            return;
        }
        else
        {
            stopAnimation(currentAnimation);
            stopAnimation("dodge");
            currentAnimation = "walking";
            playAnimation("walking");
            animator.SetFloat("BlendValue", 1);
            playAnimation(currentAnimation);
        }
    }

    /// <summary>
    /// Victory and defeat share the postMatch bool: BlendValue 0 here, 0.5 in
    /// playRoundDefeatAnimation.
    /// </summary>
    public void playRoundVictoryAnimation()
    {
        if (animationState.IsName("postMatch"))
        {
            return;
        }
        else
        {
            stopAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0);
            playAnimation("postMatch");
        }
    }

    /// <summary>
    /// Logs through LogError on every call, even when taunt is already playing.
    /// </summary>
    public void tauntAnimation()
    {
        Debug.LogError("Animation Saved on " + gameObject.name);
        if (animationState.IsName("taunt"))
        {
            return;
        }
        else
        {
            stopAnimation(currentAnimation);
            currentAnimation = "taunt";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 1);
            playAnimation(currentAnimation);
        }
    }

    public void playRoundDefeatAnimation()
    {
        if (animationState.IsName("postMatch"))
        {
            return;
        }
        else
        {
            stopAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.5f);
            playAnimation("postMatch");
        }
    }

    /// <summary>
    /// Picks the walking blend from the sign of the controller's world-space z velocity: negative
    /// gives 0, positive gives 1, zero goes to idle. It does nothing while the enemy is breathing.
    /// </summary>
    public void playNonCombatAnimations()
    {

        if (AiScript.enemyCurrentState == AiScript.enemyState.breathing)
        {
        }
        else if (walking)
        {
            Vector3 velocity = gameObject.GetComponent<CharacterController>().velocity;


            if (velocity.z < 0)
            {
                currentAnimation = "walking";
                animator.SetFloat("BlendValue", 0.0f);
                playAnimation(currentAnimation);
            }
            else if (velocity.z > 0)
            {
                currentAnimation = "walking";
                animator.SetFloat("BlendValue", 1);
                playAnimation(currentAnimation);
            }
            else
            {
                playIdleAnimation();
            }
        }
        else
        {
            playIdleAnimation();
        }
    }

    public void playIdleAnimation()
    {
    } // end of idle animation

    public void resetAnimation()
    {

        if (animationState.IsName("walking"))
        {
            stopAnimation("walking");
        }
    }

    /// <summary>
    /// The attack type becomes the AttackBlend float, so type 3 selects blend position 3.0.
    /// </summary>
    public void Attack(int attackType)
    {
        stopAnimation(currentAnimation);

        animator.SetFloat("AttackBlend", attackType);
        finishTime = 0.0f;
        playAnimation("attack");
        currentAnimation = "attack";

    }

    /// <summary>
    /// Uses the legacy Animation component, not the Animator. "block_1" blends in and keeps cover.
    /// Any other name stops all legacy clips, blends the given clip, and starts Uncovered.
    /// </summary>
    public void Defended(string attackType)
    {
        Debug.Log("defend by " + gameObject.name);

        if (attackType == "block_1")
        {
            GetComponent<Animation>().Blend(attackType, 1.0f, 0.1f);
            isCovered = true;
        }
        else
        {
            GetComponent<Animation>().Stop();
            GetComponent<Animation>().Blend(attackType, 1.0f, 0.1f);
            StartCoroutine(Uncovered());
        }
    }

    /// <summary>
    /// The coroutine copies the type when it starts, so a second Impact call during its first wait
    /// does not change the GetUp and 33 checks of the first one.
    /// </summary>
    public void Impact(int hitType)
    {
        Debug.Log("player's impact ------ 1");
        // The field is updated even when dead; only the coroutine is skipped.
        impactType = hitType;
        if (!isDead)
        {
            impactCoroutine = StartCoroutine(ImpactAnimation());
        }

    }

    public void Victory()
    {
        stopAnimation(currentAnimation);
        animator.SetFloat("PostMatch", 1);
        playAnimation("postMatch");
    }

    /// <summary>
    /// Types below 11 wait first: 0.6 s for type 7, 0.25 s for the rest. Types above 29 set GetUp,
    /// and 33 then waits 0.6 s. So 15 plays at once, 7 after 0.6 s, and 33 sets GetUp and plays
    /// after 0.6 s.
    /// </summary>
    public IEnumerator ImpactAnimation()
    {
        int impactNo = impactType;
        stopAnimation("impact");
        stopAnimation(currentAnimation);

        if (impactType < 11)
        {
            if (impactType == 7)
            {
                yield return new WaitForSeconds(0.6f);
            }
            else
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        if (impactNo > 29)
        {
            animator.SetBool("GetUp", true);
            if (impactNo == 33)
            {
                yield return new WaitForSeconds(0.6f);
            }
        }
        // HitDamage and ImpactBlend are set just before the impact bool, so they are ready when
        // the clip starts.
        HitDamage = true;
        animator.SetFloat("ImpactBlend", impactNo);
        currentAnimation = "impact";
        animator.SetBool(currentAnimation, true);

        yield return new WaitForSeconds(0.25f);
    }

    /// <summary>
    /// Handles one pending hit per call, and the player flag wins: if both flags are set, the enemy
    /// hit waits for the next call. causedDamage must be set first.
    /// </summary>
    public void DamageDone(bool isCombo)
    {
        wasCombo = isCombo;
        if (hitOnPlayer)
        {
            hitOnPlayer = false;
            playerStatus.instance.Damage(causedDamage);
        }
        else if (hitOnEnemy)
        {
            hitOnEnemy = false;
            AiScript.instance.LoseLife(causedDamage);
        }
    }

    /// <summary>
    /// Each name sets one BlendValue on the shared dodge bool. Matching is case-sensitive
    /// ("hook_Right"). Both uppercuts and double_punch share 0, and an unknown name keeps the
    /// previous blend.
    /// </summary>
    public void Block(string hitType)
    {
        if (!isDead)
        {
            string animationName = "dodge";
            if (GameConstants.isSoundOn())
            {
                GetComponent<AudioSource>().PlayOneShot(attackDodged);
            }
            if (hitType == "jab")
            {
                animator.SetFloat("BlendValue", 2);
            }if (hitType == "cross")
            {
                animator.SetFloat("BlendValue", 1);
            }if (hitType == "uppercutleft")
            {
                animator.SetFloat("BlendValue", 0);
            }if (hitType == "uppercutright")
            {
                animator.SetFloat("BlendValue", 0);
            }if (hitType == "hook_left")
            {
                animator.SetFloat("BlendValue", 4);
            }if (hitType == "hook_Right")
            {
                animator.SetFloat("BlendValue", 5);
            }if (hitType == "double_punch")
            {
                animator.SetFloat("BlendValue", 0);
            }
            stopAnimation(currentAnimation);
            currentAnimation = animationName;
            animator.SetBool(currentAnimation, true);
        }
    }

    public IEnumerator Covered()
    {
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Clears cover after a zero-second wait, then resets the defended count three seconds later.
    /// </summary>
    public IEnumerator Uncovered()
    {
        yield return new WaitForSeconds(0);
        isCovered = false;
        yield return new WaitForSeconds(3.0f);
        totalPunchDefended = 0;
    }

    /// <summary>
    /// Update plays the death on its next frame.
    /// </summary>
    public void Dead()
    {
        isDead = true;
    }

    /// <summary>
    /// Reads the Animator of LevelManager's current player, not the cached one, so it reports that
    /// player even when called on another instance.
    /// </summary>
    public bool isPlayingPunchAnimation()
    {
        Animator animator = LevelManager.instance.currentPlayer.GetComponentInChildren<Animator>();
        return animator.GetBool("attack");
    }

    public bool isPlayingImpactAnimation()
    {
        Animator animator = LevelManager.instance.currentPlayer.GetComponentInChildren<Animator>();
        return animator.GetBool("impact");
    }
    /// <summary>
    /// Loads "Effects/HitEffect" followed by the number, for example "Effects/HitEffect3" for 3,
    /// and places it 2.5 units above this object.
    /// </summary>
    void punchEffects(int effect){
        GameObject hitEffect = Instantiate(Resources.Load("Effects/HitEffect" + effect )) as GameObject;
        hitEffect.transform.position = new Vector3(transform.position.x,
            transform.position.y + 2.5f,
            transform.position.z);
    }

    /// <summary>
    /// Spawns HitEffect8 offset 0.5 units on each axis from this object.
    /// </summary>
    void playerEffects()
    {
        GameObject playerEffect = Instantiate(Resources.Load("Effects/HitEffect8")) as GameObject;
        playerEffect.transform.position = new Vector3(transform.position.x + 0.5f,
            transform.position.y + 0.5f,
            transform.position.z + 0.5f);
    }
}
