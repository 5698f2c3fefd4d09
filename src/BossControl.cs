/*
 * Drives a boss that switches between moving and attacking the player. Move picks a random attack
 * type. Types below 3 chase the player until the boss is within one unit horizontally and level
 * with them. Higher types walk to a random point ahead of the camera. On arrival, Update calls
 * Attack, which plays the matching animation. CheckAttack and CheckBua test whether the player is
 * struck, and CreatTay spawns tay copies. OutAttack idles the boss and schedules the next Move,
 * and Update starts Move early if the player leaves range. hit drains _hp and updates the health
 * bar, and a hit that comes after _hp reaches zero shows the end panel through Win.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BossControl : MonoBehaviour
{
    /// <summary>
    /// Set to this object in Start, so the last boss to start is the one reachable through it.
    /// </summary>
    public static BossControl Instance;
    public Animator _ani;

    /// <summary>
    /// Chosen by Move in the range 0 to rnd - 1. Values under 3 mean chase the player, and 3 and
    /// above mean walk to posMove. Attack plays an animation only for 0 to 4.
    /// </summary>
    int typeAttack;

    /// <summary>
    /// True while Update is steering the boss. It is cleared on arrival, just before Attack.
    /// </summary>
    public bool _isMove;

    /// <summary>
    /// Set by OutAttack during the pause between attacks. While it is set, Update restarts Move as
    /// soon as the player drifts out of striking range.
    /// </summary>
    public bool _isIdle;

    /// <summary>
    /// Target for the current move. Vector2.zero marks chase mode, meaning follow the player
    /// instead of a fixed point.
    /// </summary>
    Vector2 posMove;

    public Transform Origin;

    public Transform Target;

    /// <summary>
    /// Spawn points for CreatTay, one tay copy per entry.
    /// </summary>
    public Transform[] PosTay;

    public GameObject tay;

    /// <summary>
    /// Maximum health. _hp is the running value, and _hp / hp is the fill passed to the health bar.
    /// </summary>
    public float hp;

    float _hp;

    public MauUIControl _mau;

    /// <summary>
    /// Exclusive upper bound for typeAttack. For example, rnd = 3 allows only the chase attacks 0
    /// to 2, while rnd = 5 allows all five.
    /// </summary>
    public int rnd;

    bool _isdie;

    public OverControl _over;

    void Start()
    {
        Instance = this;
        _ani.Play("move", 0, 0);
        Move();
        _hp = hp;
        _mau.gameObject.SetActive(true);

    }

    void Update()
    {
        // After death the boss stays where it is, and Update starts no further movement or
        // attacks.
        if (_isdie)
        {
            return;
        }
        if (_isIdle)
        {
            // Striking range is the same one the chase uses: within 1 unit horizontally, and
            // within 0.1 vertically of a point 0.15 above the player. Leaving it drops the pending
            // 1.2 second delay from OutAttack and moves at once.
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) > 1 || Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) > 0.1f)
            {

                CancelInvoke("Move");
                Move();
            }
        }

        // Chase mode: the target comes from the player's position every frame, so the boss follows
        // a moving player.
        if (_isMove && posMove == Vector2.zero)
        {
                if (transform.position.x > PlayerControl.Instance.transform.position.x)
                {
                    // Facing left. Translate works in local space, so Vector3.left moves world
                    // left here and world right once the boss is turned 180 degrees in the other
                    // branch.
                    transform.eulerAngles = Vector3.zero;
                    // Horizontal movement stops within 1 unit, while vertical alignment toward the
                    // player's y plus 0.15 carries on independently.
                    if (transform.position.x - PlayerControl.Instance.transform.position.x >= 1)
                    {
                        // Approaching from the right moves at 0.8 units per second, against 1 from
                        // the left.
                        transform.Translate(Vector3.left * Time.smoothDeltaTime * 0.8f);
                    }

                    if (transform.position.y < PlayerControl.Instance.transform.position.y + 0.15f)
                    {

                        if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 0.8f);
                        }
                    }

                    if (transform.position.y > PlayerControl.Instance.transform.position.y + 0.15f)
                    {
                        if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 0.8f);
                        }
                    }

                    // Both tests must pass in the same frame. For example, a boss 0.9 to the right
                    // and 0.05 off the target height attacks, while 0.9 to the right and 0.2 off
                    // keeps moving vertically.
                    if (transform.position.x - PlayerControl.Instance.transform.position.x < 1)
                    {

                        if (Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) <= 0.1f)
                        {

                            _isMove = false;
                            Attack();
                        }

                    }

					// z is kept at y minus 0.4, so depth order follows vertical position.
					transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y-0.4f); 

                }
                else if (transform.position.x <= PlayerControl.Instance.transform.position.x)
                {
                    // Turning 180 degrees about y makes the boss face right, and local left then
                    // points world right.
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    if (transform.position.x - PlayerControl.Instance.transform.position.x <= -1)
                    {
                        transform.Translate(Vector3.left * Time.smoothDeltaTime * 1);
                    }

                    if (transform.position.y < PlayerControl.Instance.transform.position.y + 0.15f)
                    {

						if (PlayerControl.Instance.transform.position.y +0.15f- transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                        }
                    }

                    if (transform.position.y > PlayerControl.Instance.transform.position.y + 0.15f)
                    {
						if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                        }
                    }

                    if (transform.position.x - PlayerControl.Instance.transform.position.x > -1)
                    {

                        if (Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) <= 0.1f)
                        {

                            _isMove = false;
                            Attack();
                        }
                    }
						
                }
        }
        else
        {
            // Point mode follows the same steps toward the fixed posMove, with a 0.1 tolerance on
            // both axes instead of 1 horizontally.
            if (_isMove && posMove != Vector2.zero)
            {
                if (transform.position.x > posMove.x)
                {
                    transform.eulerAngles = Vector3.zero;
                    if (transform.position.x - posMove.x >= 0.1f)
                    {
                        transform.Translate(Vector3.left * Time.smoothDeltaTime * 1);
                    }

                    if (transform.position.y < posMove.y)
                    {
                        if (posMove.y - transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                        }
                    }

                    if (transform.position.y > posMove.y)
                    {
                        if (posMove.y - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                        }
                    }

                    if (transform.position.x - posMove.x < 0.1f)
                    {

                        if (Mathf.Abs(posMove.y - transform.position.y) <= 0.1f)
                        {

                            _isMove = false;
                            Attack();
                        }

                    }
	
				
                }
                else if (transform.position.x <= posMove.x)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    if (transform.position.x - posMove.x <= -0.1f)
                    {
                        transform.Translate(Vector3.left * Time.smoothDeltaTime * 1);
                    }

                    if (transform.position.y < posMove.y)
                    {

                        if (posMove.y - transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                        }
                    }

                    if (transform.position.y > posMove.y)
                    {

                        if (posMove.y - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                        }
                    }

                    if (transform.position.x - posMove.x > -0.1f)
                    {
                        if (Mathf.Abs(posMove.y - transform.position.y) <= 0.1f)
                        {

                            _isMove = false;
                            Attack();
                        }
                    }
					
                }
            }
		    // Runs every frame outside chase mode, including while idle or attacking, so z stays
		    // tied to y.
		    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y-0.4f); 
        }
    }

    void Move()
    {

        _isIdle = false;
        _ani.Play("move", 0, 0);

        // Random.Range with int arguments excludes the upper bound, so this gives 0 to rnd - 1.
        typeAttack = Random.Range(0, rnd);

        _isMove = true;
        if (typeAttack < 3)
        {
            posMove = Vector2.zero;
        }
        else
        {
            // Float ranges: 3 to 4 to the right of the camera and -1 to 1 vertically, then shifted
            // by the camera position. Example: a camera at (10, 2) with draws of 3.5 and -0.4
            // gives posMove (13.5, 1.6).
            posMove = new Vector2(Random.Range(3f, 4f), Random.Range(-1, 1f));
            posMove += new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.y);
        }

    }

    void CheckAttack()
    {

        // Casts 1.5 units from Origin toward Target and hits only colliders on layer 8. The
        // collider found must carry a PlayerControl.
        RaycastHit2D hit = Physics2D.Raycast(Origin.position, Target.position - Origin.position, 1.5f, 1 << 8);

        // The sound plays whether or not the ray hits.
        AudioControl.Instance.OppenSound("da");

        if (hit.collider != null)
        {

            hit.collider.gameObject.GetComponent<PlayerControl>().Hit();
        }

    }

    /// <summary>
    /// Spawns one tay copy at every PosTay point, with no rotation.
    /// </summary>
    void CreatTay()
    {

        for (int i = 0; i < PosTay.Length; i++)
        {

            Instantiate(tay, PosTay[i].position, Quaternion.identity);
        }
    }

    void CheckBua()
    {
	        // A non-zero y angle means the boss faces right, so only a player to its right is hit;
	        // otherwise only a player to its left. No distance is checked, so anywhere on the
	        // facing side counts.
	        if (transform.eulerAngles.y!=0) {
				if (transform.position.x<PlayerControl.Instance.transform.position.x) {
					PlayerControl.Instance.Hit ();
				}
			}else
			 if (transform.position.x>PlayerControl.Instance.transform.position.x) {
				PlayerControl.Instance.Hit ();
			 }
			
	        AudioControl.Instance.OppenSound("bua");

    }

    public void hit(int dame = 1)
    {
        // Damage applies only while health remains. Example: hp 10, _hp 3 and dame 1 leave a bar
        // of 0.2.
        if (_hp > 0)
        {
            _hp -= dame;
            _mau.Change(_hp / hp);
            // Death is marked only when _hp lands exactly on 0, for example 1 - 1.
            if (_hp == 0)
            {
                _isdie = true;
                _ani.Play("hit", 0, 0);
            }
        }
        else
        {
            // Reached by any hit that arrives once _hp is 0 or below.
            Win();
        }

    }

    void Win()
    {

        // init(0) pauses time, shows the first label and shows nect.
        _over.gameObject.SetActive(true);
        _over.init(0);
        // A Unity Ads interstitial is shown only if one is ready.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    void Attack()
    {

        switch (typeAttack)
        {
            case 0:
                _ani.Play("dam", 0, 0);
                break;
            case 1:
                _ani.Play("da", 0, 0);
                break;
            case 2:
                _ani.Play("bua", 0, 0);
                break;
            case 3:
                _ani.Play("tay", 0, 0);
                break;
            case 4:
                _ani.Play("mom", 0, 0);
                break;

        }
    }

    /// <summary>
    /// Idles for 1.2 seconds before the next Move. Update cancels this Invoke if the player leaves
    /// range first, so one pause leads to one Move.
    /// </summary>
    void OutAttack()
    {


        _isIdle = true;
        _ani.Play("idle", 0, 0);
        Invoke("Move", 1.2f);
    }

}
