/*
 * Holds a UISprite fill bar that starts full and is set by Change.
 */
using UnityEngine;

public class MauUIControl : MonoBehaviour
{
    public UISprite Mau;

    void Start()
    {

        Mau.fillAmount = 1;
    }

    public void Change(float x)
    {
        Mau.fillAmount = x;
    }



}
