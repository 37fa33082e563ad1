/*
 * Instantiates the supporter prefab and recolors it at once from the shared SwapPalette before
 * returning it.
 */
using UnityEngine;

public class SupporterBuilder : MonoBehaviour
{
    public GameObject supporterPrefab;
    public SwapPalette swapPalette;

    public GameObject GetSupporter()
    {
        GameObject newSupporter = Instantiate(supporterPrefab);
        newSupporter.GetComponent<Supporter>().SwapPalette(swapPalette);
        

        return newSupporter;
    }

}
