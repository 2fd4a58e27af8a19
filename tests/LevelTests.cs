/*
 * Tests of a level's behaviour. Each test starts a fresh run, usually through Game.Play, which
 * resets shared static state, loads level "1" and dismisses the start panel. The test then drives
 * the scene with direct calls, with contacts and holds sent through Scenes, and with simulated
 * time from Engine.Run. It checks the outcome on UI panels and texts, PlayerPrefs, the captured
 * log and the game manager's fields. Static flags on GameManagerScript, UIController and others
 * outlive a scene load, so the order of steps within a test matters, and tests must not run in
 * parallel.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The controller is looked up on every access, so after a scene reload this refers to the new
    /// scene's UIController rather than a destroyed one.
    /// </summary>
    static UIController UI => Game.Find<UIController>();
    /// <summary>
    /// Reads the component from whatever gm.Vehicle is at the time of the call, so after a vehicle
    /// handover it follows the new vehicle.
    /// </summary>
    static VehicleCollision Car(GameManagerScript gm) => gm.Vehicle.GetComponent<VehicleCollision>();

    [Fact]
    public void LevelStartsWithTheChosenVehicleAndPlaysTheTutorialOncePerRun()
    {
        // Reset is used instead of Game.Play because the tutorial flag and the chosen vehicle must
        // be set before the scene is built, and Play would also press OK before the test could
        // check the paused start state.
        Game.Reset();
        UIController.tut = true;
        GameManagerScript.CurrentCar_active = 1;
        Scenes.Load("1");
        GameManagerScript gm = Game.Find<GameManagerScript>();
        Assert.False(gm.Vehicles[0].activeSelf);
        Assert.True(gm.Vehicles[1].activeSelf);
        Assert.Same(gm.Vehicles[1].transform, gm.CarVirtualCamera.Follow);
        Assert.Same(gm.Vehicles[1].transform, gm.CompleteVirtualCamera.LookAt);
        Assert.Equal("Perform 3 Front or Back Flips to complete the level.", UI.summarytext.text);
        Assert.Equal("0/3", UI.TotalStuntsTex.text);
        Assert.Equal(0, Time.timeScale);

        UI.HintOk();
        Assert.False(UI.briefPanel.activeSelf);
        Assert.False(UI.levelStartPanel.activeSelf);
        Assert.True(UI.InGameUI.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The first tutorial step is expected within 0.6 s and pauses the game. Each later step is
        // expected after 3 more seconds even though the time scale stays 0 until the tutorial
        // closes.
        Engine.Run(0.6f);
        Assert.True(UI.throttle.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Engine.Run(3);
        Assert.True(UI.airbrakes.activeSelf);
        Engine.Run(3);
        Assert.True(UI.tilt.activeSelf);
        Engine.Run(3);
        Assert.False(UI.TutorialPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Neither Reset nor the tutorial flag is touched before this reload, so the test expects
        // the flag's state from the first run to suppress the tutorial.
        Scenes.Load("1");
        UI.HintOk();
        Engine.Run(1);
        Assert.False(UI.TutorialPanel.activeSelf);
    }

    [Fact]
    public void ClockWarnsOnceAt22FailsAtZeroAndStopsInZones()
    {
        GameManagerScript gm = Game.Play("1");
        // 23.5 − 0.6 leaves 22.9 s. The clock is expected to read "00:22", showing whole seconds
        // only, and the tick sound to be on.
        gm.Level_clockTime = 23.5f;
        Engine.Run(0.6f);
        Assert.Equal("00:22", gm.timerText.text);
        Assert.True(gm.timerTickSound.activeSelf);
        // The offer is hidden by hand so that the next 0.3 s can prove it is not raised again
        // while the clock stays below the warning.
        UI.extraTime.SetActive(false);
        Engine.Run(0.3f);
        Assert.False(UI.extraTime.activeSelf);
        // 22.6 + 10 gives 32.6 s, which reads "00:32", and the tick sound is expected to stop. Ten
        // more seconds bring the clock back to 22.6, and the offer is expected to show again.
        gm.UpdateTime(10);
        Assert.Equal("00:32", gm.timerText.text);
        Assert.False(gm.timerTickSound.activeSelf);
        Engine.Run(10);
        Assert.True(UI.extraTime.activeSelf);

        // The target must be active before the contact. While the vehicle is inside its trigger, a
        // full second passes without the clock changing.
        Car(gm).target.SetActive(true);
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, Car(gm).target);
        float held = gm.Level_clockTime;
        Engine.Run(1);
        Assert.Equal(held, gm.Level_clockTime);
        Scenes.Contact("OnTriggerExit", gm.Vehicle, Car(gm).target);
        // After leaving the zone, half a second is left. The explosion is expected after one short
        // step, and the failed panel after a further 2 s.
        gm.Level_clockTime = 0.5f;
        Engine.Run(0.02f);
        Assert.True(gm.explosion.activeSelf);
        Engine.Run(2);
        Assert.True(UI.LevelFailedP.activeSelf);
    }

    [Fact]
    public void StuntsAreCappedAndOnlyTheFirstEndCounts()
    {
        GameManagerScript gm = Game.Play("1");
        // Four stunts are recorded, but the count is expected to stop at the level's 3.
        for (int i = 0; i < 4; i++)
            gm.StuntSuccessful();
        Assert.Equal("3/3", UI.TotalStuntsTex.text);
        Assert.True(UI.stunt.activeSelf);
        // Both endings are started in the same frame. Only the complete panel is expected, so
        // whichever end runs first blocks the other.
        gm.StartCoroutine(gm.LevelComplete());
        gm.StartCoroutine(gm.LevelFailed());
        Engine.Run(2.1f);
        Assert.True(UI.LevelCompleteP.activeSelf);
        Assert.False(UI.LevelFailedP.activeSelf);

        gm = Game.Play("1");
        gm.StuntSuccessful();
        // A direct completion with only 1 of 3 stunts done is expected to end in the failed panel
        // about a second later.
        gm.StartCoroutine(gm.LevelCompleteDirect(1));
        Engine.Run(1.1f);
        Assert.True(UI.LevelFailedP.activeSelf);
    }

    [Fact]
    public void LastEnemyTurnsTheCinematicCameraAndEndsTheLevelSixSecondsLater()
    {
        GameManagerScript gm = Game.Play("1");
        for (int i = 0; i < 3; i++)
            gm.StuntSuccessful();
        gm.IncreamentEnemies();
        gm.IncreamentEnemies();
        // Two enemies leave the camera in TPS. The third switches it, and the complete panel is
        // expected between 5.9 and 6.1 s later.
        Assert.Equal(RCC_Camera.CameraMode.TPS, gm.rccamera.cameraMode);
        gm.IncreamentEnemies();
        Assert.Equal(RCC_Camera.CameraMode.CINEMATIC, gm.rccamera.cameraMode);
        Engine.Run(5.9f);
        Assert.False(UI.LevelCompleteP.activeSelf);
        Engine.Run(0.2f);
        Assert.True(UI.LevelCompleteP.activeSelf);
    }

    [Fact]
    public void CompleteScreenUnlocksOnlyUpwardAndGivesCoins()
    {
        Game.Play("1");
        // The step of 0.02 s lets the coroutine that pauses the game run before the time scale is
        // checked.
        UI.LevelComlete();
        Engine.Run(0.02f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(UI.LevelCompleteP.activeSelf);
        Assert.False(UI.InGameUI.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(100, PlayerPrefs.GetInt("GetCoins"));
        Assert.Contains("Analytics: LevelComplete1", Game.Log);
        Assert.Contains("ConsoliAds: interstitial 4", Game.Log);
        // With 5 levels already unlocked, completing level 1 must not lower the value to 2, but
        // the coins still grow by another 100, from 100 to 200.
        PlayerPrefs.SetInt("LevelsUnlocked", 5);
        UI.LevelComlete();
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(200, PlayerPrefs.GetInt("GetCoins"));
    }

    [Fact]
    public void CrashFailsTheLevelOnceAndReviveNeedsACheckpoint()
    {
        GameManagerScript gm = Game.Play("1");
        // The car is turned upside down before touching an untagged object, which the test expects
        // to count as a crash.
        gm.cr.Rotate(180);
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, new GameObject("Ground"));
        Engine.Run(0.02f);
        Assert.True(gm.failedcall);
        Assert.Null(gm.CarVirtualCamera.Follow);
        Engine.Run(2.1f);
        Assert.True(UI.LevelFailedP.activeSelf);
        // No checkpoint was reached in this run, so the failed screen is expected to offer no
        // Revive object.
        Assert.Null(GameObject.Find("Revive"));
        Assert.False(gm.cr.crashed);
        Assert.Contains("ConsoliAds: interstitial 5", Game.Log);

        gm = Game.Play("1");
        // checkpointname is static and was cleared by Reset in Game.Play. Setting it by hand is
        // enough to make LevelFailed show Revive.
        GameManagerScript.checkpointname = "Checkpoint1";
        UI.LevelFailed();
        Assert.NotNull(GameObject.Find("Revive"));
    }

    [Fact]
    public void FinishedRewardVideoRevivesAtTheCheckpoint()
    {
        GameManagerScript gm = Game.Play("1");
        GameObject checkpoint = GameObject.Find("Checkpoint1");
        // Entering the checkpoint trigger is expected to show the checkpoint UI and hide the
        // checkpoint, and the two stunts done afterwards are what the revive must restore.
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, checkpoint);
        Assert.True(UI.CheckPointUi.activeSelf);
        Assert.False(checkpoint.activeSelf);
        gm.StuntSuccessful();
        gm.StuntSuccessful();
        gm.StartCoroutine(gm.LevelFailed());
        Engine.Run(2.1f);

        // With no ad result queued, the video is not ready. The "not available" panel is expected
        // for about one second.
        UI.WatchVideo("showad");
        Assert.True(UI.VideoNotAvalible.activeSelf);
        Engine.Run(1.02f);
        Assert.False(UI.VideoNotAvalible.activeSelf);
        Advertisement.nextResult = ShowResult.Skipped;
        // A skipped video must not revive, so the same game manager is still expected after the
        // frames pass.
        UI.WatchVideo("showad");
        Engine.Run(0.04f);
        Assert.Same(gm, Game.Find<GameManagerScript>());

        Advertisement.nextResult = ShowResult.Finished;
        // A finished video is expected to reload the scene, so gm is looked up again. The reloaded
        // level is expected to keep 2 of 3 stunts, to drop the used checkpoint and to clear
        // checkpointactive.
        UI.WatchVideo("showad");
        Engine.Run(0.02f);
        gm = Game.Find<GameManagerScript>();
        Assert.Equal(new Vector3(0, 0, 120), gm.Vehicle.transform.position);
        Assert.Equal("2/3", UI.TotalStuntsTex.text);
        Assert.Null(GameObject.Find("Checkpoint1"));
        Assert.False(GameManagerScript.checkpointactive);
    }

    [Fact]
    public void HardHitsCostHPUntilTheVehicleIsTotalled()
    {
        GameManagerScript gm = Game.Play("1");
        VehicleCollision car = Car(gm);
        GameObject wall = new GameObject("Wall"), trailer = new GameObject("Trailer") { tag = "Trailer" };
        // A contact at speed 1 costs no HP. At speed 5, the Trailer tag is exempt, and the wall
        // costs 5 HP, taking 100 to 95 with the bar expected at 0.475.
        gm.Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, wall);
        gm.Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, trailer);
        Assert.Equal(100, car.HP);
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, wall);
        Assert.Equal("HP: 95", car.HPText.text);
        Assert.Equal(0.475f, car.fuelbar.fillAmount, 3);
        // With applydamage off, the same speed-5 hit must leave HP at 95.
        car.applydamage = false;
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, wall);
        Assert.Equal(95, car.HP);
        car.applydamage = true;
        // 3 − 5 would give −2, but the text is expected to stop at "HP: 0", together with the
        // totalled splash and a failed panel 2 s later.
        car.HP = 3;
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, wall);
        Assert.Equal("HP: 0", car.HPText.text);
        Assert.True(car.totalledSplash.activeSelf);
        Engine.Run(2.1f);
        Assert.True(UI.LevelFailedP.activeSelf);
    }

    [Fact]
    public void RunningOverSoldiersKillsThemAndCustomersOrWaterFailTheLevel()
    {
        foreach (string tag in new[] { "soldier", "Customer", "Water" })
        {
            // Each tag gets a fresh run, because the previous iteration ends in a failed or
            // finished level.
            GameManagerScript gm = Game.Play("1");
            gm.Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
            // Water is an object already in the scene and is reached as a trigger. The other two
            // are built here with the components that a kill is expected to change.
            GameObject other = tag == "Water" ? GameObject.Find("Water") : new GameObject(tag) { tag = tag };
            if (tag == "Water")
                Scenes.Contact("OnTriggerEnter", gm.Vehicle, other);
            else
            {
                other.AddComponent<Animator>();
                other.AddComponent<NavMeshAgent>().speed = 3;
                other.AddComponent<CapsuleCollider>();
                Scenes.Contact("OnCollisionEnter", gm.Vehicle, other);
                Assert.True(other.GetComponent<Animator>().GetBool("Dead"));
                Assert.Equal(0, other.GetComponent<NavMeshAgent>().speed);
                Assert.False(other.GetComponent<CapsuleCollider>().enabled);
            }
            Engine.Run(2.1f);
            // Only soldiers may be run over. Customers and water fail the level, and only a
            // customer shows the killed panel.
            Assert.Equal(tag != "soldier", UI.LevelFailedP.activeSelf);
            Assert.Equal(tag == "Customer", Car(gm).killedpanel.activeSelf);
        }
    }

    [Fact]
    public void RoutePointsLeadTheArrow()
    {
        GameManagerScript gm = Game.Play("1");
        VehicleCollision car = Car(gm);
        // The arrow is placed away from the route so that its turn after one frame can be checked.
        // It is expected to point along −x once FollowP2 is the next point.
        car.arrow.transform.position = new Vector3(50, 0, 100);
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.Endtrigger);
        Assert.False(car.Endtrigger.activeSelf);
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.FollowP1);
        Assert.False(car.FollowP1.activeSelf);
        Assert.True(car.FollowP2.activeSelf);
        Engine.Run(0.02f);
        Assert.Equal(0, Vector3.Distance(new Vector3(-1, 0, 0), car.arrow.transform.TransformDirection(Vector3.forward)), 3);
        // Passing P2 and P3 is expected to reveal the parking target and leave the arrow's index
        // at 3.
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.FollowP2);
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.FollowP3);
        Assert.False(car.FollowP3.activeSelf);
        Assert.True(car.target.activeSelf);
        Assert.Equal(3, car.arrow.i);
    }

    [Fact]
    public void ParkingStillInTheTargetHandsOverToTheBikeAndTheFinishCompletes()
    {
        GameManagerScript gm = Game.Play("1");
        for (int i = 0; i < 3; i++)
            gm.StuntSuccessful();
        GameObject car = gm.Vehicle;
        VehicleCollision vc = Car(gm);
        bool fired = false;
        vc.OnTrg.AddListener(() => fired = true);
        // The route must be passed in order to reveal the target before parking can start.
        foreach (GameObject point in new[] { vc.FollowP1, vc.FollowP2, vc.FollowP3 })
            Scenes.Contact("OnTriggerEnter", car, point);
        // A second inside the target at speed 3 gives no parking progress, so the vehicle must be
        // still.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
        Scenes.Hold(car, vc.target, 1);
        Assert.Equal(0, vc.parkingSplash.fillAmount);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Scenes.Hold(car, vc.target, 2);
        // Leaving the target after 2 still seconds is expected to reset the progress to 0, so the
        // final hold must last the full 4.1 s alone.
        Scenes.Contact("OnTriggerExit", car, vc.target);
        Assert.Equal(0, vc.parkingSplash.fillAmount);
        Scenes.Hold(car, vc.target, 4.1f);

        // After the handover, gm.Vehicle, the cameras, the controls, the radar target and the
        // arrow are all expected to move to the bike, and the car's VehicleCollision turns off.
        GameObject bike = gm.Vehicles[1];
        Assert.True(fired);
        Assert.Same(bike, gm.Vehicle);
        Assert.True(bike.activeSelf);
        Assert.Same(bike.transform, gm.bikecamera.target);
        Assert.True(gm.bikecamera.gameObject.activeSelf);
        Assert.False(gm.carcamera.gameObject.activeSelf);
        Assert.True(gm.BikeControls.activeSelf);
        Assert.False(gm.CarControls.activeSelf);
        Assert.True(gm.CurrentBike.enabled);
        Assert.Same(bike, gm.radarCam.GetComponent<followplane>().planeTarget);
        Assert.Same(vc.target2, vc.arrow.target[vc.arrow.i]);
        Assert.False(vc.enabled);

        // The bike must park in the second target for 4.1 s, and the complete panel follows about
        // 2 s later.
        Scenes.Hold(bike, vc.target2, 4.1f);
        Engine.Run(2);
        Assert.True(UI.LevelCompleteP.activeSelf);
    }

    [Fact]
    public void ParkingIntoACarOrHeavyTruckSwitchesToTheirCameraAndControls()
    {
        foreach (VehicleCollision.VehicleType type in new[] { VehicleCollision.VehicleType.Car, VehicleCollision.VehicleType.HeavyTruck })
        {
            GameManagerScript gm = Game.Play("1");
            // The vehicle type of the next vehicle is changed before parking, which decides the
            // camera chosen at the handover. Both types get car controls.
            gm.Vehicles[1].GetComponent<VehicleCollision>().mycar = type;
            VehicleCollision vc = Car(gm);
            vc.target.SetActive(true);
            Scenes.Hold(gm.Vehicle, vc.target, 4.1f);
            Assert.Equal(type == VehicleCollision.VehicleType.HeavyTruck, gm.TruckCamera.activeSelf);
            Assert.Equal(type == VehicleCollision.VehicleType.Car, gm.carcamera.gameObject.activeSelf);
            Assert.True(gm.CarControls.activeSelf);
            Assert.False(gm.BikeControls.activeSelf);
            Assert.Equal(type == VehicleCollision.VehicleType.Car, gm.carcamera.target == gm.Vehicles[1].transform);
        }
    }

    [Fact]
    public void ResetCarLiftsAndRightsTheVehicleAndRestsTheButton()
    {
        GameManagerScript gm = Game.Play("1");
        Transform car = gm.Vehicle.transform;
        // From (1, 2, 3) at angles (60, 45, 150), the reset is expected to lift the car by 1 to
        // (1, 3, 3) and keep only the 45° yaw. A tolerance is used because the angles pass through
        // a quaternion.
        car.position = new Vector3(1, 2, 3);
        car.eulerAngles = new Vector3(60, 45, 150);
        gm.Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 0);
        gm.RCar();
        Assert.Equal(new Vector3(1, 3, 3), car.position);
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 45, 0), car.eulerAngles), 3);
        Assert.Equal(Vector3.zero, gm.Vehicle.GetComponent<Rigidbody>().velocity);
        Assert.False(gm.ResetB.GetComponent<Button>().interactable);
        // The button is expected to stay disabled for about 2 s.
        Engine.Run(2.02f);
        Assert.True(gm.ResetB.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ControlsReachTheBikeTheHubAndTheFlip()
    {
        GameManagerScript gm = Game.Play("1");
        gm.bikeaccelForward(1);
        gm.bikeaccelRewarse(0.5f);
        gm.BikeSteer(-1);
        gm.BikeHandBrake(true);
        gm.BikeShift(true);
        gm.SetVerticle_Bike(0.7f);
        // Each bike input is expected to reach the bike's matching field unchanged, and the
        // vertical value reaches the hub.
        Assert.Equal((1f, 0.5f, -1f, true, true), (gm.CurrentBike.accelFwd, gm.CurrentBike.accelBack, gm.CurrentBike.steerAmount, gm.CurrentBike.brake, gm.CurrentBike.shift));
        Assert.Equal(0.7f, gm.cb_bike.Vertical);
        UI.RotateAngelCar(30);
        // The flip control is expected to set the vehicle's pitch to the given 30°.
        Assert.Equal(30, gm.Vehicle.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void ShowCameraTakesOverForFourSecondsAfterOne()
    {
        GameManagerScript gm = Game.Play("1");
        gm.Active2ndcamera();
        // The show camera is expected to start between 0.98 and 1.02 s, and to hide the main
        // camera and the game UI for 4 s.
        Engine.Run(0.98f);
        Assert.False(gm.ShowCam.activeSelf);
        Engine.Run(0.04f);
        Assert.True(gm.ShowCam.activeSelf);
        Assert.False(gm.rccamera.gameObject.activeSelf);
        Assert.False(UI.InGameUI.activeSelf);
        Engine.Run(4);
        Assert.False(gm.ShowCam.activeSelf);
        Assert.True(UI.InGameUI.activeSelf);
    }

    [Fact]
    public void PauseResumeAndNavigation()
    {
        GameManagerScript gm = Game.Play("1");
        AudioListener listener = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>();
        UI.PauseGame();
        Engine.Run(0.02f);
        // The short step lets the pause take effect. The game is expected to stop time, mute the
        // listener, show the pause panel and silence the tick sound.
        Assert.Equal((0f, false, true, 0f), (Time.timeScale, listener.enabled, UI.PausePanel.activeSelf, gm.timerTickSound.GetComponent<AudioSource>().volume));
        Assert.Contains("ConsoliAds: interstitial 3", Game.Log);
        UI.ResumeGame();
        Assert.Equal((1f, true, false, true), (Time.timeScale, listener.enabled, UI.PausePanel.activeSelf, UI.InGameUI.activeSelf));
        UI.StartLevelsub();
        Assert.Equal((1f, true, false), (Time.timeScale, listener.enabled, UI.PausePanel.activeSelf));
        UI.MideBriefPanel.SetActive(true);
        Time.timeScale = 0;
        // The time scale is set to 0 by hand to check that closing the mid brief restores it to 1.
        UI.BriefEndOk();
        Assert.Equal((1f, false), (Time.timeScale, UI.MideBriefPanel.activeSelf));

        // The stub's scene loads happen at the next frame, so each navigation call needs an
        // Engine.Run before the new scene can be checked.
        UI.Restart();
        Engine.Run(0.02f);
        Assert.NotSame(gm, Game.Find<GameManagerScript>());
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        UI.BackToMM();
        Engine.Run(0.02f);
        // Going back to the menu is expected to load build index 0 and set both static flags that
        // the menu reads.
        Assert.Equal((0, true, true), (SceneManager.GetActiveScene().buildIndex, MMController.DirectLS, PopUpCounter.ispopupshow));

        Scenes.Load("1");
        UI.LoadNextLevel();
        // The next-level load is expected to wait about 4 s. At 3.9 s the level is still "1", and
        // by 4.1 s the menu has loaded with ShowInappPopUp at 2.
        Engine.Run(3.9f);
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal((0, 2), (SceneManager.GetActiveScene().buildIndex, PlayerPrefs.GetInt("ShowInappPopUp")));
        Scenes.Load("1");
        // The coroutine is started by name, which Unity resolves on the component's own methods.
        // About 2 s later it is expected to open NewMainMenu.
        UI.StartCoroutine("GameFinishLoading");
        Engine.Run(2.1f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CoinsShowForFiveSecondsAndDriftPointsBankEveryThousand()
    {
        Game.Play("1");
        // 50 coins are expected to show on both texts, and the coin display hides after 5 s.
        UI.GiveCoins(50);
        Assert.Equal(("50", "50", true), (UI.showCoins.GetComponent<Text>().text, UI.coinstext.text, UI.showCoins.activeSelf));
        Engine.Run(5.02f);
        Assert.False(UI.showCoins.activeSelf);
        // After 1001 calls the coins are expected to rise by 1000, from 50 to 1050, and the drift
        // text to read "+1", the one call past the thousand.
        for (int i = 0; i < 1001; i++)
            UI.UpdateDriftPoints();
        Assert.Equal(("+1", "1050"), (UI.DriftText.text, UI.coinstext.text));
    }

    [Fact]
    public void ExtraTimeOfferOpensThePurchasePanel()
    {
        Game.Play("1");
        UI.IncreaseTimePanel();
        Assert.True(Game.Find<PurchaseCoins>().IncreaseTimePanel.activeSelf);
    }
}
