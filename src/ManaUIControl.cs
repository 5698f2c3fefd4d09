using UnityEngine;

public class ManaUIControl : MonoBehaviour
{

    public UISprite Mau;

    void Start()
    {

        Mau.fillAmount = 1;

    }

    public void Change(float x)
    {
        Mau.fillAmount = x;
        // The fill set above is then overwritten by a 10-second tween from 0 to 1 that also
        // refills the player's mana. An earlier refill still running is cancelled first.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, ChangMana, 0, 1, 10);
    }

    void ChangMana(float a)
    {
        PlayerControl.Instance.manal = a;
        Mau.fillAmount = a;
    }



}
