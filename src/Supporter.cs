/*
 * Animates one supporter by toggling the Animator's waving flag, either from Sector calls or from
 * any trigger contact. It can also recolor its sprite: SwapPalette builds a recolored texture, and
 * LateUpdate applies it every frame through a property block.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Supporter : MonoBehaviour
{
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    public float chanceForRegularColor = 0.8f;

    public Texture2D source, gene;

    private MaterialPropertyBlock block;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void StartFailAnimation()
    {
        animator.SetBool("waving", true);
    }

    public void StopFailAnimation()
    {
        animator.SetBool("waving", false);
    }

    /// <summary>
    /// Any collider overlapping this supporter's trigger sets waving, and its leaving clears it,
    /// regardless of the Sector calls.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        animator.SetBool("waving", true);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        animator.SetBool("waving", false);
    }

    public void SwapPalette(SwapPalette palette)
    {
        PalleteSwapper swapper = new PalleteSwapper();

        ColorPair toColors;
        // A roll below 0.8 picks the main pair, so about four in five supporters share it. The
        // rest get a random pair, which may also be the main one.
        if (UnityEngine.Random.Range(0.0f, 1.0f) < chanceForRegularColor)
        {
            toColors = palette.GetMainColor();
        } else
        {
            toColors = palette.GetRandomColor();
        }
        ColorPair fromColors = palette.GetColorsToSwap();
        swapper.MapColor(fromColors.regular, toColors.regular);
        swapper.MapColor(fromColors.shadow, toColors.shadow);
        // Uses GetComponent rather than the cached renderer because SupporterBuilder calls this
        // right after Instantiate, before Start has run.
        Texture2D mapped = swapper.GetMappedTexture(GetComponent<SpriteRenderer>().sprite.texture);
        
        source = GetComponent<SpriteRenderer>().sprite.texture;
        gene = mapped;

        block = new MaterialPropertyBlock(); // Swap texture of current sprite.

        block.AddTexture("_MainTex", mapped);

    }

    public void LateUpdate()
    {
        if (block != null)
        {
            spriteRenderer.SetPropertyBlock(block);

        }
    }
}
