/*
 * On start, builds one recolored supporter through the SupporterBuilder on this object and parents
 * it here.
 */
using UnityEngine;

public class SupporterTest : MonoBehaviour {

	// Use this for initialization
	public void Start () {
        SupporterBuilder supporterBuilder = GetComponent<SupporterBuilder>();
        GameObject supporter = supporterBuilder.GetSupporter();
        Supporter s = supporter.GetComponent<Supporter>();
        s.transform.SetParent(transform);
    }
	
}
