/*
 * Shows a splash while a car whose root is tagged "Player" is inside this trigger. Entering
 * activates splashobj and leaving deactivates it. While the car stays inside, a copy of splashobj
 * is spawned below it whenever the car is more than 2 units from the last spawn, and each copy is
 * destroyed after 2 seconds. Start also fetches the race's player car one second in.
 */
using UnityEngine;
namespace  RGSK
{
    public class triggers : MonoBehaviour
    {
        public ParticleSystem splasheffect;
        public GameObject player;
        public GameObject splashobj,skid;
        float dist;
        Vector3 lastpos,currentpos;

        // Start is called before the first frame update
        void Start()
        {
            // Invoke delays the read of RaceManager.instance.playerCar by one second, so it
            // happens after the first frames have run.
            Invoke("Check", 1);
        }
        void Check()
        {
            player = RaceManager.instance.playerCar;
        }
        // Update is called once per frame
        void Update()
        {
            
        }

        private void OnTriggerEnter(Collider col)
        {
            // Checking the root's tag lets a hit on any child collider of the car count.
            if (col.gameObject.transform.root.tag== "Player")
            {
                splashobj.SetActive(true);
            }
        }

        private void OnTriggerExit(Collider col)
        {
            if (col.gameObject.transform.root.tag == "Player")
            {
                splashobj.SetActive(false);
            }
        }
        private void OnTriggerStay(Collider col)
        {
            if (col.gameObject.transform.root.tag== "Player")
            {
                   // lastpos starts at Vector3.zero and then holds the last splash position, 1.5
                   // below the car. For example, a car first staying at (10,0,0) gives dist 10, a
                   // splash at (10,-1.5,0), and that point becomes lastpos.
                   currentpos = col.transform.position;
                   dist = Vector3.Distance(lastpos, currentpos);
                if (dist > 2)
                {
                    // The copy is cloned from splashobj in its current state, which OnTriggerEnter
                    // has already set active.
                    GameObject splash = Instantiate(splashobj, new Vector3(col.transform.position.x, col.transform.position.y - 1.5f, col.transform.position.z), Quaternion.identity);
                    lastpos = splash.transform.position;
                    Destroy(splash, 2);
                }
                
                
                
            }
        }
    }
}
