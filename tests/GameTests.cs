/*
 * Builds the example's scene afresh before each test, with Stage_Manager's static flags reset, and
 * drives it only through Scene.Type, as a player typing commands would. Positions are checked
 * against numbers that follow from Scene.Build: courses at x -15, 0 and 15, vehicles starting at y
 * -5, and boards and cameras starting at y 20. Time counts in frames of 1/60 s, so a typed 0.2 s
 * is 12 frames. During play the cameras are expected at the course's x, the main one at y 3.15 and
 * the first sub one at -3.15; while a board is shown, they are expected at the board.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene with the keys and arrows typed as a player would.
public class GameTests
{
    /// <summary>
    /// Indexed in stage order: forest, sea, pipe. Roads[skips] and Vehicles[skips] are therefore
    /// the course reached after that many skips.
    /// </summary>
    private static GameObject[] Roads => new[] { Stage_Manager.ForestRoad, Stage_Manager.SeaRoad, Stage_Manager.PipeRoad };
    private static GameObject[] Vehicles => new[] { Stage_Manager.Car, Stage_Manager.Ship, Stage_Manager.Stick };

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one; Scene.Build
    /// replaces the objects, but Stage_Manager's static fields outlive it and are set back here
    /// first.
    /// </summary>
    public GameTests()
    {
        Stage_Manager.CurrentStage = Stage_Manager.CurrentMode = Stage_Manager.HintVisible = 0;
        Stage_Manager.InitWait1 = Stage_Manager.InitWait2 = Stage_Manager.NewstartWait = Stage_Manager.RestartWait = false;
        Stage_Manager.ForestClear = Stage_Manager.SeaClear = Stage_Manager.PipeClear = false;
        Stage_Manager.ForestCrash = Stage_Manager.SeaCrash = Stage_Manager.PipeCrash = false;
        Open(1);
    }

    private static void Open(int displays)
    {
        Scene.Build(displays);
        // One frame sends Awake and Start, so Stage_Manager has found its objects before any
        // assertion.
        Scene.Run(0f);
    }

    private static void Play(params string[] lines)
    {
        // The line is the assertion's message, so a command that Type rejects names itself.
        foreach (var line in lines) Assert.True(Scene.Type(line), line);
    }

    private static void AssertAt(float x, float y, GameObject thing)
    {
        // Within 1e-3, which allows for float sums over many frames.
        Assert.Equal(x, thing.transform.position.x, 1e-3);
        Assert.Equal(y, thing.transform.position.y, 1e-3);
    }

    private static void AssertCamerasAt(float x, float y1, float y2)
    {
        // Only the main and first sub camera are checked.
        AssertAt(x, y1, Stage_Manager.MainCam);
        AssertAt(x, y2, Stage_Manager.SubCam1);
    }

    [Theory]
    [InlineData("enter")]
    [InlineData("space")]
    [InlineData("submit")]
    public void Start_shows_the_forest_and_starts_then_hides_the_other_courses(string key)
    {
        Play(key);
        Assert.All(Roads, road => Assert.True(road.activeSelf));
        AssertCamerasAt(-15f, 3.15f, -3.15f);

        Play("wait 0.2");
        Assert.Equal(new[] { true, false, false }, Roads.Select(r => r.activeSelf));
        // Their start positions were taken at load, so the vehicles went back to where they stood.
        AssertAt(0f, -5f, Stage_Manager.Ship);
        AssertAt(15f, -5f, Stage_Manager.Stick);
    }

    [Fact]
    public void Start_does_nothing_once_the_stage_has_moved_on()
    {
        Play("enter", "wait 0.2", "s", "enter");
        Assert.Equal(new[] { false, true, false }, Roads.Select(r => r.activeSelf));
        AssertCamerasAt(0f, 3.15f, -3.15f);
    }

    [Theory]
    [InlineData(1, 1, 0, 0)]
    [InlineData(2, 1, 0, 0)]
    [InlineData(3, 2, 1, 0)]
    public void Start_routes_the_cameras_to_the_displays(int displays, int main, int sub1, int sub2)
    {
        Open(displays);
        var cameras = new[] { Stage_Manager.MainCam, Stage_Manager.SubCam1, Stage_Manager.SubCam2 };
        Assert.Equal(new[] { main, sub1, sub2 }, cameras.Select(c => c.GetComponent<Camera>().targetDisplay));
        Assert.All(Display.displays, d => Assert.True(d.active));
    }

    [Fact]
    public void Drive_moves_the_vehicle_at_its_speed_within_its_box()
    {
        // The expected -16 after 12 frames is a speed of 5 a second, so a free second right would
        // reach -11 and one down -10; the expected -12 and -6.5 are where the box stops the car.
        Play("enter", "left 0.2");
        AssertAt(-16f, -5f, Stage_Manager.Car);
        Play("right 1", "down 1");
        AssertAt(-12f, -6.5f, Stage_Manager.Car);
    }

    [Fact]
    public void Obstacles_turn_and_swing_around_their_base_in_active_time_only()
    {
        // The forest's scripts start on the frame after Enter, so their time is 1 s after 60 frames.
        Play("enter", "wait 1");
        var forest1 = Stage_Manager.Forest1.transform;
        Assert.Equal(90f, forest1.eulerAngles.z, 1e-2);
        Assert.Equal(-1f * (1 + 0.3 * Math.Cos(2)), forest1.localPosition.y, 1e-4);
        Assert.Equal(1 + 0.2 * Math.Cos(1 + Math.PI / 2), Stage_Manager.Forest2.transform.localScale.x, 1e-4);

        // One more frame makes the time 61/60, and the mode moves Forest1's base by -0.4.
        Play("m");
        double t = 61 / 60.0;
        Assert.Equal((-1f - 0.4f) * (1 + 0.3 * Math.Cos(2 * t)), forest1.localPosition.y, 1e-4);

        // Hidden after the skip, the forest's time stands still, so the angle stays at 90 × 61/60
        // = 91.5.
        Play("s", "wait 0.5");
        Assert.Equal(90 * t, forest1.eulerAngles.z, 1e-2);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void Crash_shows_the_board_and_brings_the_same_course_back_after_3_s(int skips)
    {
        Play("enter", "wait 0.2");
        for (int i = 0; i < skips; i++) Play("s");
        // The vehicle's start x, -15, 0 or 15, which it returns to on the crash.
        float x = -15f + 15f * skips;

        // One second straight up is expected to meet an obstacle standing at x 0 in the middle of
        // the course.
        Play("up 1");
        Assert.True(Stage_Manager.CrashBoard.activeSelf);
        Assert.False(Roads[skips].activeSelf);
        AssertAt(x, -5f, Vehicles[skips]);
        // (0, 20) is where Build put the Crash board.
        AssertCamerasAt(0f, 20f, 20f);

        Play("wait 3");
        Assert.False(Stage_Manager.CrashBoard.activeSelf);
        Assert.True(Roads[skips].activeSelf);
        AssertCamerasAt(x, 3.15f, -3.15f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void No_crash_for_an_invincible_vehicle_or_another_tag(bool invincible)
    {
        Play("enter");
        // Either two mode steps from the opening, or Forest1 loses the course tag that Build gave
        // it.
        if (invincible) Play("m", "m");
        else Stage_Manager.Forest1.tag = "Untagged";
        // At the tested speed, 0.6 s up brings the car to y -2, within reach of Forest1 at y -1
        // (radius 1 plus 0.5).
        Play("up 0.6");
        Assert.False(Stage_Manager.CrashBoard.activeSelf);
        Assert.True(Stage_Manager.ForestRoad.activeSelf);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void Clear_shows_the_board_and_brings_the_next_course_after_3_s(int skips)
    {
        Play("enter", "wait 0.2");
        for (int i = 0; i < skips; i++) Play("s");

        // Left 0.6 s moves 3 units aside, clear of the obstacles standing at x 0 (reach at most
        // 1.2 + 0.5). Up then passes them, and right brings the vehicle back under the goal.
        Play("left 0.6", "up 2.4", "right 0.6");
        Assert.True(Stage_Manager.ClearBoard.activeSelf);
        Assert.False(Roads[skips].activeSelf);
        AssertAt(-15f + 15f * skips, -5f, Vehicles[skips]);
        // (15, 20) is where Build put the Clear board.
        AssertCamerasAt(15f, 20f, 20f);
        Assert.Equal(skips + 1, Stage_Manager.CurrentStage);

        Play("wait 3");
        // After the pipe, the stage wraps round to the forest.
        int next = (skips + 1) % Stage_Manager.TotalStage;
        Assert.False(Stage_Manager.ClearBoard.activeSelf);
        Assert.True(Roads[next].activeSelf);
        AssertCamerasAt(-15f + 15f * next, 3.15f, -3.15f);
    }

    [Fact]
    public void Mode_cycles_on_the_course_at_once_and_on_each_course_as_it_starts()
    {
        // Each course takes the mode as it starts, so one m changes only the shown course's
        // obstacles and vehicle, as the checks after each skip show.
        Play("enter", "wait 0.2", "m");
        var forest1 = Stage_Manager.Forest1.GetComponent<Obstacle_Motion>();
        var pool3 = Stage_Manager.Pool3.GetComponent<Obstacle_Motion>();
        var silver1 = Stage_Manager.Silver1.GetComponent<Obstacle_Motion>();
        var controllers = Vehicles.Select(v => v.GetComponent<PlayerController>()).ToArray();
        Assert.Equal(-0.4f, forest1.mode_shift_position.y);
        Assert.False(controllers[0].invincible);

        Play("s");
        Assert.Equal(0f, forest1.mode_shift_position.y);
        Assert.Equal(0.8f, pool3.mode_shift_scale.x);

        Play("m");
        Assert.True(controllers[1].invincible);
        Assert.Equal(0.8f, pool3.mode_shift_scale.x);

        Play("s");
        Assert.False(controllers[1].invincible);
        Assert.True(controllers[2].invincible);
        Assert.Equal(20f, silver1.mode_shift_position.y);

        Play("m");
        Assert.False(controllers[2].invincible);
        Assert.Equal(0f, silver1.mode_shift_position.y);
    }

    [Fact]
    public void Mode_chosen_at_the_opening_holds_on_the_first_course()
    {
        Play("m", "enter", "wait 0.2");
        Assert.Equal(-0.4f, Stage_Manager.Forest1.GetComponent<Obstacle_Motion>().mode_shift_position.y);
    }

    [Fact]
    public void Skip_resets_and_hides_the_course_and_shows_the_next_one()
    {
        Play("enter", "left 0.2", "s");
        Assert.Equal(new[] { false, true, false }, Roads.Select(r => r.activeSelf));
        AssertAt(-15f, -5f, Stage_Manager.Car);
        AssertCamerasAt(0f, 3.15f, -3.15f);

        Play("s");
        Assert.Equal(new[] { false, false, true }, Roads.Select(r => r.activeSelf));
        AssertCamerasAt(15f, 3.15f, -3.15f);

        Play("s");
        Assert.Equal(new[] { true, false, false }, Roads.Select(r => r.activeSelf));
        AssertCamerasAt(-15f, 3.15f, -3.15f);
        Assert.Equal(3, Stage_Manager.CurrentStage);
    }

    [Fact]
    public void Restart_returns_to_the_opening_and_resets_the_current_course()
    {
        // Restart comes on the sea course after the ship has moved off its start.
        Play("enter", "wait 0.2", "s", "left 0.2", "r");
        Assert.True(Stage_Manager.OpeningBoard.activeSelf);
        Assert.Equal(0, Stage_Manager.CurrentStage);
        Assert.False(Stage_Manager.SeaRoad.activeSelf);
        AssertAt(0f, -5f, Stage_Manager.Ship);
        // (-30, 20) is where Build put the Opening board.
        AssertCamerasAt(-30f, 20f, 20f);

        Play("enter");
        Assert.True(Stage_Manager.ForestRoad.activeSelf);
    }

    [Fact]
    public void Restart_at_the_opening_leaves_the_forest_as_it_stands()
    {
        Play("r", "enter", "wait 0.5");
        Assert.False(Stage_Manager.CrashBoard.activeSelf);
        AssertAt(-15f, -5f, Stage_Manager.Car);
    }

    [Theory]
    [InlineData("up 1")]
    [InlineData("left 0.6,up 2.4,right 0.6")]
    public void Restart_in_the_wait_after_a_crash_or_clear_cancels_the_return(string drive)
    {
        Play("enter", "wait 0.2");
        // Each comma-separated part of the data is typed as its own line.
        Play(drive.Split(','));
        // r lands inside the 3 s wait that would otherwise bring a course back.
        Play("r", "wait 3");
        Assert.Equal(new[] { false, false, false }, Roads.Select(r => r.activeSelf));
        Assert.False(Stage_Manager.CrashBoard.activeSelf || Stage_Manager.ClearBoard.activeSelf);
        AssertCamerasAt(-30f, 20f, 20f);
    }

    [Fact]
    public void Hint_shows_then_hides_the_correct_route()
    {
        Play("h");
        Assert.True(Stage_Manager.CorrectRoot.activeSelf);
        Play("h");
        Assert.False(Stage_Manager.CorrectRoot.activeSelf);
    }

    [Fact]
    public void Quit_reaches_the_host()
    {
        bool quit = false;
        Action heard = () => quit = true;
        Application.quitting += heard;
        Play("esc");
        // The handler comes off before asserting, so the static event doesn't carry it into later
        // tests.
        Application.quitting -= heard;
        Assert.True(quit);
    }
}
