using UnityEngine;

public class Virus : MonoBehaviour
{
    /*
     * This variable is used to store the material of the virus
     */
    public Material virus;
    
    /*
     * This variable is used to control the speed of the people with the virus
     * It is a factor that decreases the speed of the people with the virus every frame
     */
    private float slowFactor = 0.995f;
    /*
     * This variable is used to control the lifetime of the virus
     * It decreases over time and when it reaches 0, the person with the virus dies
     */
    private float lifeTime = 5f;
    
    /*
     * This variable is used to check if the person with the virus is dead
     */
    private bool dead;
    /*
    * This method is called when the collider/rigidbody has made contact with another rigidbody/collider
    * It is used to infect other people with the virus
    */
    void OnCollisionEnter(Collision collision)
    {
        // Skipping guys that already carry Virus keeps HealthyChange to once per guy. Dead
        // carriers never infect.
        if (collision.transform.tag == "Guy" && !collision.transform.GetComponent<Virus>() && !dead)
        {
            collision.gameObject.AddComponent<Virus>();
            collision.transform.GetComponent<Virus>().virus = virus;
            collision.transform.GetComponent<MeshRenderer>().material = virus;
            
            // Relies on guys being children of the Spawner, as Instantiate makes them.
            transform.parent.GetComponent<Spawner>().HealthyChange();
        }
    }
    /*
    * This method is called once per frame
    * It is used to decrease the lifetime of the virus and check if the person with the virus is dead
    * If the person with the virus is dead, it changes the material to the dead material, stops the movement and sets it to kinematic
    * It also decreases the speed of the people with the virus over time
    */
    void Update()
    {
        lifeTime -= Time.deltaTime;
        // The dead flag limits Dead() to one call per carrier.
        if(lifeTime <= 0 && !dead)
        {
            GetComponent<MeshRenderer>().material = GetComponent<Guy>().dead;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().isKinematic = true;
            transform.parent.GetComponent<Spawner>().Dead();
            dead = true;
            
        }
        else
        {
            // Applied per frame, so the decay depends on frame rate. At 60 fps, 0.995^60 leaves
            // about 0.74 of the speed each second.
            GetComponent<Rigidbody>().velocity *= slowFactor;
            Debug.Log(GetComponent<Rigidbody>().velocity);
        }
    }
}
