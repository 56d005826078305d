/*
 * Runs a game with three courses. Start finds every course, board, camera and player object by
 * name once. After that, Update polls keys and the players' crash and goal flags every frame to
 * decide which course is shown. CurrentStage modulo TotalStage picks the course (0 forest, 1 sea,
 * 2 pipe), and CurrentMode modulo TotalMode picks the obstacle changes and player invincibility. A
 * crash or a goal resets the course, shows a board and stores a timestamp, and a later frame
 * reopens a course once three seconds of wall-clock time have passed. The helpers at the end do
 * the per-course resets and shifts on the PlayerController and Obstacle_Motion components.
 */
using UnityEngine;

public class Stage_Manager : MonoBehaviour
{
    /// <summary>
    /// These references and all the flags and counters below are static, so any script can read
    /// them and reloading the scene does not reset them. Start assigns the object references again,
    /// but the flags and counters keep their last values.
    /// </summary>
    public static GameObject ForestRoad;
    public static GameObject SeaRoad;
    public static GameObject PipeRoad;

    

    /// <summary>
    /// Hint object toggled by the H key. Start hides it.
    /// </summary>
    public static GameObject CorrectRoot;

    public static GameObject OpeningBoard;
    public static GameObject CrashBoard;
    public static GameObject ClearBoard;

    /// <summary>
    /// Start reads the Camera components of these three objects into Camera1, Camera2 and Camera3,
    /// in that order.
    /// </summary>
    public static GameObject MainCam;
    public static GameObject SubCam1;
    public static GameObject SubCam2;

    /// <summary>
    /// One player object per course: Car for the forest, Ship for the sea, Stick for the pipe.
    /// Update reads and writes the crash and invincible flags of each one's PlayerController.
    /// </summary>
    public static GameObject Car;
    public static GameObject Ship;
    public static GameObject Stick;

    /// <summary>
    /// Obstacle objects whose Obstacle_Motion shift values are changed by the Forest, Sea and Pipe
    /// helpers at the end.
    /// </summary>
    public static GameObject Forest1;
    public static GameObject Forest2;

    public static GameObject Pool3;
    public static GameObject Pool4;

    public static GameObject Wheel1;
    public static GameObject Star1;
    public static GameObject Silver1;
    public static GameObject Silver2;
    public static GameObject Silver3;
    public static GameObject Silver4;
    public static GameObject Silver5;
    public static GameObject Gold1;
    public static GameObject Gold2;
    public static GameObject Gold3;
    public static GameObject Gold4;
    public static GameObject Gold5;

    /// <summary>
    /// Objects carrying a Goal component. The clear sequence in Update starts when one of their
    /// goal flags is true.
    /// </summary>
    public static GameObject GoalForest;
    public static GameObject GoalSea;
    public static GameObject GoalPipe;
    private Camera Camera1, Camera2, Camera3;

    /// <summary>
    /// Mark the pending hide of the sea road (InitWait1) and the pipe road (InitWait2) after the
    /// start key. Both are timed from InitTime.
    /// </summary>
    public static bool InitWait1 = false;
    public static bool InitWait2 = false;
    /// <summary>
    /// Copies of the Goal and crash flags, refreshed every frame in Update. To stop the clear or
    /// crash block from repeating, the component fields must be cleared, not these copies.
    /// </summary>
    public static bool ForestClear = false;
    public static bool SeaClear = false;
    public static bool PipeClear = false;
    /// <summary>
    /// Mark a pending reopen after a clear (NewstartWait) or a crash (RestartWait). The R key
    /// clears both.
    /// </summary>
    public static bool NewstartWait = false;
    public static bool ForestCrash = false;
    public static bool SeaCrash = false;
    public static bool PipeCrash = false;
    public static bool RestartWait = false;

    /// <summary>
    /// Counts up without wrapping, and each course choice takes it modulo TotalStage. For example,
    /// 4 gives 4 % 3 = 1, the sea course. Only the start key tests it against the literal value 0.
    /// </summary>
    public static int CurrentStage = 0;
    public static int TotalStage = 3;

    /// <summary>
    /// Only ever grows, because M adds one. The value modulo TotalMode gives 0 for normal
    /// obstacles, 1 for shifted obstacles, and 2 for shifted obstacles plus an invincible player.
    /// </summary>
    public static int CurrentMode = 0;
    public static int TotalMode = 3;

    /// <summary>
    /// Count of H presses. An odd count shows the hint and an even count hides it.
    /// </summary>
    public static int HintVisible = 0;

    /// <summary>
    /// Camera positions recorded in Start. R restores the first two, and every other camera move
    /// keeps the recorded z.
    /// </summary>
    private Vector3 init_camera_position1;
    private Vector3 init_camera_position2;
    private Vector3 init_camera_position3;

    /// <summary>
    /// Stamps taken from DateTime.Now, so the waits in Update run on wall-clock time and do not
    /// follow Time.timeScale.
    /// </summary>
    private System.DateTime ClearTime;
    private System.DateTime CrashTime;
    private System.DateTime InitTime;

    void Start()
    {
        // get objects
        OpeningBoard = GameObject.Find("Opening");
        // GameObject.Find returns only active objects, and null for a name it cannot match. Every
        // named object must therefore be active when Start runs, and these lookups must come
        // before the SetActive(false) calls below. A name that is not found shows up later as a
        // NullReferenceException.
        CrashBoard = GameObject.Find("Crash");
        ClearBoard = GameObject.Find("Clear");

        ForestRoad = GameObject.Find("Forest-Road");
        SeaRoad = GameObject.Find("Sea-Road");
        PipeRoad = GameObject.Find("Pipe-Road");
        
        CorrectRoot = GameObject.Find("Correct_Root");

        MainCam = GameObject.Find("Main Camera");
        SubCam1 = GameObject.Find("Sub Camera1");
        SubCam2 = GameObject.Find("Sub Camera2");

        Car = GameObject.Find("Car");
        Ship = GameObject.Find("Ship");
        Stick = GameObject.Find("Stick");

        Forest1 = GameObject.Find("Forest1");
        Forest2 = GameObject.Find("Forest2");

        Pool3 = GameObject.Find("Whirlpool-move_3");
        Pool4 = GameObject.Find("Whirlpool-move_4");

        Wheel1 = GameObject.Find("Pipe-Wheel_1");

        Star1 = GameObject.Find("Pipe-Star_1");

        Silver1 = GameObject.Find("Pipe-Gate_Silver1");
        Silver2 = GameObject.Find("Pipe-Gate_Silver2");
        Silver3 = GameObject.Find("Pipe-Gate_Silver3");
        Silver4 = GameObject.Find("Pipe-Gate_Silver4");
        Silver5 = GameObject.Find("Pipe-Gate_Silver5");

        Gold1 = GameObject.Find("Pipe-Gate_Gold1");
        Gold2 = GameObject.Find("Pipe-Gate_Gold2");
        Gold3 = GameObject.Find("Pipe-Gate_Gold3");
        Gold4 = GameObject.Find("Pipe-Gate_Gold4");
        Gold5 = GameObject.Find("Pipe-Gate_Gold5");

        GoalForest = GameObject.Find("Goal_Forest");
        GoalSea = GameObject.Find("Goal_Sea");
        GoalPipe = GameObject.Find("Goal_Pipe");

        //Initialize Screen

        OpeningBoard.SetActive(true);
        // Only the opening board stays visible. All three roads and the hint stay hidden until the
        // start key.
        CrashBoard.SetActive(false);
        ClearBoard.SetActive(false);
        ForestRoad.SetActive(false);
        SeaRoad.SetActive(false);
        PipeRoad.SetActive(false);
        CorrectRoot.SetActive(false);


        Camera1 = MainCam.GetComponent<Camera>();
        Camera2 = SubCam1.GetComponent<Camera>();
        Camera3 = SubCam2.GetComponent<Camera>();
        // With three or more displays, displays 1 and 2 are switched on and the cameras go to
        // displays 2, 1 and 0. With two displays, only Camera1 and Camera2 are assigned, and
        // Camera3 keeps its own setting. With one display, Camera1 still targets index 1, which is
        // not activated here, and Camera2 uses the primary display.
        if(Display.displays.Length > 2){
            Display.displays[2].Activate();
            Display.displays[1].Activate();
            Camera1.targetDisplay = 2;
            Camera2.targetDisplay = 1;
            Camera3.targetDisplay = 0;
        }
        else if(Display.displays.Length > 1){
            Display.displays[1].Activate();
            Camera1.targetDisplay = 1;
            Camera2.targetDisplay = 0;
        }
        else{
            Camera1.targetDisplay = 1;
            Camera2.targetDisplay = 0;
        }

        

        // Recorded after the display setup and before any camera move. The Debug.Log lines only
        // echo these values.
        init_camera_position1 = Camera1.transform.position;
        init_camera_position2 = Camera2.transform.position;
        init_camera_position3 = Camera3.transform.position;
        Debug.Log(string.Format("init_camera_position1: {0}", init_camera_position1));
        Debug.Log(string.Format("init_camera_position2: {0}", init_camera_position2));
        Debug.Log(string.Format("init_camera_position3: {0}", init_camera_position3));

    }
    // 更新処理
    void Update()
    {
        // スペースを押したらゲームスタート
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Submit"))
        {   
            // The start key acts only while CurrentStage is exactly 0. After S or a clear it stays
            // above 0 until R sets it back.
            if(CurrentStage == 0)
            {   
                InitTime = System.DateTime.Now;
                InitWait1 = true;
                InitWait2 = true;
                ForestRoad.SetActive(true);
                Debug.Log(string.Format("CurrentStage: {0}", CurrentStage));
                Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                // The mode is applied before the forest is played, in the same way as every other
                // course opening. Modes 1 and 2 shift the obstacles, and mode 2 also makes the
                // player invincible. For example, CurrentMode 5 gives 5 % 3 = 2, so both are
                // applied.
                if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                {
                    ForestShiftPosition();
                }
                if(CurrentMode % TotalMode == 2)
                {
                    Car.GetComponent<PlayerController>().invincible = true;
                }
                // Each course has a fixed camera x: -15 for the forest, 0 for the sea and 15 for
                // the pipe. Camera1 sits at y 3.15 and Camera2 at y -3.15.
                Camera1.transform.position =new Vector3(-15f, 3.15f, init_camera_position1.z);
                Camera2.transform.position =new Vector3(-15f, -3.15f, init_camera_position2.z);
                // The sea and pipe roads are switched on together with the forest, so their
                // objects run briefly. The two timed checks below then reset and hide them,
                // leaving only the forest shown.
                SeaRoad.SetActive(true);
                PipeRoad.SetActive(true);
            }                   
        }
        if(InitWait1)
        {
            // After 0.05 s of wall-clock time the sea course is reset and hidden, and the pipe
            // course follows at 0.1 s. Each flag is cleared, so this happens once per start press.
            if(System.DateTime.Now >= InitTime.AddSeconds(0.05))
            {
                SeaResetPosition();
                SeaModeReset();
                SeaRoad.SetActive(false);
                InitWait1 = false;
            }
        }
        if(InitWait2)
        {
            if(System.DateTime.Now >= InitTime.AddSeconds(0.1))
            {
                PipeResetPosition();
                PipeModeReset();
                PipeRoad.SetActive(false);
                InitWait2 = false;
            }
        }

        
        // Restart tears down only the course given by CurrentStage, then returns to stage 0 with
        // the opening board shown; a pending return after a crash or clear is cancelled.
        if (Input.GetKeyDown(KeyCode.R))
        {
            OpeningBoard.SetActive(true);
            Camera1.transform.position = init_camera_position1;
            Camera2.transform.position = init_camera_position2;
            RestartWait = false;
            NewstartWait = false;
            CrashBoard.SetActive(false);
            ClearBoard.SetActive(false);

            // Only the road for CurrentStage is reset and hidden. For example, during the wait
            // after a forest clear, CurrentStage is already 1, so R resets the sea course.
            if(CurrentStage % TotalStage == 0) //forest
            {
                
                // The goal flag is cleared on the component itself so that the next frame's read
                // does not start a clear.
                GoalForest.GetComponent<Goal>().goal = false;
                ForestResetPosition();
                ForestModeReset();
                ForestClear = false;
                ForestRoad.SetActive(false);
                  
            }
            else if(CurrentStage % TotalStage == 1) //sea
            {
                GoalSea.GetComponent<Goal>().goal = false;
                SeaResetPosition();
                SeaModeReset();
                SeaClear = false;
                SeaRoad.SetActive(false);
            }
            else //pipe
            {
                GoalPipe.GetComponent<Goal>().goal = false;
                PipeResetPosition();
                PipeModeReset();
                PipeClear = false;
                PipeRoad.SetActive(false);
            }
            // Setting 0 re-enables the start key. CurrentMode is kept, so the next start applies
            // it again.
            CurrentStage = 0;           
        }

        // M applies the new mode to the course given by CurrentStage, even while that road is
        // hidden. On the opening board, for example, it shifts the forest obstacles.
        if (Input.GetKeyDown(KeyCode.M))
        {   
            CurrentMode++;
            Debug.Log(string.Format("CurrentStage: {0}", CurrentStage));
            Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
            // Mode 1 sets the shifts. Mode 2 sets only invincibility and keeps the shifts already
            // set by mode 1. Going back to 0 calls a ModeReset helper, which clears both.
            if(CurrentMode % TotalMode == 1)
            {
                if(CurrentStage % TotalStage == 0)
                {
                    ForestShiftPosition();
                }
                else if(CurrentStage % TotalStage == 1)
                {
                    SeaShiftPosition();
                }
                else
                {
                    PipeShiftPosition();
                }
            }
            else if(CurrentMode % TotalMode == 2)
            {
                if(CurrentStage % TotalStage == 0)
                {
                    Car.GetComponent<PlayerController>().invincible = true;
                }
                else if(CurrentStage % TotalStage == 1)
                {
                    Ship.GetComponent<PlayerController>().invincible = true;
                }
                else
                {
                    Stick.GetComponent<PlayerController>().invincible = true;
                }
            }
            else
            {
                if(CurrentStage % TotalStage == 0)
                {
                    ForestModeReset();
                }
                else if(CurrentStage % TotalStage == 1)
                {
                    SeaModeReset();
                }
                else
                {
                    PipeModeReset();
                }
            }        
        }
        
        // S skips to the next course with no board or wait. It resets and hides the current
        // course, opens the next one with the current mode, and then adds one to CurrentStage.
        // From the pipe (2) it opens the forest, and CurrentStage becomes 3, which gives 3 % 3 =
        // 0, the forest.
        if(Input.GetKeyDown(KeyCode.S))
        {
            if(CurrentStage % TotalStage == 0) //forest
            {
                ForestResetPosition();
                ForestModeReset();
                ForestRoad.SetActive(false);
                SeaRoad.SetActive(true);
                if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                {
                    SeaShiftPosition();
                }
                if(CurrentMode % TotalMode == 2)
                {
                    Ship.GetComponent<PlayerController>().invincible = true;
                }
                Camera1.transform.position = new Vector3(0f, 3.15f, init_camera_position1.z);
                Camera2.transform.position = new Vector3(0f, -3.15f, init_camera_position2.z);   
            }
            else if(CurrentStage % TotalStage == 1) //sea
            {
                SeaResetPosition();
                SeaModeReset();
                SeaRoad.SetActive(false);
                PipeRoad.SetActive(true);
                if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                {
                    PipeShiftPosition();
                }
                if(CurrentMode % TotalMode == 2)
                {
                    Stick.GetComponent<PlayerController>().invincible = true;
                }
                Camera1.transform.position = new Vector3(15f, 3.15f, init_camera_position1.z);
                Camera2.transform.position = new Vector3(15f, -3.15f, init_camera_position2.z);  
            }
            else //pipe
            {
                PipeResetPosition();
                PipeModeReset();
                PipeRoad.SetActive(false);
                ForestRoad.SetActive(true);
                if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                {
                    ForestShiftPosition();
                }
                if(CurrentMode % TotalMode == 2)
                {
                    Car.GetComponent<PlayerController>().invincible = true;
                }
                Camera1.transform.position = new Vector3(-15f, 3.15f, init_camera_position1.z);
                Camera2.transform.position = new Vector3(-15f, -3.15f, init_camera_position2.z);
            }
            // Incremented after the branch, because the branch needs the old stage to know which
            // course to close.
            CurrentStage++;
            Debug.Log(string.Format("CurrentStage: {0}", CurrentStage));
            Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
        }
        
        // All three players' crash flags are read every frame, including those on hidden roads.
        ForestCrash = Car.GetComponent<PlayerController>().crash;
        SeaCrash = Ship.GetComponent<PlayerController>().crash;
        PipeCrash = Stick.GetComponent<PlayerController>().crash;

        // Any crash shows the crash board and moves the cameras to x 0 at their recorded y.
        // CurrentStage, not the flag that fired, chooses which course is reset and hidden.
        if(ForestCrash || SeaCrash || PipeCrash)
        {
            CrashTime = System.DateTime.Now;
            RestartWait = true;
            CrashBoard.SetActive(true);
            Camera1.transform.position = new Vector3(0f, init_camera_position1.y, init_camera_position1.z);
            Camera2.transform.position = new Vector3(0f, init_camera_position2.y, init_camera_position2.z);
            Debug.Log(string.Format("init_camera_position1: {0}", init_camera_position1.x));
            Debug.Log(string.Format("init_camera_position2: {0}", init_camera_position2.x));
            
            if(CurrentStage % TotalStage == 0)
            {
                Debug.Log("Forest crash!!");
                // Clearing the component flag stops this block from running again on the next
                // frame. The reset puts the player and obstacles back to their recorded
                // transforms, and ModeReset clears the shifts and invincibility; the reopen below
                // sets them again.
                Car.GetComponent<PlayerController>().crash = false;
                ForestResetPosition();
                ForestModeReset();
                ForestCrash = false;
                ForestRoad.SetActive(false);            
            }
            else if(CurrentStage % TotalStage == 1)
            {
                Debug.Log("Sea Crash!!");
                Ship.GetComponent<PlayerController>().crash = false;
                SeaResetPosition();
                SeaModeReset();
                SeaCrash = false;
                SeaRoad.SetActive(false);

            }
            else
            {
                Debug.Log("Pipe Crash!!");
                Stick.GetComponent<PlayerController>().crash = false;
                PipeResetPosition();
                PipeModeReset();
                PipeCrash = false;
                PipeRoad.SetActive(false);

            }   
        }
        // Three seconds after the latest crash, this reopens the same course, because a crash does
        // not change CurrentStage. Each new crash refreshes CrashTime. The branches check 1 (sea),
        // then 2 (pipe), and treat a remainder of 0 as the forest.
        if(RestartWait)
        {
            if(System.DateTime.Now >= CrashTime.AddSeconds(3.0))
            {
                Debug.Log(string.Format("CurrentStage: {0}", CurrentStage));
                Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                
                if(CurrentStage % TotalStage == 1)
                {
                    SeaRoad.SetActive(true);
                    if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                    {
                        
                        SeaShiftPosition();
                    }
                    if(CurrentMode % TotalMode == 2)
                    {
                        Ship.GetComponent<PlayerController>().invincible = true;
                    }
                    Camera1.transform.position = new Vector3(0f, 3.15f, init_camera_position1.z);
                    Camera2.transform.position = new Vector3(0f, -3.15f, init_camera_position2.z);   
                }
                else if(CurrentStage % TotalStage == 2)
                {
                    PipeRoad.SetActive(true);
                    if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                    {
                        
                        PipeShiftPosition();
                    }
                    if(CurrentMode % TotalMode == 2)
                    {
                        Stick.GetComponent<PlayerController>().invincible = true;
                    }
                    Camera1.transform.position = new Vector3(15f, 3.15f, init_camera_position1.z);
                    Camera2.transform.position = new Vector3(15f, -3.15f, init_camera_position2.z);  
                }
                else
                {
                    ForestRoad.SetActive(true);
                    if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                    {
                        
                        ForestShiftPosition();
                    }
                    if(CurrentMode % TotalMode == 2)
                    {
                        Car.GetComponent<PlayerController>().invincible = true;
                    }
                    Camera1.transform.position = new Vector3(-15f, 3.15f, init_camera_position1.z);
                    Camera2.transform.position = new Vector3(-15f, -3.15f, init_camera_position2.z);
                }
                // The flag and the board are cleared only after the course has been reopened.
                RestartWait = false;
                CrashBoard.SetActive(false);
            }
        }

        // These goal flags are set when the player's collider enters a goal trigger.
        ForestClear = GoalForest.GetComponent<Goal>().goal;
        SeaClear = GoalSea.GetComponent<Goal>().goal;
        PipeClear = GoalPipe.GetComponent<Goal>().goal;
        
        // Any goal shows the clear board and moves both cameras to x 15 at their recorded y.
        if(ForestClear || SeaClear || PipeClear)
        {
            ClearTime = System.DateTime.Now;
            NewstartWait = true;
            ClearBoard.SetActive(true);
            Camera1.transform.position = new Vector3(15f, init_camera_position1.y, init_camera_position1.z);
            Camera2.transform.position = new Vector3(15f, init_camera_position2.y, init_camera_position2.z);
            Debug.Log(string.Format("init_camera_position1: {0}", init_camera_position1.x));
            Debug.Log(string.Format("init_camera_position2: {0}", init_camera_position2.x));

            //ゴールに行ったらゲームステージ+1
            if(CurrentStage % TotalStage == 0)
            {
                Debug.Log("Forest Clear!!");
                // The component flag is cleared here so that this clear runs only once.
                GoalForest.GetComponent<Goal>().goal = false;
                ForestResetPosition();
                ForestModeReset();
                ForestClear = false;
                ForestRoad.SetActive(false);            
            }
            else if(CurrentStage % TotalStage == 1)
            {
                Debug.Log("Sea Clear!!");
                GoalSea.GetComponent<Goal>().goal = false;
                SeaResetPosition();
                SeaModeReset();
                SeaClear = false;
                SeaRoad.SetActive(false);

            }
            else
            {
                Debug.Log("Pipe Clear!!");
                GoalPipe.GetComponent<Goal>().goal = false;
                PipeResetPosition();
                PipeModeReset();
                PipeClear = false;
                PipeRoad.SetActive(false);
            }            
            // The stage advances here, so when the wait below ends it opens the next course. After
            // the forest (0), for example, CurrentStage becomes 1 and the sea opens.
            CurrentStage++;
            
        }
        // Same reopen pattern as after a crash, but on the advanced stage. The extra Debug.Log
        // lines only trace the mode.
        if(NewstartWait)
        {
            if(System.DateTime.Now >= ClearTime.AddSeconds(3.0))
            {
                Debug.Log(string.Format("CurrentStage: {0}", CurrentStage));
                Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                
                if(CurrentStage % TotalStage == 1) //sea
                {
                    SeaRoad.SetActive(true);
                    if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                    {
                        Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                        SeaShiftPosition();
                    }
                    if(CurrentMode % TotalMode == 2)
                    {
                        Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                        Ship.GetComponent<PlayerController>().invincible = true;
                    }
                    Camera1.transform.position = new Vector3(0f, 3.15f, init_camera_position1.z);
                    Camera2.transform.position = new Vector3(0f, -3.15f, init_camera_position2.z);   
                }
                else if(CurrentStage % TotalStage == 2) //pipe
                {
                    PipeRoad.SetActive(true);
                    if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                    {
                        Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                        PipeShiftPosition();
                    }
                    if(CurrentMode % TotalMode == 2)
                    {
                        Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                        Stick.GetComponent<PlayerController>().invincible = true;
                    }
                    Camera1.transform.position = new Vector3(15f, 3.15f, init_camera_position1.z);
                    Camera2.transform.position = new Vector3(15f, -3.15f, init_camera_position2.z);  
                }
                else
                {
                    ForestRoad.SetActive(true);
                    if(CurrentMode % TotalMode == 1 || CurrentMode % TotalMode == 2)
                    {
                        Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                        ForestShiftPosition();
                    }
                    if(CurrentMode % TotalMode == 2)
                    {
                        Debug.Log(string.Format("CurrentMode:  {0}", CurrentMode));
                        Car.GetComponent<PlayerController>().invincible = true;
                    }
                    Camera1.transform.position = new Vector3(-15f, 3.15f, init_camera_position1.z);
                    Camera2.transform.position = new Vector3(-15f, -3.15f, init_camera_position2.z);
                }
                NewstartWait = false;
                ClearBoard.SetActive(false);
            }
        }


        // For example, the first press makes the count 1 and shows the hint, and the second makes
        // it 2 and hides it.
        if (Input.GetKeyDown(KeyCode.H))
        {
            HintVisible++;
            if(HintVisible%2 == 0)
            {
                CorrectRoot.SetActive(false);
            }
            else
            {
                CorrectRoot.SetActive(true);
            }
        }

        // Application.Quit closes a built player.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
 
    }

    /// <summary>
    /// Returns the car to the position it had in Awake, and both forest obstacles to their recorded
    /// local position and scale. Obstacle_Motion does not rewind its own time, so once the road is
    /// active again the motion continues from that clock.
    /// </summary>
    private void ForestResetPosition()
    {
        Car.GetComponent<PlayerController>().ResetPosition();
        Forest1.GetComponent<Obstacle_Motion>().ResetPosition();
        Forest2.GetComponent<Obstacle_Motion>().ResetPosition();
    }

    /// <summary>
    /// Clears invincibility and sets the obstacle shifts back to zero offset and unit scale.
    /// Nothing moves until the obstacles' next Update uses these values.
    /// </summary>
    private void ForestModeReset()
    {
        Car.GetComponent<PlayerController>().invincible = false;
        Forest1.GetComponent<Obstacle_Motion>().ModeReset();
        Forest2.GetComponent<Obstacle_Motion>().ModeReset();
    }
    
    /// <summary>
    /// Moves the two forest obstacles in opposite y directions by 0.4 each. Obstacle_Motion adds
    /// this offset to the initial local y before its oscillation factor, so an initial y of 2 with
    /// no position amplitude puts Forest1 at 1.6. The values are assigned, not added, so repeated
    /// calls give the same result.
    /// </summary>
    private void ForestShiftPosition()
    {
        Forest1.GetComponent<Obstacle_Motion>().mode_shift_position.y = -0.4f;
        Forest2.GetComponent<Obstacle_Motion>().mode_shift_position.y = 0.4f;
    }

    private void SeaResetPosition()
    {
        Ship.GetComponent<PlayerController>().ResetPosition();
        Pool3.GetComponent<Obstacle_Motion>().ResetPosition();
        Pool4.GetComponent<Obstacle_Motion>().ResetPosition();
    }

    private void SeaModeReset()
    {
        Ship.GetComponent<PlayerController>().invincible = false;
        Pool3.GetComponent<Obstacle_Motion>().ModeReset();
        Pool4.GetComponent<Obstacle_Motion>().ModeReset();
    }

    /// <summary>
    /// Shrinks both whirlpools to 0.8 of their initial scale. An initial x scale of 2 becomes about
    /// 2 × 0.8 = 1.6 with the default 0.0015 amplitude. It also offsets them: from an initial local
    /// position of (1, 1) with zero amplitude, Pool3 goes to (6, 7) and Pool4 to (-7, 1).
    /// </summary>
    private void SeaShiftPosition()
    {
        Pool3.GetComponent<Obstacle_Motion>().mode_shift_scale.x = 0.8f;
        Pool3.GetComponent<Obstacle_Motion>().mode_shift_scale.y = 0.8f;
        Pool3.GetComponent<Obstacle_Motion>().mode_shift_position.x = 5f;
        Pool3.GetComponent<Obstacle_Motion>().mode_shift_position.y = 6f;

        Pool4.GetComponent<Obstacle_Motion>().mode_shift_scale.x = 0.8f;
        Pool4.GetComponent<Obstacle_Motion>().mode_shift_scale.y = 0.8f;
        Pool4.GetComponent<Obstacle_Motion>().mode_shift_position.x = -8f;
        Pool4.GetComponent<Obstacle_Motion>().mode_shift_position.y = 0f;
    }

    /// <summary>
    /// Resets the stick and all twelve pipe obstacles in the same way as the forest helper.
    /// </summary>
    private void PipeResetPosition()
    {
        Stick.GetComponent<PlayerController>().ResetPosition();
        Wheel1.GetComponent<Obstacle_Motion>().ResetPosition();
        Star1.GetComponent<Obstacle_Motion>().ResetPosition();
        Silver1.GetComponent<Obstacle_Motion>().ResetPosition();
        Silver2.GetComponent<Obstacle_Motion>().ResetPosition();
        Silver3.GetComponent<Obstacle_Motion>().ResetPosition();
        Silver4.GetComponent<Obstacle_Motion>().ResetPosition();
        Silver5.GetComponent<Obstacle_Motion>().ResetPosition();
        Gold1.GetComponent<Obstacle_Motion>().ResetPosition();
        Gold2.GetComponent<Obstacle_Motion>().ResetPosition();
        Gold3.GetComponent<Obstacle_Motion>().ResetPosition();
        Gold4.GetComponent<Obstacle_Motion>().ResetPosition();
        Gold5.GetComponent<Obstacle_Motion>().ResetPosition();


    }

    /// <summary>
    /// Clears the stick's invincibility and returns all twelve pipe obstacles to zero offset and
    /// unit scale.
    /// </summary>
    private void PipeModeReset()
    {
        Stick.GetComponent<PlayerController>().invincible = false;
        Wheel1.GetComponent<Obstacle_Motion>().ModeReset();
        Star1.GetComponent<Obstacle_Motion>().ModeReset();
        Silver1.GetComponent<Obstacle_Motion>().ModeReset();
        Silver2.GetComponent<Obstacle_Motion>().ModeReset();
        Silver3.GetComponent<Obstacle_Motion>().ModeReset();
        Silver4.GetComponent<Obstacle_Motion>().ModeReset();
        Silver5.GetComponent<Obstacle_Motion>().ModeReset();
        Gold1.GetComponent<Obstacle_Motion>().ModeReset();
        Gold2.GetComponent<Obstacle_Motion>().ModeReset();
        Gold3.GetComponent<Obstacle_Motion>().ModeReset();
        Gold4.GetComponent<Obstacle_Motion>().ModeReset();
        Gold5.GetComponent<Obstacle_Motion>().ModeReset();
    }

    /// <summary>
    /// Shrinks the wheel to 0.75 and the star to 0.8, and moves the ten gates only in y. The
    /// oscillation factor also multiplies the offset, so Silver1 with an initial y of 0 and a
    /// position_amp_y of 0.1 reaches (0 + 20) × 1.1 = 22 at its peak.
    /// </summary>
    private void PipeShiftPosition()
    {
        Wheel1.GetComponent<Obstacle_Motion>().mode_shift_scale.x = 0.75f;
        Wheel1.GetComponent<Obstacle_Motion>().mode_shift_scale.y = 0.75f;
        Star1.GetComponent<Obstacle_Motion>().mode_shift_scale.x = 0.8f;
        Star1.GetComponent<Obstacle_Motion>().mode_shift_scale.y = 0.8f;
        Silver1.GetComponent<Obstacle_Motion>().mode_shift_position.y = 20f;
        Silver2.GetComponent<Obstacle_Motion>().mode_shift_position.y = -15f;
        Silver3.GetComponent<Obstacle_Motion>().mode_shift_position.y = -10f;
        Silver4.GetComponent<Obstacle_Motion>().mode_shift_position.y = -10f;
        Silver5.GetComponent<Obstacle_Motion>().mode_shift_position.y = -15f;
        Gold1.GetComponent<Obstacle_Motion>().mode_shift_position.y = 10f;
        Gold2.GetComponent<Obstacle_Motion>().mode_shift_position.y = -15f;
        Gold3.GetComponent<Obstacle_Motion>().mode_shift_position.y = -15f;
        Gold4.GetComponent<Obstacle_Motion>().mode_shift_position.y = -15f;
        Gold5.GetComponent<Obstacle_Motion>().mode_shift_position.y = -15f;
    }
}
