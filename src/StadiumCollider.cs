/*
 * Runs the crowd-rhythm game. An object travels a loop of waypoints past numbered stands, stops in
 * each stand, and moves on only while that stand's player holds their key. A state machine cycles
 * through COUNTDOWN, STARTING, PLAYING and GOAL. Footballers calls StartGoal when the ball enters
 * a goal, and after a button-mashing bonus a countdown and a new start follow. Four nested Player
 * objects, one per key, share isMoving and sectors and keep scores shown on ScoreLabels. Sector
 * numbers index players, sectors, startingWaypoints, firstToFollowWaypoints and scoreLabels alike.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StadiumCollider : MonoBehaviour
{
    private const float RADIUS = 0.05f;
    private const string SECTOR_TAG = "Sector";
    private Vector3 velocity;
    private Vector3 currentWaypoint;
    private int currentWaypointIndex;

    public List<ScoreLabel> scoreLabels;
    private bool isMoving = true;
    public List<Transform> waypoints = new List<Transform>();
    public List<Sector> sectors = new List<Sector>();
    public List<Transform> startingWaypoints = new List<Transform>();
    /// <summary>
    /// For each sector number, the waypoint index to head for after jumping to that sector's
    /// starting waypoint.
    /// </summary>
    public List<int> firstToFollowWaypoints = new List<int>();
    public Footballers footballers;

    private float STARTING_SPEED = 2, SPEED_INCREMENT = 0.5f;
    private float TIME_TO_SPEED = 2;

    /// <summary>
    /// Fixed at four, so Start needs four score labels and sector numbers must run from 0 to 3.
    /// </summary>
    private Player[] players = new Player[4];

    private State state;

    private float speed;
    private float timeToSpeed;

    private float GOALTIME = 5;
    private float goalTimer;
    public SpriteRenderer goalAnim;

    private float COUNTDOWN_TIME = 3;
    private float countdownTimer;

    /// <summary>
    /// Parking far away keeps the object out of every stand trigger while play is not running.
    /// </summary>
    private Vector3 PARKING_POSITION = new Vector3(1000, 1000, 1000);

    public void StartGame()
    {
        Debug.Log("START !!!!");
        state = State.STARTING;
        // StartPlay puts the ball back at the first footballer, so each round restarts the match.
        footballers.StartPlay();
        SoundsPlayer.GetInstance().MusicTempoReset();
        SoundsPlayer.GetInstance().PlayShortWhistle();
        // Speed returns to its start value each round, undoing the increases from earlier laps.
        speed = STARTING_SPEED;
    }

    public void StartGoal()
    {
        state = State.GOAL;
        goalTimer = 0;
        foreach (Player player in players)
        {
            // Goal presses are counted from zero for this bonus.
            player.ResetGoal();
        }
        StartGoalAnimation();
        SoundsPlayer.GetInstance().PlayGoal();
        // Moving away ends any stand overlap; the exit handler then clears that player's in-sector
        // flag without resuming travel.
        transform.position = PARKING_POSITION;
    }

    

    public void StartCountdown()
    {
        state = State.COUNTDOWN;
        countdownTimer = 0;
    }

    // Use this for initialization
    void Start()
    {
        transform.position = PARKING_POSITION;
        currentWaypointIndex = 0;
        // Needs at least one waypoint; GoToSector later sets the actual starting point.
        currentWaypoint = waypoints[currentWaypointIndex].position;

        players[0] = new Player(this, 0, KeyCode.Return, scoreLabels[0]);
        players[1] = new Player(this, 1, KeyCode.Space, scoreLabels[1]);
        players[2] = new Player(this, 2, KeyCode.RightShift, scoreLabels[2]);
        players[3] = new Player(this, 3, KeyCode.Escape, scoreLabels[3]);

        speed = STARTING_SPEED;
        timeToSpeed = 0;

        StartCountdown();
    }

    void Move(float delta)
    {
        transform.position += velocity * delta;
    }

    private void Seek(Vector3 target)
    {
        velocity = target - transform.position;
        velocity.Normalize();
        velocity *= speed;

    }

    private void FollowPath()
    {
        // Reaching a waypoint advances the index, wrapping from the last back to 0. Seek then
        // re-aims every fixed step, so the path bends only at waypoints.
        if (Vector3.Distance(transform.position, currentWaypoint) < RADIUS)
        {
            currentWaypointIndex++;
            if (currentWaypointIndex == waypoints.Count)
            {
                currentWaypointIndex = 0;
            }

            currentWaypoint = waypoints[currentWaypointIndex].position;
        }
        Seek(currentWaypoint);
    }

    private void Rotate()
    {
        // Adds 90° to the travel angle; moving along +x (angle 0°) gives a 90° turn about z.
        float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg + 90;
        Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = rot;
    }

    void Update()
    {
        // GetKeyDown is true for one rendered frame, so it is read here and not in FixedUpdate.
        if (Input.GetKeyDown(KeyCode.F5))
        {
            
            Application.LoadLevel("test2");
        }
    }

    void FixedUpdate()
    {
        float delta = Time.fixedDeltaTime;
        if (state == State.PLAYING)
        {
            HandlePlaying(delta);
        } else if (state == State.STARTING)
        {
            HandleStarting();
        } else if (state == State.GOAL)
        {
            HandleGoal(delta);
        } else if (state == State.COUNTDOWN)
        {
            HandleCountdown(delta);
        }
    }

    void HandlePlaying(float delta)
    {
        // Players update after the move, so a key change takes effect on the next fixed step.
        if (isMoving)
        {
            FollowPath();
            Move(delta);
            Rotate();
        }
        UpdatePlayers(delta);
    }

    private void HandleStarting()
    {
        foreach(Player player in players)
        {
            // The first player in index order whose key goes down picks the stand where play
            // starts.
            if (player.HandleStarting())
            {
                state = State.PLAYING;
                return;
            }
        }
    }

    void HandleGoal(float delta)
    {
        foreach(Player player in players)
        {
            player.HandleGoal();
        }
        // Players keep counting presses for GOALTIME (5 s) before their scores are credited.
        goalTimer += delta;
        if (goalTimer > GOALTIME)
        {
            foreach (Player player in players)
            {
                // GetGoalHits also adds hits × GOAL_MULTIPLIER to the score, so this call credits
                // the bonus as well as logging it.
                Debug.Log(player.GetGoalHits());
            }
            StopGoalAnimation();
            StartCountdown();
        }
    }
    void HandleCountdown(float delta)
    {
        foreach (Player player in players)
        {
            // Recording keys during the countdown keeps a key that is already held from counting
            // as a new press in STARTING.
            player.HandleCountdown();
        }
        countdownTimer += delta;
        if (countdownTimer > COUNTDOWN_TIME)
            {
            StartGame();
        }
    }

    private void StartGoalAnimation()
    {
        foreach(Sector sector in sectors)
        {
            sector.StartGoalAnimation();
        }
        goalAnim.enabled = true;
    }

    private void StopGoalAnimation()
    {
        foreach(Sector sector in sectors)
        {
            sector.StopGoalAnimation();
        }
        goalAnim.enabled = false;
    }

    private void UpdateSpeed()
    {
        // Called once per full lap: with 2 and 0.5, speed goes 2, 2.5, 3 over two laps.
        speed += SPEED_INCREMENT;
        SoundsPlayer.GetInstance().MusicUpTempo();
    }

    private void UpdatePlayers(float delta)
    {
        foreach(Player player in players)
        {
            player.Update(delta);
        }
    }

    private void GoToSector(int sectorNumber)
    {
        Debug.Log("GOTO SECTOR " + sectorNumber);
        // Jumps straight to the stand's starting point instead of travelling there.
        transform.position = startingWaypoints[sectorNumber].transform.position;
        currentWaypointIndex = firstToFollowWaypoints[sectorNumber];
        currentWaypoint = waypoints[currentWaypointIndex].position;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Entries count only while playing; the object then halts until the stand's player holds
        // the key.
        if (state == State.PLAYING)
        {
            string tag = other.gameObject.tag;

            if (SECTOR_TAG.Equals(tag))
            {
                Sector sector = other.gameObject.GetComponent<Sector>();
                Debug.Log("SECTOR ENTER " + sector.Number);
                players[sector.Number].SetIsInSector(true);
                
                isMoving = false;

            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        
        string tag = other.gameObject.tag;

        if (SECTOR_TAG.Equals(tag))
        {
            Sector sector = other.gameObject.GetComponent<Sector>();
            Debug.Log("SECTOR EXIT " + sector.Number);

            players[sector.Number].SetIsInSector(false);
            // Leaving a stand clears the player's flag in any state, but only during play does
            // travel resume and jump ahead.
            if (state == State.PLAYING)
            {
                isMoving = true;

                int nextSector = sector.Number + 1;
                // Wrapping past the last stand completes a lap.
                if (nextSector == sectors.Count)
                {
                    nextSector = 0;

                    // next loop iteration
                    UpdateSpeed();
                }
                Debug.Log("NEXT SECTOR IS: " + nextSector);
                GoToSector(nextSector);
            }
        }
    }

    public enum State
    {
        COUNTDOWN, STARTING, PLAYING, GOAL
    }

    /// <summary>
    /// Tracks one player's key, stand and score. Holding the key while their stand has the object
    /// lets it move, and pressing it while the stand is empty counts as failing. The failing time
    /// is charged when the fail ends.
    /// </summary>
    class Player {
        private int sectorNumber;
        private Sector sector;
        private KeyCode key;
        private bool isInSector;
        private StadiumCollider collider;
        private bool isKeyPressed;
        private bool isFailing;
        private float failureTime;
        public bool isAi;
        public int goalHits = 0;
        private int score = 0;
        private ScoreLabel scoreLabel;

        public int INITIAL_SCORE = 1000;
        public float FAIL_MULTIPLIER = 10;
        public int GOAL_MULTIPLIER = 10;

        /// <summary>
        /// Every player starts at INITIAL_SCORE, 1000, which is pushed straight to the label.
        /// </summary>
        public Player(StadiumCollider collider, int sectorNumber, KeyCode key, ScoreLabel scoreLabel)
        {
            this.sectorNumber = sectorNumber;
            this.key = key;
            this.collider = collider;
            score = INITIAL_SCORE;
            this.scoreLabel = scoreLabel;
            scoreLabel.newValue = score;
        }

        public void Update(float delta)
        {
            if (isAi)
            {
                // AI players never stop the object in their stand and never fail.
                if (isInSector)
                {
                    collider.isMoving = true;
                }
                return;
            }
            if (isFailing)
            {
                failureTime += delta;
            }
            bool currentKeyPressed = Input.GetKey(key);
            if (isInSector)
            {
                // In the stand, the key directly drives isMoving; releasing it starts an
                // unanimated fail and pressing again ends it.
                collider.isMoving = currentKeyPressed;
                if (!collider.isMoving && !isFailing)
                {
                    StartFail(false);
                }
                else if (collider.isMoving && isFailing)
                {
                    StopFail(false);
                }
            }
            else
            {
                // Out of the stand only edges matter: a press starts an animated fail and a
                // release ends it.
                if (!isKeyPressed && currentKeyPressed)
                {
                    StartFail(true);
                }
                else if (isKeyPressed && !currentKeyPressed)
                {
                    StopFail(true);
                }
            }
            isKeyPressed = currentKeyPressed;
        }

        public void SetIsInSector(bool newValue)
        {
            // If the object leaves while the key is held, that hold becomes a fail; if it arrives
            // while the key is held, the fail ends and is charged.
            if (isInSector && !newValue && isKeyPressed)
            {
                StartFail(true);
            } else if (!isInSector)
            {
                if (newValue && isKeyPressed)
                {
                    StopFail(true);
                }
            }
            isInSector = newValue;
        }

        public bool HandleStarting()
        {
            if (isAi)
            {
                return false;
            }
            bool currentKeyPressed = Input.GetKey(key);
            // Only a fresh press counts; returning true sends the object to this player's stand.
            if (!isKeyPressed)
            {
                if (currentKeyPressed)
                {
                    collider.GoToSector(sectorNumber);
                    return true;
                }
            }
            isKeyPressed = currentKeyPressed;
            return false;
        }

        public void HandleCountdown()
        {
            isKeyPressed = Input.GetKey(key);
        }

        public void ResetGoal()
        {
            goalHits = 0;
        }

        public void HandleGoal()
        {
            if (isAi)
            {
                return;
            }
            bool currentKeyPressed = Input.GetKey(key);
            if (!isKeyPressed)
            {
                // Each up-to-down edge is one hit, so holding the key scores only once.
                if (currentKeyPressed)
                {
                    goalHits++;
                }
            }
            isKeyPressed = currentKeyPressed;
        }

        public int GetGoalHits()
        {
            int delta = goalHits * GOAL_MULTIPLIER;
            UpdateScore(delta);
            return goalHits;
        }

        private void StartFail(bool animate)
        {
            if (animate)
            {
                collider.sectors[sectorNumber].StartFailAnimation();
            }
            failureTime = 0;
            isFailing = true;
            Debug.Log("START FAIL");
        }

        private void StopFail(bool animate)
        {
            isFailing = false;
            if (animate)
            {
                collider.sectors[sectorNumber].StopFailAnimation();
            }

            Debug.Log("FAILURE TIME: " + failureTime);

            // The penalty is truncated: 0.75 s of failing × 10 gives 7 points off.
            int delta = (int) (failureTime * FAIL_MULTIPLIER);
            UpdateScore(-delta);
        }

        private void UpdateScore(int delta)
        {
            // The score is unbounded; ScoreLabel clamps only the display to 0..9999.
            score += delta;
            Debug.Log("SCORE: " + score);
            scoreLabel.newValue = score;
            // Losses over 5 points play the failure sounds, while 0 to −5 and any gain play
            // success; so −5 cheers and −6 boos.
            if (delta < -(FAIL_MULTIPLIER * 0.5f))
            {
                SoundsPlayer.GetInstance().PlayFailure();
            } else
            {
                SoundsPlayer.GetInstance().PlaySuccess();
            }
        }
    }
}
