/*
 * Shows a value from 0 to 9999 as four digit sprites and redraws only when newValue changes.
 * numSprites must hold the digits 0 to 9 in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreLabel : MonoBehaviour {
    public SpriteRenderer t1000, t100, t10, t1;
    public List<Sprite> numSprites;
    public int newValue = 9999;

    private int oldValue = 9999;

    void Update () {
		if(newValue != oldValue)
        {
            
            if (newValue > 9999)
            {
                newValue = 9999;
            }
            if (newValue < 0)
            {
                newValue = 0;
            }
            UpdateValue();
            oldValue = newValue;
        }
	}

    void UpdateValue()
    {
        // For 1234: the ones digit is 4, tens 3, hundreds 2, and thousands (1234 − 234) / 1000 =
        // 1.
        t1.sprite = numSprites[newValue % 10];
        t10.sprite = numSprites[(newValue % 100) / 10];
        t100.sprite = numSprites[(newValue % 1000) / 100];
        Debug.Log("Score t : " + ((newValue - newValue % 1000) / 1000));
        t1000.sprite = numSprites[(newValue - newValue % 1000) / 1000];

    }


     
}
