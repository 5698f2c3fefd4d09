/*
 * Spawns enemy waves as the camera scrolls. Each of three missions has a threshold in PosMission
 * and a position set, Pos1, Pos2 or Pos3, split into two halves. Crossing the threshold spawns the
 * first half and sets the player's _isMission. When that half is cleared, GameManager.CheckMission
 * calls CreateEnemy again for the second half. The mission counter and _isFinish live in
 * GameManager and are advanced here.
 */
using UnityEngine;

public class Map1Control : MonoBehaviour
{

    public Vector2[] Pos1;

    public Vector2[] Pos2;

    public Vector2[] Pos3;

    public float[] PosMission;

    public GameObject Enemy;

    void Update()
    {
        if (GameManager.Instance.mission < PosMission.Length)
        {
            // Fires once per mission. CreateEnemy sets _isFinish to 1 straight away, and mission
            // advances only after the second half, so the next threshold is checked only then.
            if (Camera.main.transform.position.x > PosMission[GameManager.Instance.mission] && GameManager.Instance._isFinish == 0)
            {

                CreateEnemy();
                PlayerControl.Instance._isMission = true;
            }
        }

    }

    /// <summary>
    /// Positions are offsets from the camera's x at world y 0, taken at call time. Integer division
    /// splits the halves: 5 entries give indices 0 and 1, then 2 to 4. For mission 3 or above
    /// nothing spawns.
    /// </summary>
    public void CreateEnemy()
    {

        if (GameManager.Instance.mission == 0)
        {
            if (GameManager.Instance._isFinish == 0)
            {
                GameManager.Instance._isFinish++;
                for (int i = 0; i < Pos1.Length / 2; i++)
                {

                    GameObject temp = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos1[i], Quaternion.identity);

                    GameManager.Instance.ListEnemy.Add(temp);

                }
            }
            else
            {
                GameManager.Instance._isFinish = 0;
                for (int i = Pos1.Length / 2; i < Pos1.Length; i++)
                {

                    GameObject temp = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos1[i], Quaternion.identity);

                    GameManager.Instance.ListEnemy.Add(temp);

                }
                // Once the second half is out, _isFinish is back to 0 and the next mission's
                // threshold becomes active.
                GameManager.Instance.mission+=1;
            }
        }
        else if (GameManager.Instance.mission == 1)
        {
            if (GameManager.Instance._isFinish == 0)
            {
                GameManager.Instance._isFinish++;
                for (int i = 0; i < Pos2.Length / 2; i++)
                {

                    GameObject temp = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos2[i], Quaternion.identity);

                    GameManager.Instance.ListEnemy.Add(temp);

                }
            }
            else
            {
                GameManager.Instance._isFinish = 0;
                for (int i = Pos2.Length / 2; i < Pos2.Length; i++)
                {

                    GameObject temp = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos2[i], Quaternion.identity);

                    GameManager.Instance.ListEnemy.Add(temp);

                }
                GameManager.Instance.mission += 1;
            }
        }
        else if (GameManager.Instance.mission == 2)
        {
            if (GameManager.Instance._isFinish == 0)
            {
                GameManager.Instance._isFinish++;
                for (int i = 0; i < Pos3.Length / 2; i++)
                {

                    GameObject temp = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos3[i], Quaternion.identity);

                    GameManager.Instance.ListEnemy.Add(temp);

                }
            }
            else
            {
                GameManager.Instance._isFinish = 0;
                for (int i = Pos3.Length / 2; i < Pos3.Length; i++)
                {

                    GameObject temp = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos3[i], Quaternion.identity);

                    GameManager.Instance.ListEnemy.Add(temp);

                }
                GameManager.Instance.mission += 1;
            }
        }

    }

}
