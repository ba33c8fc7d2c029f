/*
 * Builds the endless background. When the Render child of the newest tile becomes visible, it
 * spawns the next tile yDer units below and tracks that one instead.
 */
using UnityEngine;

public class RendererExtensions : MonoBehaviour
{
    public GameObject BackGround;
    public GameObject First;
    public Transform Render;

    /// <summary>
    /// Grows by 0.1 per spawned tile until it reaches 2. RespawnObstacle reads it as its obstacle
    /// count.
    /// </summary>
    public float App_rate=0f;


    public float yDer = 20.8f;

    public static RendererExtensions main { get; private set; }

    private void Awake()
    {
        main = this;
    }

    void Start()
    {
        Render = First.transform.Find("Render");
    }

    void Update()
    {
        if (Render.GetComponent<Renderer>().isVisible)
        {
            GameObject t = Instantiate(BackGround, new Vector3(First.transform.position.x, First.transform.position.y - yDer, 0), Quaternion.identity);
            t.name = t.name.Replace("(Clone)", string.Empty);
            First = t;
            Render = First.transform.Find("Render");
            if(App_rate<2)
            App_rate += 0.1f;
        }
    }
}
