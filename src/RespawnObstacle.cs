/*
 * Places obstacles at randomly chosen spawn points when this object starts, using the difficulty
 * value from RendererExtensions. Each placed obstacle is registered with Objects so that boosts
 * and invulnerability can make it passable.
 */
using System.Collections.Generic;
using UnityEngine;

public class RespawnObstacle : MonoBehaviour
{
    public GameObject[] Obstacle;
    public List<Transform> point;
    public float App_rate;

    Objects objs;

    private bool is_good;

    void Start()
    {
        objs = Objects.main;
        App_rate = RendererExtensions.main.App_rate;
        // Because the loop runs while i < App_rate, a rate of 0.3 places one obstacle and 1.1
        // places two.
        for (int i = 0; i < App_rate; i++)
        {
            int rand_obs = Random.Range(0, Obstacle.Length);
            float rand_size = Random.Range(1f, 3f);
            int rand_pos = Random.Range(0, point.Count);
            setObstacle(rand_obs, rand_size, rand_pos);
        }
        
    }

    /// <summary>
    /// Behaviour depends on the prefab's name. Obstacle 2 and Saw get a random rotation, spin
    /// reversed on points named "Left", and a scale (2 to 4 for Obstacle 2). Obstacle3 is angled
    /// -105 degrees on "Left" points, and its child of the same name is registered. Obstacle4 is
    /// placed at a random x between -0.7 and 0.7.
    /// </summary>
    private void setObstacle(int obj, float size, int pos)
    {
        if(Obstacle[obj].name == "Obstacle 2" || Obstacle[obj].name == "Saw")
        {
            int direction = 1;
            if(point[pos].name== "Left")
            {
                direction = -1;
            }

            GameObject c = Instantiate(Obstacle[obj],
                                 point[pos].position,
                                 Quaternion.Euler(0,0,Random.Range(0f,360f)));
            c.name = c.name.Replace("(Clone)", string.Empty);
            objs.Obstacle.Add(c);
            c.GetComponent<Saw>().speed *= direction;

            if(Obstacle[obj].name == "Obstacle 2")
            {
                size = Random.Range(2f, 4f);
            }

            c.transform.localScale= new Vector3(size, size, size);
            
        }
        if (Obstacle[obj].name == "obstacle3")
        {
            int angle = 0;
            if (point[pos].name == "Left")
            {
                angle = -105;
            }

            GameObject c = Instantiate(Obstacle[obj],
                                 point[pos].position,
                                 Quaternion.Euler(0, 0, angle));
            c.name = c.name.Replace("(Clone)", string.Empty);

            objs.Obstacle.Add(c.transform.Find("obstacle3").gameObject);
        }

        if (Obstacle[obj].name == "obstacle4")
        {
            float x = Random.Range(-0.7f, 0.7f);
            Debug.Log(x);
            Vector2 spawnPos = new Vector2(x,point[pos].position.y);
            GameObject c = Instantiate(Obstacle[obj],
                                 spawnPos,
                                 Quaternion.identity);
            c.name = c.name.Replace("(Clone)", string.Empty);
            objs.Obstacle.Add(c);
        }

        // The used point is removed so no two obstacles share a point.
        point.RemoveAt(pos);
    }
}
