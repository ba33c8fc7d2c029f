/*
 * Handles one jointed body part touching obstacles. While the part is attached, staying in contact
 * drains the player's health. The first contact of a collision plays a sound chosen by the
 * obstacle's name and spawns one blood emitter, when the player has blood turned on. When the
 * hinge joint disappears, the part plays a crunch, detaches from its parent and is marked broken.
 * From then on it causes no more damage or blood.
 */
using UnityEngine;
public class Collision : MonoBehaviour {
    Player pl;
    HingeJoint2D hj;
    bool broken;
    int bloodCount;
	// Use this for initialization
	void Start () {
        pl = FindObjectOfType<Player>();

    }

    void Awake () {
        hj = GetComponent<HingeJoint2D>();
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle"&&!broken)
        {
            // The damage field is a rate per second. It is multiplied by the frame time so that
            // health drops smoothly while the contact lasts.
            pl._health -= Time.deltaTime * coll.gameObject.GetComponent<Obstacle>().damage;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle" && pl.Blood&&!broken)
        {
            checkCollision(coll);
                foreach (var contact in coll.contacts)
                {
                    
                    // bloodCount lets only one emitter spawn per collision, at the first contact
                    // point. It is reset below so that the next collision can spawn one again.
                    if (bloodCount < 1)
                    {
                        Vector2 point = contact.point;
                        GameObject spawner = Instantiate(pl.BloodSpawn, new Vector3(point.x, point.y, 0), Quaternion.identity);
                        // The emitter is parented to the part, so it moves with the part and is
                        // destroyed with it.
                        spawner.transform.parent = transform;
                        bloodCount++;
                    }
                }
		        
        
                
			
			bloodCount = 0;
        }
       
      

    }

    void Update()
    {
        // hj is cached in Awake. Unity's null check turns true once the joint component is
        // destroyed, and broken makes sure this branch runs only once.
        if (hj==null&&!broken)
        {

            SoundManager.main.getCrunch();
            transform.SetParent(null);
            broken = true;
        }
    }

    public void checkCollision(Collision2D coll)
    { switch(coll.transform.name)
        {
            case "Obstacle 2":
              
 
         
                
                SoundManager.main.getCrunch();
            
                
                break;
            case "obstacle3":
               
                SoundManager.main.getSpittle();
                break;
            case "Saw":

             
                SoundManager.main.getSaw();
                break;
                case "obstacle4":

              

                SoundManager.main.getSpittle();
                break;
        }
    
    }
}
