using UnityEngine;
public class Collision : MonoBehaviour {
    Player pl;
    HingeJoint2D hj;
    bool brake;
    int f;
	// Use this for initialization
	void Start () {
        pl = FindObjectOfType<Player>();

    }

    void Awake () {
        hj = GetComponent<HingeJoint2D>();
    }

    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle"&&!brake)
        {
            pl._health -= Time.deltaTime * coll.gameObject.GetComponent<Obstacle>().damage;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Obstacle" && pl.Blood&&!brake)
        {
            checkCollision(coll);
                foreach (var contact in coll.contacts)
                {
                    
                    if (f < 1)
                    {
                        Vector2 point = contact.point;
                        GameObject gm = Instantiate(pl.BloodSpawn, new Vector3(point.x, point.y, 0), Quaternion.identity);
                        gm.transform.parent = transform;
                        f++;
                    }
                }
		        
        
                
			
			f = 0;
        }
       
      

    }

    void Update()
    {
        if (hj==null&&!brake)
        {

            SoundManager.main.getCrunch();
            transform.SetParent(null);
            brake = true;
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
