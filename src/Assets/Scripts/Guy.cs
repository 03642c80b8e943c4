using UnityEngine;

public class Guy : MonoBehaviour
{
    /*
     * This variable is used to store the maximum speed that the guy can have
     */
    public float maxSpeed = 40;
    /*
     * This variable is used to store the minimum speed that the guy can have
     */
    public float minSpeed = 10;
    /*
     * This variable is used to store the dead material that will be assigned to the guy when he dies
     */
    public Material dead;
    /*
     * This method is called before the first frame update
     * It is used to set the initial velocity of the guy
     * It also sets the height of the guy to the ground
     */
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so each component is in [-5, 4]. Speed
        // scales with direction length, so (4, 0, -5) * 40 gives about 256.
        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5, 5), 0, Random.Range(-5, 5)) * Random.Range(minSpeed, maxSpeed);
        // Same height as the Spawner spawn position.
        transform.position = new Vector3(transform.position.x, 0.48f, transform.position.z);
    }
}
