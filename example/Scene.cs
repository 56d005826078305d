// The host's part, which Unity's scene and player would do: the objects that Stage_Manager.Start
// finds, plain and without art, the frames at 60 a second, and the commands typed for keys.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Printed by the host after a line that Type rejects; the numbers are seconds, as Type reads
    /// them.
    /// </summary>
    public const string Commands = "commands: enter, space, submit, r, m, s, h, esc; left, right, up or down and seconds; wait and seconds";

    /// <summary>
    /// Single words that become one key press. "submit" is matched apart in Type, since it presses
    /// a named button rather than a key.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode>
    {
        ["enter"] = KeyCode.Return, ["space"] = KeyCode.Space, ["r"] = KeyCode.R, ["m"] = KeyCode.M,
        ["s"] = KeyCode.S, ["h"] = KeyCode.H, ["esc"] = KeyCode.Escape,
    };

    private static readonly Dictionary<string, (string axis, float value)> Arrows = new Dictionary<string, (string, float)>
    {
        // Each arrow holds one axis at full tilt for the typed seconds. Type sets it back to 0
        // afterwards, so arrows never add up across commands.
        ["left"] = ("Horizontal", -1f), ["right"] = ("Horizontal", 1f), ["up"] = ("Vertical", 1f), ["down"] = ("Vertical", -1f),
    };

    // Stage_Manager comes first, so that its Start hides the courses before their own Start runs.
    // Each vehicle starts at the bottom of its course and its goal sits at the top; the obstacles
    // stand in the middle, so that the route goes left, up, then right.
    public static void Build(int displays)
    {
        // Clears every object, component, contact and input left from an earlier Build, so a fresh
        // scene can be built again in the same process.
        Engine.NewScene(displays);
        new GameObject("Stage").AddComponent<Stage_Manager>();
        // Boards and Correct_Root get radius 0, so Make gives them no collider and they never take
        // part in contacts; the boards sit at y 20, the height the cameras start at.
        Make("Opening", null, -30f, 20f);
        Make("Crash", null, 0f, 20f);
        Make("Clear", null, 15f, 20f);
        Make("Correct_Root", null, -18f, 0f);
        foreach (var name in new[] { "Main Camera", "Sub Camera1", "Sub Camera2" })
        {
            var camera = Make(name, null, -30f, 20f);
            // Make set z to 0; with no parent, setting position here only moves the camera back to
            // z -10.
            camera.transform.position = new Vector3(-30f, 20f, -10f);
            camera.AddComponent<Camera>();
        }

        // Obstacle positions are local to the course, so Forest1 sits at world (-15, -1) with
        // radius 1.
        var forest = Course("Forest-Road", -15f, "Car", "Goal_Forest", "Forest", ("Forest1", 0f, -1f, 1f), ("Forest2", 0f, 2.5f, 1f));
        forest[0].position_amp_y = 0.3f;
        forest[0].position_cycle = 2f;
        forest[1].scale_amp_x = forest[1].scale_amp_y = 0.2f;
        forest[1].scale_phase = 90f;

        Course("Sea-Road", 0f, "Ship", "Goal_Sea", "Whirlpool", ("Whirlpool-move_3", 0f, -1f, 1.2f), ("Whirlpool-move_4", 0f, 2.5f, 1.2f));

        // Gates for i from 1 to 5 stand at x = 0.8i - 2.4, that is -1.6, -0.8, 0, 0.8 and 1.6,
        // silver below and gold above the middle, each of radius 0.3.
        var gates = Enumerable.Range(1, 5).SelectMany(i => new[]
        {
            ("Pipe-Gate_Silver" + i, 0.8f * i - 2.4f, -0.5f, 0.3f), ("Pipe-Gate_Gold" + i, 0.8f * i - 2.4f, 0.5f, 0.3f),
        });
        // Each Prepend puts its item in front, so the wheel ends up first and the star second:
        // pipe[0] is the wheel and pipe[1] the star, as the lines below rely on.
        var pipe = Course("Pipe-Road", 15f, "Stick", "Goal_Pipe", "Pipe", gates.Prepend(("Pipe-Star_1", 0f, 3f, 1f)).Prepend(("Pipe-Wheel_1", 0f, -2.5f, 1f)).ToArray());
        pipe[0].rot_speed = -45f;
        pipe[1].position_amp_y = 0.2f;
        pipe[1].position_cycle = 3f;
        pipe[1].position_phase = 45f;
    }

    private static Obstacle_Motion[] Course(string name, float x, string vehicle, string goal, string tag, params (string name, float x, float y, float radius)[] obstacles)
    {
        var course = Make(name, null, x, 0f);
        // The vehicle keeps x 0 inside its course, so its world x equals the course's x.
        var player = Make(vehicle, course, 0f, -5f, 0.5f);
        player.tag = "Player";
        var controller = player.AddComponent<PlayerController>();
        // Shifts the controller's box by x + 15: by 0 for the forest at -15, 15 for the sea and 30
        // for the pipe, so each box follows its course.
        controller.moveRange_xmin += x + 15f;
        controller.moveRange_xmax += x + 15f;
        var finish = Make(goal, course, 0f, 5.5f, 1f);
        // The collider exists because the radius is above 0. As a trigger, its contacts send
        // OnTriggerEnter2D to both sides instead of OnCollisionEnter2D.
        finish.GetComponent<CircleCollider2D>().isTrigger = true;
        finish.AddComponent<Goal>();
        return obstacles.Select(o =>
        {
            var obstacle = Make(o.name, course, o.x, o.y, o.radius);
            // Every obstacle of a course gets that course's tag.
            obstacle.tag = tag;
            return obstacle.AddComponent<Obstacle_Motion>();
        }).ToArray();
    }

    private static GameObject Make(string name, GameObject parent, float x, float y, float radius = 0f)
    {
        var made = new GameObject(name);
        // The parent setter keeps the world position; the next line then overwrites it with the
        // local one.
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0f);
        if (radius > 0f) made.AddComponent<CircleCollider2D>().radius = radius;
        return made;
    }

    // Frames at 60 a second in real time, since Stage_Manager's waits read the clock; one at the least.
    public static void Run(float seconds)
    {
        var clock = Stopwatch.StartNew();
        // 0 seconds still gives one frame; 0.2 gives 12 and 2.4 gives 144.
        int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
        for (int frame = 1; frame <= frames; frame++)
        {
            Engine.Frame(1f / 60f);
            // Frame 30 is due at 500 ms. When the frames are ahead of the clock, the loop sleeps
            // off the difference; when behind, it runs the next frame at once.
            long ahead = frame * 1000L / 60 - clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep((int)ahead);
        }
    }

    // One typed command; false when it can't be read.
    public static bool Type(string line)
    {
        // Case and extra spaces don't matter: "  Wait   1.5 " gives wait and 1.5.
        var words = line.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && (words[0] == "submit" || Keys.ContainsKey(words[0])))
        {
            if (words[0] == "submit") Input.PressButton("Submit");
            else Input.PressKey(Keys[words[0]]);
            // One frame lets Update see the press; Engine.Frame then lets it go.
            Run(0f);
            return true;
        }
        // Past here a command needs a word and a non-negative number in invariant form, so "wait
        // -1" and "left 1,5" are rejected.
        if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f)
            return false;
        if (words[0] == "wait")
        {
            Run(seconds);
            return true;
        }
        if (!Arrows.TryGetValue(words[0], out var arrow)) return false;
        // The axis stays set through every frame of the run and drops to 0 after it.
        Input.SetAxis(arrow.axis, arrow.value);
        Run(seconds);
        Input.SetAxis(arrow.axis, 0f);
        return true;
    }

    // One line in place of the screen.
    public static string Status()
    {
        // GameObject.Find only returns objects active in the hierarchy, so hidden boards and
        // courses are left out; with none active, the list reads "none".
        string Active(params string[] names) => string.Join(" ", names.Where(n => GameObject.Find(n) != null).DefaultIfEmpty("none"));
        // The first vehicle found active, in the order car, ship, stick.
        var vehicle = new[] { "Car", "Ship", "Stick" }.Select(GameObject.Find).FirstOrDefault(v => v != null);
        var cameras = new[] { Stage_Manager.MainCam, Stage_Manager.SubCam1, Stage_Manager.SubCam2 }
            .Select(c => $"{c.name} display {c.GetComponent<Camera>().targetDisplay} {c.transform.position}");
        // The hint reads activeSelf, unlike the boards and courses, which go through Find.
        return $"stage {Stage_Manager.CurrentStage} mode {Stage_Manager.CurrentMode} | boards: {Active("Opening", "Crash", "Clear")}"
            + $" | courses: {Active("Forest-Road", "Sea-Road", "Pipe-Road")} | hint: {(Stage_Manager.CorrectRoot.activeSelf ? "shown" : "hidden")}"
            + $" | vehicle: {(vehicle == null ? "none" : vehicle.name + " " + vehicle.transform.position)} | {string.Join(", ", cameras)}";
    }
}
