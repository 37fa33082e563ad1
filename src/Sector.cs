/*
 * Groups the supporters under one stand and relays animation calls to each of them. Number ties
 * the stand to a player in StadiumCollider.
 */
using UnityEngine;

public class Sector : MonoBehaviour
{

    public int Number;
    public Supporter[] supporters;

    // Use this for initialization
    void Start()
    {
        // Replaces any inspector-set array with the child supporters found at start.
        supporters = GetComponentsInChildren<Supporter>();
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    public void StartFailAnimation()
    {
        // Each child supporter's waving flag is set here and cleared again in StopFailAnimation.
        foreach (Supporter supporter in supporters)
        {
            supporter.StartFailAnimation();
        }
    }

    public void StopFailAnimation()
    {
        foreach (Supporter supporter in supporters)
        {
            supporter.StopFailAnimation();
        }
    }

    public void StartGoalAnimation()
    {
        foreach (Supporter supporter in supporters)
        {
            supporter.StartFailAnimation();
        }
    }

    public void StopGoalAnimation()
    {
        foreach (Supporter supporter in supporters)
        {
            supporter.StopFailAnimation();
        }
    }

}
