using System;
using System.Linq;
using UnityEngine;
using Xunit;

/*
 * The stand-in's scene is static
 */
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Set by Load in Play or a test; Texts reads its labels, so a test loads before calling it
    /// </summary>
    private Spawner spawner;

    /*
     * The example's scene on a map too wide to touch by chance; once all have started, all stand 10 apart, carrier first
     */
    private Guy[] Play(int people)
    {
        spawner = Program.Load(people.ToString(), "1");
        spawner.promienMapy = 1000;
        // Guys made during the first frame aren't in that frame's behaviour list, so their Start
        // only runs in the second
        Frames(2);
        // A missing Virus gives null, which the implicit bool turns false, so the carrier sorts to
        // index 0
        Guy[] guys = spawner.GetComponentsInChildren<Guy>().OrderBy(guy => guy.GetComponent<Virus>() ? 0 : 1).ToArray();
        for (int i = 0; i < guys.Length; i++)
        {
            guys[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
            guys[i].transform.position = new Vector3(10 * i, 0.48f, 0);
        }
        return guys;
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.Step(0.02f);
        }
    }

    /*
     * Puts other beside guy for one frame, then back
     */
    private static void Touch(Guy guy, Guy other)
    {
        Vector3 home = other.transform.position;
        // A 0.5 gap is 0.25 squared, under 1, so the pair starts touching and both get
        // OnCollisionEnter; moving back next frame ends the contact, letting a later Touch fire
        // again
        other.transform.position = guy.transform.position + new Vector3(0.5f, 0, 0);
        Frames(1);
        other.transform.position = home;
        Frames(1);
    }

    private string Texts() => spawner.healthyText.text + " " + spawner.illText.text + " " + spawner.deadText.text;

    [Fact]
    public void SpawnerMakesTheCrowdWithACarrier()
    {
        spawner = Program.Load("30", "1");
        spawner.promienMapy = 1000;
        Frames(1);
        Guy[] guys = spawner.GetComponentsInChildren<Guy>();
        Assert.Equal(30, guys.Length);
        Assert.All(guys, guy => Assert.True(Math.Abs(guy.transform.position.z) <= 1000 && guy.transform.position.y == 0.48f));
        Guy carrier = Assert.Single(guys, guy => guy.GetComponent<Virus>());
        Assert.Equal(spawner.virusMaterial, carrier.GetComponent<MeshRenderer>().material);
        Assert.Equal("Healthy: 29 Sick: 1 Dead: 0", Texts());
        Frames(1);
        Assert.Contains(guys, guy => guy.GetComponent<Rigidbody>().velocity.x != 0);
        Program.Load("9", "9");
        Frames(1);
        // With every guy starting ill, each must still hold exactly one Virus
        Assert.All(Scene.All<Guy>(), guy => Assert.Single(guy.GetComponentsInChildren<Virus>()));
    }

    [Fact]
    public void CarrierInfectsWhomItTouchesAndAllStopWhenNobodyIsHealthy()
    {
        Guy[] guys = Play(3);
        Rigidbody carrier = guys[0].GetComponent<Rigidbody>();
        carrier.velocity = new Vector3(1, 0, 0);
        Touch(guys[0], guys[1]);
        Assert.Equal(spawner.virusMaterial, guys[1].GetComponent<Virus>().virus);
        Assert.Equal(spawner.virusMaterial, guys[1].GetComponent<MeshRenderer>().material);
        Assert.Equal("Healthy: 1 Sick: 2 Dead: 0", Texts());
        Assert.NotEqual(0, carrier.velocity.x);
        Touch(guys[0], guys[2]);
        Assert.Equal("Healthy: 0 Sick: 3 Dead: 0", Texts());
        Assert.Equal(Vector3.zero, carrier.velocity);
    }

    [Fact]
    public void NoInfectionOfAnotherTagOfTheSickOrByTheDead()
    {
        Guy[] guys = Play(4);
        guys[1].gameObject.tag = "Untagged";
        Touch(guys[0], guys[1]);
        Touch(guys[0], guys[2]);
        // The second touch of the same pair must not add another Virus
        Touch(guys[0], guys[2]);
        Assert.Single(guys[2].GetComponentsInChildren<Virus>());
        Frames(260);
        Touch(guys[0], guys[3]);
        Assert.Null(guys[1].GetComponent<Virus>());
        Assert.Null(guys[3].GetComponent<Virus>());
        // Four guys give these counts because the sick count keeps the dead: guys 1 and 3 stay
        // healthy while guys 0 and 2 are both sick and dead
        Assert.Equal("Healthy: 2 Sick: 2 Dead: 2", Texts());
    }

    [Fact]
    public void CarriersSlowAndDieAndAllStopWhenEverySickGuyIsDead()
    {
        Guy[] guys = Play(3);
        Rigidbody carrier = guys[0].GetComponent<Rigidbody>(), healthy = guys[2].GetComponent<Rigidbody>();
        carrier.velocity = healthy.velocity = new Vector3(0, 0, 10);
        Frames(1);
        Assert.Equal(9.95f, carrier.velocity.z, 3);
        Touch(guys[0], guys[1]);
        // Frames 2 + 1 + 2 + 240 = 245 still leave the carrier alive, and 7 more kill it, so its
        // death is expected after 246 to 252 frames
        Frames(240);
        Assert.Equal("Healthy: 1 Sick: 2 Dead: 0", Texts());
        Frames(7);
        Assert.Equal(guys[0].dead, guys[0].GetComponent<MeshRenderer>().material);
        Assert.True(carrier.isKinematic);
        Assert.Equal(Vector3.zero, carrier.velocity);
        Assert.Equal(10, healthy.velocity.z);
        Frames(6);
        Assert.Equal("Healthy: 1 Sick: 2 Dead: 2", Texts());
        Assert.Equal(Vector3.zero, healthy.velocity);
    }

    [Fact]
    public void CameraLocksTheCursorTurnsAndFlies()
    {
        Program.Load();
        Transform camera = Camera.main.transform;
        Program.SetInput("9 0 W");
        Frames(1);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(20, camera.position.x, 3);
        Program.SetInput("0 -3 Space S");
        Frames(1);
        // The expected angles fit ten degrees per unit of mouse input: mouse X 9 gives yaw 90 and
        // mouse Y −3 gives pitch 30
        Assert.Equal(new Vector3(30, 90, 0), camera.rotation.eulerAngles);
        Assert.Equal(2.68, camera.position.x, 2);
        Assert.Equal(20, camera.position.y, 3);
        Program.SetInput("");
        Frames(1);
        Program.SetInput("-10 -100 LeftShift");
        Frames(1);
        // Continuing that: yaw 90 − 100 = −10 is expected as 350, and pitch 30 + 1000 as 80
        Assert.Equal(new Vector3(80, 350, 0), camera.rotation.eulerAngles);
        Assert.Equal(0, camera.position.y, 3);
    }
}
