/*
 * Holds the current wave's enemies and the mission counters shared with Map1Control, and decides
 * what follows once all enemies are gone. It also pauses the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public static GameManager Instance;

	public List<GameObject> ListEnemy;

	public int mission;

	public int _isFinish;

    public Map1Control map;

    public BossControl bioss;

    public Boss2Control noss;
   
    public GameObject PausePanel;

    void Start()
    {
        Instance = this;
        ListEnemy = new List<GameObject>();
    }

    /// <summary>
    /// _isFinish 1 means only the first half of a wave is out, so the second half spawns. While
    /// missions remain the player is released; after the third, bioss appears, or noss if bioss is
    /// unset.
    /// </summary>
    public void CheckMission()
    {

        if (ListEnemy.Count <= 0)
        {

            if (_isFinish == 1)//da tao le phut tiep theo
            {

                map.CreateEnemy();

            }
            else if (mission < 3)//het hiem vu
            {

                PlayerControl.Instance._isMission = false;

            }
            else if (bioss != null)//het level
            {
                bioss.gameObject.SetActive(true);
            }
            else
            {
                noss.gameObject.SetActive(true);
            }
        }

    }

    public void PauseButton()
    {
        PausePanel.SetActive(true);
        Time.timeScale = 0;
        AudioControl.Instance.OppenSound("bt");
    }
}
