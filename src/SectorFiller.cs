/*
 * Lines each row sprite with supporters from the builder, spaced left to right across its width
 * with small random jitter and occasional hidden seats, then hides the row sprite.
 */
using UnityEngine;

public class SectorFiller : MonoBehaviour
{
    public UnityEngine.SpriteRenderer[] mockRows;
    public SupporterBuilder supporterBuilder;
    public GameObject sector;
    public int amplitude = 15;
    public float emptySeatChance = 0.02f;


    void Start()
    {
        FillRowsWithSupporters();
    }

    private void FillRowsWithSupporters()
    {
        foreach(SpriteRenderer mockRow in mockRows)
        {
            FillRowWithSupporters(mockRow);
        }
    }

    void FillRowWithSupporters(SpriteRenderer row)
    {
        Bounds rowBounds = row.sprite.bounds;
        float rowWidth = rowBounds.size.x;
        float xPos = -rowWidth / 2;

        // Each row measures spacing and jitter from its first supporter; -1 marks not yet
        // measured.
        float supporterWidth = -1f, maxAmplitude = 0f;
        while (xPos < rowWidth / 2)
        {
            GameObject supporter = supporterBuilder.GetSupporter();
            if (supporterWidth < 0)
            {
                supporterWidth = supporter.GetComponent<SpriteRenderer>().sprite.bounds.size.x * 4.5f;
                // Example: row width 10, supporter sprite width 1 give spacing 4.5, first x -2.5,
                // jitter ±0.3, second x 2.0; then 6.5 ends the row.
                xPos += supporterWidth / 1.8f;
                maxAmplitude = supporterWidth / 15f;

                Debug.Log("supporterWidth : " + supporterWidth);
                Debug.Log("rowWidth : " + rowWidth);
            }


            supporter.transform.SetParent(row.transform);
            supporter.transform.localPosition = new Vector3(xPos + Random.Range(-maxAmplitude, maxAmplitude), 0, 0);
            supporter.transform.rotation = this.transform.rotation;

            if (Random.Range(0f, 1f) < emptySeatChance)
            {
                // A hidden supporter still advances xPos, leaving a gap.
                supporter.SetActive(false);
            }

            xPos += supporterWidth;
        }
        row.enabled = false;
    }
}
