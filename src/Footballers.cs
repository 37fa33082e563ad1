/*
 * Runs the automatic match between the child footballers. The holder kicks the ball at a random
 * teammate or, now and then, at a goal; the receiver waits a random time and kicks again. A goal
 * hands control to StadiumCollider.StartGoal. StartPlay begins each round with the first child
 * footballer, and FixedUpdate counts the wait between kicks.
 */
using System;
using UnityEngine;

public class Footballers : MonoBehaviour {

    public StadiumCollider stadiumCollider;

    private Footballer[] footballers;
    private Goal[] goals;
    private Ball ball;
    public int GOAL_PROBABILITY = 10;

    private Footballer ballHolder;

    private bool isWaiting = false;
    private float maxWaitTime, waitTime;
    private float MIN_WAIT_TIME = 0.5f, MAX_WAIT_TIME = 2;

	// Use this for initialization
	void Start () {
        footballers = GetComponentsInChildren<Footballer>();
        goals = GetComponentsInChildren<Goal>();
        ball = GetComponentInChildren<Ball>();
    }

    public void StartPlay()
    {
        isWaiting = false;
        ballHolder = footballers[0];
        ballHolder.hasBall = true;

        Shoot();
    }

    private void Shoot()
    {
        ball.transform.position = ballHolder.transform.position;
        
        Vector3 target = ChooseTarget();
        ballHolder.RotateToTarget(target);
        ball.MoveTo(target, OnBallMoveFinished);

        SoundsPlayer.GetInstance().PlayBallKick();
    }
    private void OnBallMoveFinished(Footballer newBallHolder)
    {
        if (newBallHolder == null)
        {
            Debug.Log("GOAL !!!");
            // The holder reference is kept here; StartPlay reassigns it for the next round.
            ballHolder.hasBall = false;
            stadiumCollider.StartGoal();
        } else
        {
        ballHolder.hasBall = false;
            ballHolder = newBallHolder;
            ballHolder.hasBall = true;


            WaitForShoot();
        }
    }

    private void WaitForShoot()
    {
        System.Random random = new System.Random();
        // The delay is uniform in [0.5, 2) seconds; for example, NextDouble 0.4 gives 0.5 + 1.5 ×
        // 0.4 = 1.1 s.
        maxWaitTime = MIN_WAIT_TIME + (MAX_WAIT_TIME - MIN_WAIT_TIME) * (float) random.NextDouble();
        waitTime = 0;
        isWaiting = true;
    }

    private Vector3 ChooseTarget()
    {
        System.Random random = new System.Random();
        // Next(0, GOAL_PROBABILITY) returns 0 with chance 1/GOAL_PROBABILITY, so a value of 10
        // aims about one kick in ten at a goal.
        int shootOnGoalRandom = random.Next(0, GOAL_PROBABILITY);
        if (shootOnGoalRandom == 0)
        {
            int goalIndex = random.Next(0, goals.Length);
            return goals[goalIndex].transform.position;
        }

        
        int footballerIndex = -1;
       // The loop redraws until the pick is not the holder, so at least two footballers are needed
       // for it to end.
       do
        {
            footballerIndex = random.Next(0, footballers.Length);
        } while (footballers[footballerIndex] == ballHolder);

        Footballer chosenFootballer = footballers[footballerIndex];

        chosenFootballer.RotateToTarget(ballHolder.transform.position);
        return chosenFootballer.transform.position;
    }

	void FixedUpdate () {
        if (isWaiting)
        {
            waitTime += Time.fixedDeltaTime;
            if (waitTime > maxWaitTime)
            {
                isWaiting = false;
                Shoot();
            }
        }
	}
}
