using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour
{
    /*
     * This variable is used to store the game object that will be spawned
     */
    public GameObject guy;
    
    /*
     * This variable is used to store the number of people that will be spawned
     */
    [Header("Spawning")]
    public int startingPeople = 10;
    /*
     * This variable is used to store the number of people that will be spawned with the virus
     */
    public int startingWithVirus = 1;
    /*
     * This variable is used to store the virus material that will be assigned to the infected people
     */
    public Material virusMaterial;

    /*
     * This variable is used to store the radius of the map
     */
    [Header("Map")]
    public int promienMapy = 47;
    
    /*
     * This variable is used to store the text that will be displayed on the UI
     */
    [Header("UI")]
    public Text healthyText;
    public Text illText;
    public Text deadText;
    
    /*
     * This variable is used to store the number of healthy people
     */
    private int healthy;
    /*
     * This variable is used to store the number of people with the virus
     */
    private int withVirus;
    /*
     * This variable is used to store the number of dead people
     */
    private int dead;
    /*
    * This method is used to control the number of healthy people
    * It is called when a healthy person becomes infected
    * It reduces the number of healthy people and increases the number of people with the virus
    */
    public void HealthyChange()
    {
        // Runs once per new infection. withVirus counts everyone ever infected, including the
        // dead.
        healthy --;
        withVirus ++;
        healthyText.text = "Healthy: " + healthy;
        illText.text = "Sick: " + withVirus;
        // With nobody healthy left, every guy is stopped.
        if(healthy == 0)
        {
            Guy[] guys = GetComponentsInChildren<Guy>();
            foreach (Guy guy in guys)
            {
                guy.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
    /*
    * This method is used to control the number of dead people
    * It is called when a person with the virus dies
    * It increases the number of dead people
    * If all the people with the virus are dead, it stops the velocity of all the people
    */
    public void Dead()
    {
        dead ++;
        deadText.text = "Dead: " + dead;
        // Since withVirus counts every infection, equality means every infected guy has died. All
        // guys are then stopped, healthy ones included.
        if(dead == withVirus)
        {
            Guy[] guys = GetComponentsInChildren<Guy>();
            foreach (Guy guy in guys)
            {
                guy.transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
    /*
    * This method is called before the first frame update
    * It initializes the variables and the UI
    * It also spawns the people and assigns the virus to the infected ones
    */
    void Start()
    {
        // Requires startingWithVirus <= startingPeople, or healthy starts negative.
        healthy = startingPeople - startingWithVirus;
        withVirus = startingWithVirus;
        healthyText.text = "Healthy: " + healthy;
        illText.text = "Sick: " + withVirus;
        deadText.text = "Dead: " + dead;
        
        for(int i = 0; i < startingPeople; i ++)
        {
            // Integer Random.Range excludes the max, so x and z fall in [-47, 46] with the default
            // radius.
            Vector3 spawnPos = new Vector3(Random.Range(-promienMapy, promienMapy), 0.48f, Random.Range(-promienMapy, promienMapy));
            Instantiate(guy, spawnPos, Quaternion.identity, transform);
        }
        // Collected after spawning so the array holds the new instances.
        Guy[] guys = GetComponentsInChildren<Guy>();
        // Partial shuffle. Each pick comes from the first Length - i slots, and the chosen slot is
        // refilled from the last unused one, so no guy is infected twice. With 10 guys, i=0 picks
        // from 0..9 and refills from 9, then i=1 picks from 0..8.
        for (int i = 0; i < startingWithVirus; i++)
        {
            int index = Random.Range(0, guys.Length - i);
            guys[index].gameObject.AddComponent<Virus>();
            // Virus spreads this material to the guys it infects, so it must be set here.
            guys[index].transform.GetComponent<Virus>().virus = virusMaterial;
            guys[index].transform.GetComponent<MeshRenderer>().material = virusMaterial;
            guys[index] = guys[guys.Length - 1 - i];
        }
    }
}
