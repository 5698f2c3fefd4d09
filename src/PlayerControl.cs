using UnityEngine;

/// <summary>
/// The player's health and state. _isMission holds the player while a wave is on; manal is the
/// mana that ManaUIControl refills.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;

    public bool _isMission;

    public float manal;

    public float hp;

    float _hp;

    public MauUIControl _mau;

    public OverControl _over;

    void Start()
    {
        Instance = this;
        // _hp is the live health and hp is the maximum, as on the boss.
        _hp = hp;
    }

    /// <summary>
    /// Each hit takes one health. The hit that empties it opens the losing view of the end panel.
    /// </summary>
    public void Hit()
    {
        if (_hp > 0)
        {
            _hp -= 1;
            _mau.Change(_hp / hp);
            if (_hp == 0)
            {
                _over.gameObject.SetActive(true);
                _over.init(1);
            }
        }
    }
}
