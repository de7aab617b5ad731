/*
 * Plays whole missions through the player's text commands and checks what happens. Commands like
 * tap, click, wait and slide change the scene, and the assertions read positions, rotations,
 * texts, materials and saved settings. StartMission unlocks a level, opens it and presses
 * MissionStart. Time then advances only through wait commands, so every distance and timer value
 * is measured against that shared clock. Each test begins from empty saved settings and checks its
 * own slice: trains and vehicles at barriers, collisions, the countdown, the rewarded extra time,
 * pausing and completion.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : PlayerTest
{
    /// <summary>
    /// The null-conditional gives null for a renderer with no material. A missing MeshRenderer
    /// still throws a NullReferenceException.
    /// </summary>
    static string Material(GameObject o) => o.GetComponent<MeshRenderer>().material?.name;

    /// <summary>How far the train goes in the given seconds.</summary>
    float Run(string train, float seconds)
    {
        // Only z is sampled, so the result is the train's travel along its track. Abs makes a
        // train heading toward negative z, like train2, give a positive distance too.
        var from = At(train).z;
        // This calls the base Run, which clears the printed output. Any text from the wait is
        // lost, and the caller gets a distance instead.
        Run("wait " + seconds);
        return System.Math.Abs(At(train).z - from);
    }

    [Fact]
    public void AMissionOpensOnItsHelpAndStartsOnMissionStart()
    {
        // A value of 2 marks a level as open. StartMission sets the same value before clicking a
        // level.
        PlayerPrefs.SetInt("Level_2", 2);
        Run("click Play", "click Level2", "wait 1");

        Assert.True(Shown("Panel_Help"));
        Assert.StartsWith(" > : MISSION 2 ", Text("HelpText3"));
        Assert.Equal(Color.yellow.ToString(), Any("HelpText3").GetComponent<Text>().color.ToString());
        Assert.Equal("0/15", Text("TaskTimer"));
        // The trains are held still while the help panel is up, even though the time scale is not
        // zero.
        Assert.Equal(0.99f, Time.timeScale);
        Assert.Equal(0, Run("train1", 1));
        Assert.Matches("^t[1-5]$", Material(Any("Quad (1)")));

        var tanker = At("TANKER").x;
        Run("click MissionStart");
        Assert.False(Shown("Panel_Help"));
        Assert.True(Shown("PAUSE") && Shown("S") && Shown("Slider"));
        // Assert.Equal with precision 2 rounds both numbers to two decimals. A train therefore has
        // to cover 10 units, within about 0.005, in one second.
        Assert.Equal(10, Run("train1", 1), 2);
        Assert.True(At("TANKER").x > tanker);
        // One short wait gives the scene a frame to apply the slider value to the camera.
        Run("slide 45", "wait 0.02");
        Assert.Equal(45, Any("Main Camera").GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void TappingBarriersAndSignals()
    {
        StartMission(1);
        // Each tuple holds a barrier letter, the names of its green and red lights, and the parent
        // rotations expected after the first and second tap. The second tap must undo every part
        // of the first.
        foreach (var (letter, green, red, open, closed) in new[] { ("A", "Green1", "Red1", "(0, 180, 0)", "(270, 180, 0)"), ("B", "Green2", "Red2", "(0, 0, 0)", "(270, 0, 0)") })
        {
            var barrier = Any("BARIER" + letter);
            // An exact match means the bell is the only thing printed.
            Assert.Equal("sound: bell\n", Run("tap BARIER" + letter));
            Assert.Equal("RedA", Material(barrier.transform.GetChild(0).gameObject));
            Assert.True(Shown(red) && !Shown(green));
            Assert.Equal(open, barrier.transform.parent.eulerAngles.ToString());

            Run("tap BARIER" + letter);
            Assert.Equal("GreenA", Material(barrier.transform.GetChild(0).gameObject));
            Assert.True(Shown(green) && !Shown(red));
            Assert.Equal(closed, barrier.transform.parent.eulerAngles.ToString());
        }

        // With barriers C and D tapped, train1 stops between z 8 and 30 and train2 stops in the
        // mirrored range. Moving under 0.1 in one second counts as stopped.
        Run("tap BARIERC", "tap BARIERD", "wait 30");
        Assert.InRange(At("train1").z, 8, 30);
        Assert.InRange(At("train2").z, -30, -8);
        Assert.True(Run("train1", 1) < 0.1f);

        Run("tap BARIERC", "tap BARIERD", "wait 6");
        Assert.Equal(10, Run("train1", 1), 2);
        Assert.Equal(10, Run("train2", 1), 2);
    }

    [Fact]
    public void ARedSignalSlowsATrainOnlyInsideItsWindow()
    {
        StartMission(1);
        // Starting positions are mirrored for the two trains. Trains at 31 and -6 keep full speed
        // and trains at 29 and -4 slow down, so the slowing zone's edges lie between those pairs.
        foreach (var (z1, z2, slowed) in new[] { (31f, -31f, false), (29f, -29f, true), (-4f, 4f, true), (-6f, 6f, false) })
        {
            // Restarting resets both trains before each case. The barriers are then tapped again,
            // because the reload undoes the earlier taps.
            Run("click PAUSE", "click RESTART", "click MissionStart", "tap BARIERC", "tap BARIERD");
            Any("train1").transform.position = new Vector3(10.41f, 0.16f, z1);
            Any("train2").transform.position = new Vector3(-13.3f, 0.16f, z2);
            var from = At("train2").z;
            var gone = Run("train1", 0.1f);
            // At 10 units per second a free train covers about 1 unit in 0.1 s, so less than 0.99
            // counts as slowed.
            Assert.Equal(slowed, gone < 0.99f);
            // train2's start was read before train1's run, and the clock is shared, so both trains
            // are measured over the same 0.1 s.
            Assert.Equal(slowed, At("train2").z - from < 0.99f);
        }
    }

    [Fact]
    public void ASlowedTrainCreepsOnAndASpedUpOneHoldsTen()
    {
        StartMission(1);
        Run("tap BARIERD", "wait 40");
        // Between 0.05 and 0.2 units in 10 s means the held train still creeps at 0.005 to 0.02
        // units per second rather than stopping dead.
        Assert.InRange(Run("train1", 10), 0.05f, 0.2f);

        Run("tap BARIERD", "wait 6");
        Assert.Equal(10, Run("train1", 1), 2);
    }

    [Fact]
    public void VehiclesQueueAtClosedBarriersAndPassingOnesCountToTheGoal()
    {
        StartMission(1);
        // Closing C and D queues the two tankers on either side of the crossing, with the bus
        // behind the first tanker.
        Run("tap BARIERC", "tap BARIERD", "wait 5");
        Assert.InRange(At("TANKER").x, -30, -22);
        Assert.InRange(At("TANKER (1)").x, 21, 30);
        Assert.InRange(At("BUS").x, -45, -35);

        // Two taps 6 s apart let two vehicles through and hold the van in the queue, so the goal
        // counter reads 2/10.
        Run("tap BARIERA", "wait 6", "tap BARIERA", "wait 10");
        Assert.Equal("2/10", Text("TaskTimer"));
        Assert.InRange(At("VAN").x, -30, -18);

        var printed = Run("tap BARIERA", "tap BARIERB", "wait 20");
        Assert.Equal("10/10", Text("TaskTimer"));
        Assert.True(Shown("Panel_Complete"));
        // Completing mission 1 leaves Level_2 at the open value 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Level_2"));
        // The $ anchor makes these two ad lines the last thing printed in those 20 s.
        Assert.Matches("ad: show interstitial: level complete\nad: show banner at bottom\n$", printed);

        Assert.Equal("url: https://play.google.com/store/apps/details?id=com.example.signalgame\n", Run("click RateUs"));
        // NEXT loads the next mission's scene and saves its number as the current mission.
        Assert.Contains("scene: GamePlay2\n", Run("click NEXT"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentMission"));
    }

    [Fact]
    public void VehiclesWrapAtTheRoadsEndsAndTheAmbulanceLeaves()
    {
        StartMission(4);
        var lights = Any("AMBULANCE").transform;
        // The ambulance's first two children are its alternating lights. Within 0.3 s the first
        // one changes state, and the two always show opposite states.
        var red = lights.GetChild(0).gameObject.activeSelf;
        Run("wait 0.3");
        Assert.NotEqual(red, lights.GetChild(0).gameObject.activeSelf);
        Assert.NotEqual(lights.GetChild(0).gameObject.activeSelf, lights.GetChild(1).gameObject.activeSelf);

        // With all four barriers tapped, the tankers end up 100 to 125 units out on either side
        // after 30 s.
        Run("tap BARIERA", "tap BARIERB", "tap BARIERC", "tap BARIERD", "wait 30");
        Assert.InRange(At("TANKER").x, -125, -100);
        Assert.InRange(At("TANKER (1)").x, 100, 125);
        Assert.True(Shown("AMBULANCE"));

        Run("wait 18");
        Assert.False(Shown("AMBULANCE"));
    }

    [Fact]
    public void TrainsLightTheirSignalAndGoBackToTheStart()
    {
        StartMission(1);
        var car = Any("train1").transform.GetChild(0).GetComponent<MeshRenderer>();
        // Clearing the first car's material lets the later check show that the train's trip back
        // to the start sets a new one.
        car.material = null;

        var printed = Run("wait 21.3");
        // Exactly two train sounds in 21.3 s, one for each train.
        Assert.Equal("sound: train\nsound: train\n", printed);
        Assert.True(Any("RED_IND_TRAIN").GetComponent<MeshRenderer>().enabled);
        Run("wait 1");
        Assert.False(Any("RED_IND_TRAIN").GetComponent<MeshRenderer>().enabled);

        // After 50.3 s in all, train1 is at z 240 to 255. Its first car then has a material named
        // 1 to 5, and cars 0 and 4 differ in whether they are shown.
        Run("wait 28");
        Assert.InRange(At("train1").z, 240, 255);
        Assert.Matches("^[1-5]$", car.material.name);
        var train = Any("train1").transform;
        Assert.NotEqual(train.GetChild(0).gameObject.activeSelf, train.GetChild(4).gameObject.activeSelf);
    }

    [Fact]
    public void ATrainThatHitsAVehicleFailsTheMission()
    {
        StartMission(1);
        // Tapping only barrier A before the trains arrive ends in a crash. The fire appears near z
        // -2, and the trains' audio is no longer both enabled.
        var printed = Run("tap BARIERA", "wait 27");

        Assert.True(Shown("Panel_Failed") && Shown("fire"));
        Assert.InRange(At("fire").z, -3, -1);
        Assert.False(Any("train1").GetComponent<AudioSource>().enabled && Any("train2").GetComponent<AudioSource>().enabled);
        Assert.Matches("ad: show interstitial: level failed\nad: show banner at bottom\nsound: crash siren\n$", printed);
    }

    [Fact]
    public void TheCountdownHoldsWhilePausedTurnsRedAndEndsInTimeOver()
    {
        StartMission(1);
        // The timer text read while paused must not change over five more seconds of waiting.
        Run("wait 10", "click PAUSE");
        var paused = Text("timer");
        Run("wait 5", "click RESUME");
        Assert.Equal(paused, Text("timer"));

        // At 64 s of play the timer is still black. By 67 s it has turned red, the flare image is
        // tinted, and the timer's animator is running.
        Run("wait 54");
        Assert.Equal(Color.black.ToString(), Any("timer").GetComponent<Text>().color.ToString());
        Run("wait 3");
        Assert.Equal(Color.red.ToString(), Any("timer").GetComponent<Text>().color.ToString());
        Assert.Equal(new Color(1, 0, 0, 0.3f).ToString(), Any("TimerBgFlare1").GetComponent<Image>().color.ToString());
        Assert.True(Any("timer").GetComponent<Animator>().enabled);

        Run("wait 10");
        // At 77 s the timer shows 00:02 and the rewarded offer is on screen.
        Assert.Equal("00:02", Text("timer"));
        Assert.True(Shown("Panel_RewVideo"));
        // Declining lets the last two seconds run out and ends the mission as Time Over, with
        // audio paused.
        Run("click RewardedNo", "wait 2.5");
        Assert.Equal("00:00", Text("timer"));
        Assert.True(Shown("Panel_Failed"));
        Assert.Equal("Time Over", Text("TextFailed"));
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void TheRewardedVideoGivesSixtyTwoSecondsOnce()
    {
        StartMission(1);
        Run("wait 74");
        Assert.True(Shown("Panel_RewVideo"));

        // Accepting shows the paused panel at the usual time scale, so play goes on only after
        // RESUME.
        Assert.Equal("ad: show rewarded video\n", Run("click RewardedYes"));
        Assert.True(Shown("Panel_Paused"));
        Assert.Equal(0.99f, Time.timeScale);
        Run("click RESUME", "wait 1.5");
        Assert.Equal("01:01", Text("timer"));

        // Once the granted time runs out, no second offer appears and the mission fails with Time
        // Over.
        Run("wait 61");
        Assert.False(Shown("Panel_RewVideo"));
        Assert.Equal("Time Over", Text("TextFailed"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        StartMission(1);
        // Pausing prints the pause interstitial, the bottom banner and the button sound in that
        // order. It also pauses audio, hides the gameplay controls and stops the trains.
        Assert.Equal("ad: show interstitial: level paused\nad: show banner at bottom\nsound: button\n", Run("click PAUSE"));
        Assert.True(AudioListener.pause && Shown("Panel_Paused"));
        Assert.False(Shown("PAUSE") || Shown("S") || Shown("Slider"));
        Assert.Equal(0, Run("train1", 1));

        Assert.Equal("ad: hide banner\nsound: button\n", Run("click RESUME"));
        Assert.False(AudioListener.pause);
        Assert.Equal(10, Run("train1", 1), 2);

        Assert.Contains("scene: GamePlay1\n", Run("click PAUSE", "click RESTART"));
        // RESTART reloaded the scene with the help panel up, so MissionStart has to be pressed
        // again before PAUSE is visible.
        Assert.Contains("scene: MainMenu\n", Run("click MissionStart", "click PAUSE", "click HOME"));
    }

    [Fact]
    public void CompletionRunsOnceAndMissionTenUnlocksNothing()
    {
        StartMission(10);
        // The static counter is set one short of mission 10's goal of 120, so a single passing
        // vehicle completes it.
        GamePlayManager.passedVehicles = 119;
        var printed = Run("tap BARIERA", "tap BARIERC", "tap BARIERD", "wait 8");
        // Calling MissionCompleted again after the goal is met must not repeat the completion, so
        // "level complete" appears only once.
        GamePlayManager.Instance.MissionCompleted();
        printed += Run("wait 2");

        Assert.Equal("120/120", Text("TaskTimer"));
        Assert.Single(Regex.Matches(printed, "level complete"));
        // Mission 10 has no level after it, so no Level_11 key is written and NEXT reloads mission
        // 10.
        Assert.False(PlayerPrefs.HasKey("Level_11"));
        Assert.Contains("scene: GamePlay10\n", Run("click NEXT"));
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentMission"));
    }
}
