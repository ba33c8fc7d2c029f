/*
 * Spawns a blood object at this position every half second, keeping z at 0. After four seconds it
 * destroys itself.
 */
using UnityEngine;

public class BloodSpawn : MonoBehaviour {
    public GameObject blood;
    float timer;
    float timerSpawn=0.5f;
    bool first=true;
	
	// Update is called once per frame
	void Update () {
        if (timer < 4)
        {
            timer += Time.deltaTime;
            timerSpawn += Time.deltaTime;
            // timerSpawn starts at 0.5, so the first frame spawns at once. After that the spawns
            // come at least 0.5 seconds apart.
            if (timerSpawn >= 0.5f)
            {
                spawn();
                timerSpawn = 0;

            }
           
        }

        else
        {
            Destroy(this.gameObject);
        }
	}

    void spawn()
    {
      Instantiate(blood, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
        
    }
}
