/*
 * Plays levels and fakes physics contacts with Scenes.Contact and Scenes.Hold to check level
 * props. These are the plane's brief, landing and crash, the bike level's tween, camera-pose and
 * completion triggers, timed bombs and spawned props, and the helicopter landing pad. Each test
 * reads the GameManagerScript's Vehicle, UIController panels, Animator states, Time.timeScale and
 * PlayerPrefs after advancing time with Engine.Run.
 */
using UnityEngine;
using Xunit;

public class PropsTests
{
    /// <summary>
    /// Expression-bodied, so it follows whichever scene the latest Game.Play loaded.
    /// </summary>
    static UIController UI => Game.Find<UIController>();

    [Fact]
    public void PlaneBriefsOnceLandsOnTheRunwayAndFailsOnTheWrongOneOrAHardImpact()
    {
        GameManagerScript gm = Game.Play("2");
        PlaneCollisions plane = gm.Vehicle.GetComponent<PlaneCollisions>();
        // Entering BriefPoint pauses time at timeScale 0 and shows the mid brief and runway radar,
        // while the false radar stays hidden.
        Scenes.Contact("OnTriggerEnter", plane.gameObject, GameObject.Find("BriefPoint"));
        Assert.Equal((true, false, true, 0f), (plane.MidBriefPanel.activeSelf, plane.FalseRadarpoint.activeSelf, plane.RunwayRadarObject.activeSelf, Time.timeScale));
        UI.BriefEndOk();
        // Touching BriefPoint a second time, after BriefEndOk, leaves the panel hidden and time
        // running, so the brief appears only once.
        Scenes.Contact("OnTriggerEnter", plane.gameObject, GameObject.Find("BriefPoint"));
        Assert.Equal((false, 1f), (plane.MidBriefPanel.activeSelf, Time.timeScale));
        GameObject runway = GameObject.Find("Runway");
        // Holding on the runway for 6.7 s counts as a landing: the runway is switched off, the
        // complete panel follows 2 s later, and finishing level 2 unlocks level 3.
        Scenes.Hold(plane.gameObject, runway, 6.7f);
        Assert.False(runway.activeSelf);
        Engine.Run(2);
        Assert.True(UI.LevelCompleteP.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));

        gm = Game.Play("2");
        // Touching FalseRunway fails at once through LFailWrong, and LevelFailedP appears 2 s
        // later.
        Scenes.Hold(gm.Vehicle, GameObject.Find("FalseRunway"), 0.02f);
        Assert.True(gm.Vehicle.GetComponent<PlaneCollisions>().LFailWrong.activeSelf);
        Engine.Run(2);
        Assert.True(UI.LevelFailedP.activeSelf);

        gm = Game.Play("2");
        plane = gm.Vehicle.GetComponent<PlaneCollisions>();
        // A forward velocity of 20 on z, given one physics step to take effect, makes the next
        // contacts count as impacts at speed.
        gm.Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Engine.Run(0.02f);
        // A collider tagged Bullet is ignored, whereas the untagged hill explodes the plane,
        // clears the camera target and plays explosionSound.
        Scenes.Contact("OnCollisionEnter", plane.gameObject, new GameObject("Bullet") { tag = "Bullet" });
        Assert.False(plane.explosionParticle.activeSelf);
        Scenes.Contact("OnCollisionEnter", plane.gameObject, new GameObject("Hill"));
        Assert.True(plane.explosionParticle.activeSelf);
        Assert.Null(plane.MCamera.GetComponent<UnityStandardAssets.Cameras.AutoCam>().m_Target);
        Assert.Same(plane.explosionSound, plane.GetComponent<AudioSource>().clip);
        Assert.True(plane.GetComponent<AudioSource>().isPlaying);
        Engine.Run(2.1f);
        Assert.True(UI.LevelFailedP.activeSelf);
    }

    [Fact]
    public void SceneTriggersStartTheTweenPlayTheCameraPoseAndCompleteOnTheBike()
    {
        Game.Reset();
        // Selects the vehicle at index 1 before level 1 loads.
        GameManagerScript.CurrentCar_active = 1;
        Scenes.Load("1");
        UI.HintOk();
        GameManagerScript gm = Game.Find<GameManagerScript>();
        TweenPosition tween = GameObject.Find("Bridge").GetComponent<TweenPosition>();
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, GameObject.Find("TweenTrigger"));
        Engine.Run(1);
        // After one second the Bridge tween has moved it to about y = 5, checked to one decimal
        // place.
        Assert.Equal(5, tween.transform.position.y, 1);
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, GameObject.Find("CameraPoseTrigger"));
        Assert.True(gm.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Sidepose"));

        // Three successful stunts, then entering the enabled target2, play the Complete state; the
        // complete panel shows about 2 s later.
        for (int i = 0; i < 3; i++)
            gm.StuntSuccessful();
        GameObject complete = gm.Vehicle.GetComponent<VehicleCollision>().target2;
        complete.SetActive(true);
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, complete);
        Assert.True(gm.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Complete"));
        Engine.Run(2.02f);
        Assert.True(UI.LevelCompleteP.activeSelf);
    }

    [Fact]
    public void TimedPropsExplodeSpawnInRangeAttackTheTruckAndRotate()
    {
        GameManagerScript gm = Game.Play("1");
        bombexplosionscript bomb = Game.Find<bombexplosionscript>();
        // No Flash clone exists at 2.1 s with the vehicle at its start, but one appears within 2 s
        // of moving it to z = 200.
        Engine.Run(2.1f);
        Assert.Null(GameObject.Find("Flash(Clone)"));
        gm.Vehicle.transform.position = new Vector3(0, 0, 200);
        Engine.Run(2);
        Assert.NotNull(GameObject.Find("Flash(Clone)"));

        // At about 9.8 s in total the bomb target is still shown and planetRotate has turned about
        // 19.6 degrees; 0.2 s later the target hides and the explosion shows.
        Engine.Run(5.7f);
        Assert.True(bomb.Target.activeSelf);
        Assert.Equal(19.6, Game.Find<planetRotate>().transform.eulerAngles.y, 1);
        Engine.Run(0.2f);
        Assert.Equal((false, true), (bomb.Target.activeSelf, bomb.ExpParticle.activeSelf));
        GameObject fire = GameObject.Find("BonFire(Clone)");
        // The BonFire clone sits at z = 45 with its up axis along -z.
        Assert.Equal(45, fire.transform.position.z, 3);
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 0, -1), fire.transform.up), 3);
        // The truck's yaw stays within 60 degrees of zero on either side, which wraps past 360 to
        // 300.
        float yaw = GameObject.Find("BigRig").transform.eulerAngles.y;
        Assert.True(yaw <= 60 || yaw >= 300);
    }

    [Fact]
    public void HelicopterStopsOnTheFirstLandingThenFliesOnAndHidesOnTheNext()
    {
        GameManagerScript gm = Game.Play("1");
        transmove heli = Game.Find<transmove>();
        GameObject pad = GameObject.Find("LandingPad"), body = GameObject.Find("HeliBody");
        // The first pad contact disables transmove, plays the stop state and freezes Vehicles[1]'s
        // Y position and X/Z rotation.
        Scenes.Contact("OnTriggerEnter", pad, body);
        Assert.False(heli.enabled);
        Assert.True(gm.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stop"));
        Assert.Equal(RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ, gm.Vehicles[1].GetComponent<Rigidbody>().constraints);
        // About a second later the helicopter resumes toward target 1 at speed 50 with the pad
        // hidden, so one more second moves it about 50 units.
        Engine.Run(1.02f);
        Assert.Equal((true, 1, 50f, false), (heli.enabled, heli.currentTarget, heli.speed, pad.activeSelf));
        Vector3 from = heli.transform.position;
        Engine.Run(1);
        Assert.Equal(50, Vector3.Distance(from, heli.transform.position), 1);

        // Re-enabling the pad and touching it again hides the helicopter instead of stopping it.
        pad.SetActive(true);
        Scenes.Contact("OnTriggerEnter", pad, body);
        Assert.False(heli.gameObject.activeSelf);
    }
}
