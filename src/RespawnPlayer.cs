/*
 * Spawns the selected player skin at this object's position in Awake; an unset "idPlayer" gives
 * skin 0.
 */
using UnityEngine;

public class RespawnPlayer : MonoBehaviour
    {
        public GameObject[] Players;
        public int player;
        public Transform pos;


    void Awake()
        {
            player = PlayerPrefs.GetInt("idPlayer");
            pos = transform;
            Instantiate(Players[player], pos.position, Quaternion.identity);
        }
    }
