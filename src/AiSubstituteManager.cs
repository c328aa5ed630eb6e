/*
 * Swaps the AI enemy for a substitute fighter. While the substitute flag is set, each frame hides
 * the enemy's child capsule collider and checks the distance to the selected substitute from
 * LevelManager's Enemy_Substitutes list; beyond distanceToSubstitute it keeps movement enabled,
 * otherwise it stops movement and starts the swap coroutine once. The coroutine plays the exit
 * animation, activates only the chosen enemy model and rebinds the shared animator to it, resets
 * enemyLife, then plays the entry animation and restores the collider. State is shared through
 * GameConstants static fields, where Enemy_SelectedSubstitute is 1-based.
 */
using System.Collections.Generic;
using UnityEngine;

public class AiSubstituteManager : MonoBehaviour {
    public bool substitute = false;
    public float distanceToSubstitute = 4.0f;


    int totalSubstitute = 1;

    public List<GameObject> substitutes = new List<GameObject>();

    public float distance;
    public Vector3 positionToGoOut;
    public Vector3 positionToComeIn;
    public CapsuleCollider enemyCollider;
    /// <summary>
    /// The first instance to wake is kept; later instances leave it unchanged.
    /// </summary>
    public static AiSubstituteManager _instance;
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        enemyCollider = GetComponentInChildren<CapsuleCollider>();
    }
	
	// Update is called once per frame
	void Update () {
        if (substitute)
        {
            // This lookup runs again here in case Start found no child collider.
            if (enemyCollider == null)
            {
                enemyCollider = GetComponentInChildren<CapsuleCollider>();
            }

            if (enemyCollider != null && enemyCollider.gameObject.activeInHierarchy)
            {
                enemyCollider.gameObject.SetActive(false);
            }

            Debug.Log("Control is here 1");

            substitutes = LevelManager.instance.Enemy_Substitutes;

            Debug.Log("Selected substitute == " + GameConstants.Enemy_SelectedSubstitute);

            // Enemy_SelectedSubstitute is 1-based, so a value of 2 reads element 1.
            distance = Vector3.Distance(transform.position,
                LevelManager.instance.Enemy_Substitutes[GameConstants.Enemy_SelectedSubstitute - 1].transform.position);

            Debug.Log("Control is here 2");
            if (distance > distanceToSubstitute)
            {

                AiMovement._instance.canMove = true;
                GameConstants.enemyInSubstitute = true;
            }
            else
            {
                AiMovement._instance.canMove = false;
                StartCoroutine(ManageSubstitute());
                // Clearing the flag keeps Update from starting the coroutine again on the next
                // frame.
                substitute = false;
            }
        }

        if (GameConstants.isPlayerDead)
        {
            // This stops any swap that is still running.
            StopAllCoroutines();
            if (substitute)
            {
                substitute = false;
            }
        }
    }

    System.Collections.IEnumerator ManageSubstitute()
    {
        Debug.Log("Started Substitute co-routine");
        GameConstants.enemyTotalSubstitute++;
        GameConstants.isEnemyGoingOut = true;
        SubstituteEnemyManager.instance.SetPositionForSub();
        AiMovement._instance.RotateTowards(SubstituteEnemyManager.instance.enemySubPositioner.transform.position);
        AiAnimation.Share.animator.SetBool("ringEntry", true);
        AiMovement._instance.shouldWait = true;

        yield return new WaitForSeconds(3f);

        HUDMenu.Share.UpdateEnemySubs();
        // The incoming fighter starts with its own life value from Enemies_Life, using the same
        // 1-based index.
        GameConstants.enemyLife = GameConstants.Enemies_Life[GameConstants.Enemy_SelectedSubstitute - 1];
        AiMovement._instance.RotateTowards(LevelManager.instance.ringOrigin.transform.position);
        LevelManager.instance.currentEnemy.transform.localPosition = SubstituteEnemyManager.instance.enemySubPositioner.transform.localPosition;
        // Only the selected model stays active; for example, a selection of 3 leaves Enemies[2] on
        // and every other one off. The animator is rebound to that model so that the later
        // ringEntry calls drive it.
        for(int a = 0; a < GameConstants.TotalPlayers; a++)
        {
            if(a == GameConstants.Enemy_SelectedSubstitute - 1)
            {
                LevelManager.instance.Enemies[a].gameObject.SetActive(true);
                AiAnimation.Share.animator = LevelManager.instance.Enemies[a].GetComponent<Animator>();
            }
            else
            {
                LevelManager.instance.Enemies[a].gameObject.SetActive(false);
            }
        }
        SubstituteEnemyManager.instance.SubstitutePlayer();

        yield return new WaitForSeconds(0.2f);

        SubstituteEnemyManager.instance.SetPositionForIncoming();
        GameConstants.isEnemyGoingOut = false;
        AiAnimation.Share.animator.SetBool("ringEntry", true);

        yield return new WaitForSeconds(3f);
        AiAnimation.Share.animator.SetBool("ringEntry", false);
        AiMovement._instance.shouldWait = false;
        LevelManager.instance.currentEnemy.transform.localPosition = SubstituteEnemyManager.instance.enemySubPositioner.transform.localPosition;
        enemyCollider.gameObject.SetActive(true);
        AiScript.instance.totalSubs++;

        AiWeaponController._instance.setHandsForChair();

        // This is recorded last, after the new fighter is in place.
        GameConstants.Enemy_CurrentActive = GameConstants.Enemy_SelectedSubstitute;
    }
}
