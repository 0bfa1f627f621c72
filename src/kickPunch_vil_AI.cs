/*
 * Melee enemy. Each frame, unless frozen or dead, it faces the player and chases with a
 * NavMeshAgent while farther than minDistance; once within it, it starts a chain of random punches
 * and kicks. Hits from "punch" or "kick" triggers go through getD, which drains the health bar
 * image, freezes the enemy for 1 s and blocks further hits for 1.2 s. When the bar falls to 0.2 or
 * below, the enemy dies and reports to GamePlayController. The player and sound manager come from
 * heroStates statics.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using CnControls;

public class kickPunch_vil_AI : MonoBehaviour
{
    NavMeshAgent nav_agent;
    Animator anim;
    bool FREEZE;
    /// <summary>
    /// Set to totalHealth in Start and reduced by one per hit. Death is decided by bar.fillAmount,
    /// not by this count.
    /// </summary>
    int currentHealth = 100;
    float damageQ = 0.1f;
    public float stoppingDist;
    public bool heroDefeated;
    public bool uplevel1;
    public float minDistance = 5f;
    public int totalHealth = 10;
    int count;
    bool attack;
    bool isDead;
    bool nextFreeze;


    public Image bar;
    void Start()
    {
        
        currentHealth = totalHealth;
        nav_agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        nav_agent.stoppingDistance = stoppingDist;
        // Expects the health bar Image as the first child of this object's third child.
        bar = transform.GetChild(2).transform.GetChild(0).GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        count++;
        if (!FREEZE && !isDead)
        {
            getHero();
        }

    }

    void getHero()
    {
        transform.LookAt(heroStates.player.transform);
        float heroDistance = Vector3.Distance(gameObject.transform.position, heroStates.player.transform.position);
        if (heroDistance < minDistance)
        {
            // attack stays true while the player is in range, so the chain starts once per
            // approach. Leaving range clears it, and the next approach starts a new chain.
            if (!attack && !isDead)
            {
                attack = true;
                nav_agent.Stop();
                attackFunc();
            }

        }
        else
        {
            attack = false;
            anim.Play("run");
            nav_agent.Resume();
            nav_agent.SetDestination(heroStates.player.transform.position);
            nav_agent.speed = 4f;
        }
    }

    void attackFunc()
    {
        // A chain still pending from the last approach ends before the new one starts.
        CancelInvoke("moreAttack");
        moreAttack();
    }
    void moreAttack()
    {
        // The int overload excludes the upper bound, so att is 0 or 1 with equal chance.
        int att = Random.Range(0, 2);
        if (attack && !isDead)
            if (att == 0)
            {
                anim.Play("punch1");
                // A punch repeats after 0.3 s and a kick after 1.2 s. The chain stops once attack
                // is cleared by leaving range or by getD.
                Invoke("moreAttack", 0.3f);
            }
            else
            {
                anim.Play("kick1");
                Invoke("moreAttack", 1.2f);
            }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "punch" || other.tag == "kick")
        {
            // A bar at or below 0.2 means the enemy is dead, so further hits are ignored.
            if(!FREEZE && !nextFreeze && bar.fillAmount >= 0.2f)
            {
                getD();
            }
        }
    }

    void restoreFreeze()
    {
        FREEZE = false;
    }
    void restoreNextFreeze()
    {
        nextFreeze = false;
    }

    void getD()
    {
        attack = false;
        FREEZE = true;
        nextFreeze = true;
        currentHealth = currentHealth - 1;
        if (!heroStates.enemySoundManager.GetComponent<AudioSource>().isPlaying)
            heroStates.enemySoundManager.GetComponent<AudioSource>().Play();
        if (uplevel1)
        {
            // With damageQ 0.1, a hit removes 0.1, or about 0.033 when uplevel1 is set. From a
            // full bar it takes roughly 8 hits to reach 0.2, or roughly 24 with uplevel1.
            bar.fillAmount = bar.fillAmount - damageQ / 3;
        }
        else
        {
            bar.fillAmount = bar.fillAmount - damageQ;
        }
        anim.Play("getDamage2");
        Invoke("restoreFreeze", 1f);
        Invoke("restoreNextFreeze", 1.2f);
        // Static counter shared by all enemies. On level 1, every hit from the eighth on calls
        // showKey at this enemy's position.
        GamePlayController.attackCount++;
        if(GamePlayController.attackCount>=8 && playerPrefz.getCurrentLevel() == 1)
        {
            GameObject.Find("GameController").GetComponent<GamePlayController>().showKey(gameObject.transform.position);
        }
        if (!isDead && bar.fillAmount <= 0.2f)
        {
            isDead = true;
            bar.fillAmount = 0f;

            anim.Play("dead");
            GetComponent<CharacterController>().enabled = false;
            GameObject.Find("GameController").GetComponent<GamePlayController>().enemyKilledInfo();

        }
    }
}
