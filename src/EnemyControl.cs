/*
 * Runs a melee enemy as a small state machine over stt. The enemy runs toward the player until it
 * is within a reach derived from HitCheck, then attacks. OutAttack and OutHit then choose between
 * attacking again, idling a second before attacking, or running after the player. hit lowers hp.
 * The first hit that takes it to zero or below plays the death, removes the enemy from
 * GameManager's list so the wave can advance, and may drop an item. The movement and attack
 * methods stop early once stt is die.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour
{

    public Animator _ani;


    public Transform HitCheck;

    public enum status
    {
        idle,
        run,
        hit,
        attack,
        die,

    }

    public int hp;

    public GameObject item;

    public GameObject _eefhit;

    public status stt;
    // Use this for initialization
    void Start()
    {
        Move();

        // Int Random.Range excludes the upper bound, so rndlv is loadedLevel - 2 or loadedLevel -
        // 1, clamped to 0..3. Example: level 5 gives 3 or 4, both clamped to 3, and level 1 gives
        // -1 or 0, both 0.
        int rndlv = Random.Range(Application.loadedLevel - 2, Application.loadedLevel);
        if (rndlv > 3)
        {
            rndlv = 3;

        }
        if (rndlv < 0)
        {
            rndlv = 0;
        }

        _ani.SetFloat("enemy", rndlv);

        // hp ranges from 3 to 6 and grows with the scene index.
        hp = 3 + rndlv;
    }

    // Update is called once per frame
    void Update()
    {
        if (stt == status.die)
        {
            return;
        }
        if (stt == status.run)
        {
            // Moves along local right at 2 units per second, so the facing set by Move decides the
            // world direction.
            transform.Translate(Vector3.right * Time.smoothDeltaTime * 2);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);

            // Reach is 1.35 times HitCheck's local x, less 0.1. Example: a local x of 0.6 gives
            // 0.71. Attack, OutAttack and OutHit use the same formula.
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < HitCheck.localPosition.x * 1.35f - 0.1f)
            {

                stt = status.attack;
                Attack();
            }

        }

    }

    void Move()
    {
        if (stt == status.die)
        {
            return;
        }

        // Drops an attack queued by Idle so it cannot interrupt the run.
        CancelInvoke("Attack");

        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {

            transform.eulerAngles = Vector3.zero;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        stt = status.run;
        _ani.Play("run", 0, 0);
    }

    void Attack()
    {
        if (stt == status.die)
        {
            return;
        }
        // Checked again because Attack also runs after Idle's 1 second delay, when the player may
        // have moved away.
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) >= HitCheck.localPosition.x * 1.35f - 0.1f)
        {
            Move();
            return;
        }
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = Vector3.zero;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        stt = status.attack;
        AudioControl.Instance.OppenSound("zom1");
        _ani.Play("attack", 0, 0);
    }

    void OutAttack()
    {
        if (stt == status.die)
        {
            return;
        }
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < HitCheck.localPosition.x * 1.35f - 0.1f)
        {
            Idle();

        }
        else
        {
            Move();
        }

    }

    void Idle()
    {
        if (stt == status.die)
        {
            return;
        }
        stt = status.idle;
        _ani.Play("idle", 0, 0);

        Invoke("Attack", 1f);
    }

    public void hit(Vector2 pos, int dame = 1)
    {

        hp -= dame;

        // Any hit cancels the attack queued by Idle.
        CancelInvoke("Attack");

        if (hp > 0)
        {
            _ani.Play("hit", 0, 0);
            stt = status.hit;
            // A zero position means no hit effect is spawned.
            if (pos!=Vector2.zero)
            {
                Instantiate(_eefhit,pos, Quaternion.identity);
            }
           
            AudioControl.Instance.OppenSound("zom3");
        }
        else
        {
            // Guards the death steps so later hits on a dead enemy do not remove it or check the
            // mission again.
            if (stt != status.die)
            {
                _ani.Play("die", 0, 0);
                stt = status.die;

                GameManager.Instance.ListEnemy.Remove(gameObject);
                GameManager.Instance.CheckMission();
                // The int range is 0 to 3, so an item drops one time in four.
                if (Random.Range(0, 4) == 0)
                {
                    Instantiate(item, transform.position, Quaternion.identity);
                }
                AudioControl.Instance.OppenSound("zom2");
            }

        }

    }
    void OutHit()
    {
        if (stt == status.die)
        {
            return;
        }
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < HitCheck.localPosition.x * 1.35f - 0.1f)
        {
            Attack();

        }
        else
        {
            Move();
        }
    }
    void CheckAttack()
    {

        // Casts toward HitCheck over the full 1.35 reach, without the 0.1 margin, on layer 8 only.
        // Each collider found is hit once and must carry a PlayerControl.
        RaycastHit2D[] hit = Physics2D.RaycastAll(transform.position, HitCheck.position - transform.position, HitCheck.localPosition.x * 1.35f, 1 << 8);

        if (hit.Length > 0)
        {
            for (int i = 0; i < hit.Length; i++)
            {
                hit[i].collider.gameObject.GetComponent<PlayerControl>().Hit();
                AudioControl.Instance.OppenSound("playerhit");
            }
        }

    }

    void Destroydelay()
    {
        // Destroys the object one second after this call.
        Destroy(gameObject, 1);
    }
}
