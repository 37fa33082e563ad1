using UnityEngine;

/// <summary>
/// Empty behaviour; neither Start nor Update does anything, so attaching it has no effect.
/// </summary>
public class RefereeShort : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {

    }
}
